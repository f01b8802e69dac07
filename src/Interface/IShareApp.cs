namespace GoldLabCalculator.Interface
{
    /// <summary>
    /// Each platform implements this to offer the app to others through its share sheet.
    /// </summary>
    public interface IShareApp
    {
        void ShareApp();
    }
}
