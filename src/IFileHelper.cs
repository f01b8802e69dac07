/*
 * Declares the contract that supplies a SQLite database connection.
 */
using SQLite;



namespace GoldLabCalculator
{
    public interface IFileHelper
    {
        SQLiteConnection DbConnection();
    }
}
