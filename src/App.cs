/*
 * Sets up the application. It makes a MasterDetail page the root and gives every caller one lazily
 * created DataService. It also holds the shared bar, text, button and background colors and a
 * vertical gold gradient brush as static fields.
 */
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class App : Xamarin.Forms.Application
    {
        private static DataService _dataService;
        public static DataService DataService
        {
            // The first read constructs DataService, which opens the database and creates the
            // settings table; every later read returns that same instance.
            get { return _dataService ?? (_dataService = new DataService()); }
        }

        public App()
        {
            MainPage = new MasterDetail();
        }

        #region Application Colors
        /// <summary>
        /// These are plain static fields, not readonly, so any code may reassign them at run time.
        /// </summary>
        public static Color BarBackgroundColor = Color.FromHex("#ead16d");
        public static Color BarTextColor = Color.FromHex("#ac8838");
        public static Color AppBackgroundColor = Color.AliceBlue;
        public static Color NormalTextColor = Color.Black;
        public static Color ButtonBackgroundColor = Color.FromHex("#ead16d");
        public static Color ButtonTextColor = Color.FromHex("#ac8838");

        /// <summary>
        /// Runs from top center to bottom center. The stops at 0 and 1 share one color and the 0.5
        /// stop uses another, so both edges match and the middle differs.
        /// </summary>
        public static LinearGradientBrush GradientBackground = new LinearGradientBrush
        {
            StartPoint = new Point(0.5, 0),
            EndPoint = new Point(0.5, 1),
            GradientStops = new GradientStopCollection
                        {
                            new GradientStop
                                {
                                    Color = Color.FromHex("#FFc89b3d"),
                                    Offset = 0.0f
                                },
                            new GradientStop
                                {
                                    Color = Color.FromHex("#FFf7e492"),
                                    Offset = 0.5f
                                },
                            new GradientStop
                                {
                                    Color = Color.FromHex("#FFc89b3d"),
                                    Offset = 1.0f
                                }
                        }
        };
            #endregion Application Colors
    }
}
