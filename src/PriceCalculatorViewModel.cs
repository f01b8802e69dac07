/*
 * Drives the gold price calculator. The rate and fees start from the shared AppSettings, and the
 * user enters two weights. Calculate then derives impurity, pure gold, karat, point, price,
 * charges and invoice total, and pushes each through a notifying property. Setting GoldRate also
 * refreshes TolaRate, and setting WeightUp also sets GoldBarWeight. ShowResultDialogCommand opens
 * a result page whose new view model holds only the input values.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class PriceCalculatorViewModel : AppViewModelBase
    {
        #region Fields

        /// <summary>
        /// Created in the constructor; ShowResultDialog opens the result page through it.
        /// </summary>
        protected readonly INavigationService navigationService;

        /// <summary>
        /// Backing fields for the bound properties; each setter stores the value and then raises a
        /// change notification for that property.
        /// </summary>
        private decimal goldRate;
        private decimal tolaRate;
        private decimal weightUp;
        private decimal weightDown;
        private decimal refineFee;
        private decimal testFee;
        private decimal goldBarWeight;
        private decimal perGram;
        private decimal impurity;
        private decimal karat;
        private decimal gold24k;
        private decimal point;
        private decimal goldPrice;
        private decimal totalCharges;
        private decimal invoiceTotal;

        #endregion Fields

        #region Binding Properties
        public decimal GoldRate
        {
            get { return goldRate; }
            set
            {
                goldRate = value;
                // TolaRate follows GoldRate at three decimals, for example 5000 × 11.664 =
                // 58320.000.
                TolaRate = RoundValue(value * Common.TolaMultiplier, 3);
                NotifyPropertyChanged(nameof(GoldRate));
            }
        }
        public decimal TolaRate
        {
            get { return tolaRate; }
            set
            {
                tolaRate = value;
                NotifyPropertyChanged(nameof(TolaRate));
            }
        }
        public decimal WeightUp
        {
            get { return weightUp; }
            set
            {
                weightUp = value;
                // Each WeightUp change overwrites GoldBarWeight with the same value; a later
                // direct set of GoldBarWeight can still make the two differ.
                GoldBarWeight = value;
                NotifyPropertyChanged(nameof(WeightUp));
            }
        }
        public decimal WeightDown
        {
            get { return weightDown; }
            set
            {
                weightDown = value;
                NotifyPropertyChanged(nameof(WeightDown));
            }
        }
        public decimal RefineFee
        {
            get { return refineFee; }
            set
            {
                refineFee = value;
                NotifyPropertyChanged(nameof(RefineFee));
            }
        }
        public decimal TestFee
        {
            get { return testFee; }
            set
            {
                testFee = value;
                NotifyPropertyChanged(nameof(TestFee));
            }
        }
        public decimal GoldBarWeight
        {
            get { return goldBarWeight; }
            set
            {
                goldBarWeight = value;
                NotifyPropertyChanged(nameof(GoldBarWeight));
            }
        }
        public decimal PerGram
        {
            get { return perGram; }
            set
            {
                perGram = value;
                NotifyPropertyChanged(nameof(PerGram));
            }
        }
        public decimal Impurity
        {
            get { return impurity; }
            set
            {
                impurity = value;
                NotifyPropertyChanged(nameof(Impurity));
            }
        }
        public decimal Karat
        {
            get { return karat; }
            set
            {
                karat = value;
                NotifyPropertyChanged(nameof(Karat));
            }
        }
        public decimal Gold24k
        {
            get { return gold24k; }
            set
            {
                gold24k = value;
                NotifyPropertyChanged(nameof(Gold24k));
            }
        }
        public decimal Point
        {
            get { return point; }
            set
            {
                point = value;
                NotifyPropertyChanged(nameof(Point));
            }
        }
        public decimal GoldPrice
        {
            get { return goldPrice; }
            set
            {
                goldPrice = value;
                NotifyPropertyChanged(nameof(GoldPrice));
            }
        }
        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                NotifyPropertyChanged(nameof(TotalCharges));
            }
        }
        public decimal InvoiceTotal
        {
            get { return invoiceTotal; }
            set
            {
                invoiceTotal = value;
                NotifyPropertyChanged(nameof(InvoiceTotal));
            }
        }
        #endregion Binding Properties
        #region Commands
        /// <summary> 
        /// One liner property declaration: 
        /// and ICommand holds a delegate, which allows methods to be passed as parameter 
        /// and be invoked at a later point in time. 
        /// </summary> 
        public ICommand ShowResultDialogCommand { get; set; }

        #endregion Commands
        public PriceCalculatorViewModel()
        {

            // Missing settings give a blank AppSetting, so the rate and fees start at zero;
            // assigning GoldRate through its property also fills TolaRate.
            if (AppSettings == null)
                AppSettings = new AppSetting();

            GoldRate = AppSettings.GoldRate;
            RefineFee = AppSettings.RefineFee;
            TestFee = AppSettings.TestFee;

            navigationService = new NavigationService();
            // The command parameter is ignored; each execution opens the result page.
            ShowResultDialogCommand = new Command(get =>
            {
                ShowResultDialog();
            });
        }

        /// <summary>
        /// Math.Round on decimal defaults to banker's rounding, so a midpoint goes to the even
        /// digit: 1.0005 becomes 1.000 and 1.0015 becomes 1.002.
        /// </summary>
        private decimal RoundValue(decimal value, int decimals = 3)
        {
            return Math.Round(value, decimals);
        }

        /// <summary>
        /// All results go into locals before any property is set. An exception, such as division by
        /// zero when WeightUp or GoldBarWeight is 0, is swallowed and leaves every output at its
        /// previous value.
        /// </summary>
        public void Calculate()
        {
            try
            {
                decimal original = RoundValue(GoldBarWeight, 3);
                decimal perGram = RoundValue(ApplyCondition(WeightUp, WeightDown, Common.Gravity), 3);
                // Example: WeightUp and GoldBarWeight of 100 with WeightDown 94.5 give perGram
                // 0.049 (see ApplyCondition), impurity 4.900, pure gold 95.100, karat 95.1 × 24 /
                // 100 = 22.824 and point 951.000.
                decimal impurity = RoundValue(GoldBarWeight * perGram, 3);
                // pureGold and invoiceTotal are differences of values that are already rounded,
                // and they are not rounded again.
                decimal pureGold = original - impurity;
                decimal goldPrice = RoundValue(pureGold * GoldRate, 3);
                // The refine fee is charged per unit of bar weight and the test fee once:
                // RefineFee 2, bar weight 100 and TestFee 50 give 250.
                decimal totalCharges = RoundValue((RefineFee * GoldBarWeight) + TestFee, 3);
                decimal invoiceTotal = goldPrice - totalCharges;
                decimal karat = RoundValue(pureGold * Common.KaratMultiplier / original, 3);
                decimal point = RoundValue(pureGold * Common.PointMultiplier / original, 3);


                PerGram = perGram;
                Impurity = impurity;
                Gold24k = pureGold;
                GoldPrice = goldPrice;
                TotalCharges = totalCharges;
                InvoiceTotal = invoiceTotal;
                Karat = karat;
                Point = point;
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// Returns an impurity factor per unit of weight. It computes (wUp − wDwn) / wUp minus
        /// gravity and rounds that only to pick a band. It then applies the band's multiplier,
        /// between 16.5 and 21.85, to the unrounded ratio.
        /// </summary>
        private decimal ApplyCondition(decimal wUp, decimal wDwn, decimal gravity)
        {
            var ratio = ((wUp - wDwn) / wUp - gravity);

            // As in RoundValue, the midpoint 0.0045 goes to the even 0.004 and so falls in the
            // first band.
            double value = Convert.ToDouble(Math.Round(ratio, 3));
            var result = 0.0;

            // This first band also catches zero and negative ratios, which give a negative factor
            // and so a pure gold figure above the bar weight.
            if (value <= 0.004)
            {
                result = (double)ratio * 16.5;
            }
            else if (value >= 0.005 && value <= 0.009)
            {
                result = (double)ratio * 17.0;
            }
            else if (value >= 0.01 && value <= 0.012)
            {
                result = (double)ratio * 17.3;
            }
            else if (value >= 0.013 && value <= 0.014)
            {
                result = (double)ratio * 17.5;
            }
            else if (value >= 0.015 && value <= 0.016)
            {
                result = (double)ratio * 18;
            }
            else if (value == 0.017)
            {
                result = (double)ratio * 18.65;
            }
            else if (value >= 0.018 && value <= 0.021)
            {
                result = (double)ratio * 18.45;
            }
            else if (value >= 0.022 && value <= 0.024)
            {
                result = (double)ratio * 19.3;
            }
            else if (value >= 0.025 && value <= 0.028)
            {
                result = (double)ratio * 20.2;
            }
            else if (value >= 0.029)
            {
                result = (double)ratio * 21.85;
            }


            // Truncates toward zero to three places instead of rounding: 0.003 × 16.5 = 0.0495
            // becomes 0.049, the perGram value in the Calculate example.
            return Math.Truncate(1000 * Convert.ToDecimal(result)) / 1000;
        }


        private void ShowResultDialog()
        {
            // Only the inputs are passed to the result view model, not the values Calculate
            // produced.
            navigationService.NavigateToPage(typeof(PriceCalculatorResultDialogPage), new PriceCalculatorResultViewModel
            {
                GoldRate = GoldRate,
                TolaRate = TolaRate,
                WeightUp = WeightUp,
                WeightDown = WeightDown,
                GoldBarWeight = GoldBarWeight,
                RefineFee = RefineFee,
                TestFee = TestFee
            });
        }
    }
}
