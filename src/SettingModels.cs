/*
 * Declares the settings record that DataService stores and the data item for a menu entry.
 */
using System;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class AppSetting
    {
        /// <summary>
        /// The default ID of 0 on a new object makes AddOrUpdateSettings insert it instead of
        /// updating.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public decimal GoldRate { get; set; }
        public decimal TestFee { get; set; }
        public decimal RefineFee { get; set; }
    }

    public class MasterPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
        public bool IsOtherMenuType { get; set; }
        public OtherMenuTypes MenuType { get; set; }

    }
}
