/*
 * Edits the stored gold rate, test fee and refine fee. The constructor copies them from the shared
 * AppSettings object into properties. SaveSettings writes them back, reloads the stored row into
 * AppSettings and pops to the root page.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class AppSettingPageViewModel : AppViewModelBase
    {

        #region Fields
        public int Id { get; set; }

        public decimal GoldRate { get; set; }
        public decimal TestFee { get; set; }
        public decimal RefineFee { get; set; }
        #endregion Fields

        #region Commands
        public ICommand AddNewDataCommand { get; set; }
        public ICommand AutoGeneratingColumnsCommand { get; set; }
        #endregion Commands

        #region Constructor
        public AppSettingPageViewModel()
        {
            // Without stored settings a blank AppSetting is used, so all three values start at
            // zero.
            if (AppSettings == null)
                AppSettings = new AppSetting();

            GoldRate = AppSettings.GoldRate;
            TestFee = AppSettings.TestFee;
            RefineFee = AppSettings.RefineFee;

            AddNewDataCommand = new Command(SaveSettings);
        }
        #endregion Constructor
        public void SaveSettings()
        {
            // Reusing the loaded object keeps its ID, so the save updates the existing row instead
            // of inserting another one.
            var setting = AppSettings ?? new AppSetting();
            setting.RefineFee = RefineFee;
            setting.TestFee = TestFee;
            setting.GoldRate = GoldRate;

            // Save to configuration
            App.DataService.AddOrUpdateSettings(setting);

            //Update global object
            AppSettings = App.DataService.GetAppSetting();

            this.NavigationService.NavigatePopToRoot();
        }
    }

}
