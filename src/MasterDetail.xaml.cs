using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GoldLabCalculator
{
    public partial class MasterDetail : MasterDetailPage
    {
        public MasterDetail()
        {
            // navigationPage and the menu are created here from the XAML; touching them before
            // this call fails.
            InitializeComponent();

            if (Device.RuntimePlatform == Device.macOS)
            {
                MasterBehavior = MasterBehavior.Split;
            }
            else
            {
                // The cast assumes App.GradientBackground holds a Brush; any other type throws at
                // startup.
                navigationPage.BarBackground = (Brush)App.GradientBackground;
                navigationPage.BarTextColor = App.BarTextColor;
            }
            
        }
    }
}
