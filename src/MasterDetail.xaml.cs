/*
 * Loads the page layout from its XAML, then adjusts it by platform: on macOS the master and detail
 * panes sit side by side, elsewhere the navigation bar takes app-wide colours.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GoldLabCalculator
{
    public partial class MasterDetail : MasterDetailPage
    {
        public MasterDetail()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.macOS)
            {
                MasterBehavior = MasterBehavior.Split;
            }
            else
            {
                // navigationPage is named in the XAML and is assigned by InitializeComponent, so
                // this step must stay after that call.
                navigationPage.BarBackground = App.GradientBackground;
                navigationPage.BarTextColor = App.BarTextColor;
            }
            
        }
    }
}
