/*
 * Stores the app settings as a row in a SQLite table, using a connection from the platform
 * IFileHelper service and creating the table on construction.
 */
using GoldLabCalculator;
using System.Linq;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class DataService
    {
        readonly SQLite.SQLiteConnection db;

        public DataService()
        {
            db = DependencyService.Get<IFileHelper>().DbConnection();
            db.CreateTable<AppSetting>();
        }

        internal AppSetting GetAppSetting()
        {
            // Returns only a single settings row
            var settings = db.Table<AppSetting>().ToList();
            // Rows after the first are deleted so that one row remains; an empty table yields
            // null.
            if (settings.Count>1)
            {
                settings.Skip(1).ToList().ForEach(s => db.Delete(s));
            }
            return db.Table<AppSetting>().FirstOrDefault();
        }

        internal void AddOrUpdateSettings(AppSetting obj)
        {
            // A positive ID marks a row that is already stored, so it is updated; an ID of 0 is
            // inserted.
            if (obj.ID > 0)
            {
                db.Update(obj, typeof(AppSetting));
            }
            else
            {
                db.Insert(obj);
            }
        }
    }

}
