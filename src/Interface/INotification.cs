/*
 * Declares the contract for raising a notification with a title and message.
 */
namespace GoldLabCalculator.Interface
{
    public interface INotification
    {
        void CreateNotification(string title, string message);
    }
}
