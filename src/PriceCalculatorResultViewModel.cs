/*
 * Holds the view-model state for a gold price calculator and its shared side menu.
 * AppViewModelBase builds the menu items, loads app settings lazily through App.DataService, and
 * passes any selected menu item to the navigation service. PriceCalculatorResultViewModel keeps
 * the entered weights, rates and fees as bindable properties. Calculate reads them, turns the two
 * weights into an impurity factor through ApplyCondition, and writes every result back so that
 * bound views refresh through PropertyChanged. Setting WeightDown overwrites GoldBarWeight, so a
 * bar weight set before WeightDown is lost.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class AppViewModelBase : INotifyPropertyChanged
    {
        private object _selectedItem;
        /// <summary>
        /// Stays null until AppSettings is first read or assigned.
        /// </summary>
        private AppSetting _appSettings;
        protected readonly INavigationService NavigationService;
        public List<MasterPageItem> MasterPageItems { get; set; }

        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;

                // Any non-null selection starts navigation before the change notification. A value
                // that is not a MasterPageItem reaches NavigateToPage as null because of the as
                // cast.
                if (_selectedItem != null)
                {
                    this.NavigationService.NavigateToPage(_selectedItem as MasterPageItem);
                }

                NotifyPropertyChanged(nameof(SelectedItem));
            }
        }

        public AppSetting AppSettings
        {
            get
            {
                // App.DataService is called only while the field is null, and later reads return
                // the cached object. Assigning null to AppSettings makes the next read load the
                // settings again.
                return _appSettings ?? (_appSettings = App.DataService.GetAppSetting());
            }
            set
            {
                _appSettings = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public AppViewModelBase()
        {
            NavigationService = new NavigationService();

            // The last two entries name no page. Their TargetType is OtherMenuTypes, and they
            // carry a MenuType and the IsOtherMenuType flag instead.
            this.MasterPageItems = new List<MasterPageItem>
            {
                new MasterPageItem { Title = "Calculator", IconSource = "user.png",     TargetType = typeof(PriceCalculatorPage)},
                new MasterPageItem { Title = "Settings", IconSource = "message.png",    TargetType = typeof(AppSettingsPage)},
                new MasterPageItem { Title = "Rate App" , IconSource = "rating.png",    TargetType = typeof(OtherMenuTypes), MenuType = OtherMenuTypes.RateUs, IsOtherMenuType = true},
                new MasterPageItem { Title = "Share App" , IconSource = "shareit.png",    TargetType = typeof(OtherMenuTypes), MenuType = OtherMenuTypes.ShareApp, IsOtherMenuType = true},
            };
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class PriceCalculatorResultViewModel : INotifyPropertyChanged
    {
        private decimal goldRate, tolaRate, weightUp, weightDown, refineFee, testFee, goldBarWeight;
        private decimal perGram, impurity, karat, gold24k, point, goldPrice, totalCharges, invoiceTotal;

        public event PropertyChangedEventHandler PropertyChanged;

        public PriceCalculatorResultViewModel()
        {
        }

        public decimal GoldRate
        {
            get
            {
                return goldRate;
            }

            set
            {
                goldRate = value;
                NotifyPropertyChanged(nameof(GoldRate));
            }
        }

        public decimal TolaRate
        {
            get
            {
                return tolaRate;
            }

            set
            {
                tolaRate = value;
                NotifyPropertyChanged(nameof(TolaRate));
            }
        }

        public decimal WeightUp
        {
            get
            {
                return weightUp;
            }

            set
            {
                weightUp = value;
                NotifyPropertyChanged(nameof(WeightUp));
            }
        }

        public decimal WeightDown
        {
            get
            {
                return weightDown;
            }

            set
            {
                weightDown = value;
                NotifyPropertyChanged(nameof(WeightDown));
                // Copies the second weight into GoldBarWeight and raises that property's
                // notification too. Calculate uses it as the bar weight unless GoldBarWeight is
                // set again afterwards.
                GoldBarWeight = value;
            }
        }

        public decimal RefineFee
        {
            get
            {
                return refineFee;
            }

            set
            {
                refineFee = value;
                NotifyPropertyChanged(nameof(RefineFee));
            }
        }

        public decimal TestFee
        {
            get
            {
                return testFee;
            }

            set
            {
                testFee = value;
                NotifyPropertyChanged(nameof(TestFee));
            }
        }

        public decimal GoldBarWeight
        {
            get
            {
                return goldBarWeight;
            }

            set
            {
                goldBarWeight = value;
                NotifyPropertyChanged(nameof(GoldBarWeight));
            }
        }

        public decimal PerGram
        {
            get
            {
                return perGram;
            }

            set
            {
                perGram = value;
                NotifyPropertyChanged(nameof(PerGram));
            }
        }

        public decimal Impurity
        {
            get
            {
                return impurity;
            }

            set
            {
                impurity = value;
                NotifyPropertyChanged(nameof(Impurity));
            }
        }

        public decimal Karat
        {
            get
            {
                return karat;
            }

            set
            {
                karat = value;
                NotifyPropertyChanged(nameof(Karat));
            }
        }

        public decimal Gold24k
        {
            get
            {
                return gold24k;
            }

            set
            {
                gold24k = value;
                NotifyPropertyChanged(nameof(Gold24k));
            }
        }

        public decimal Point
        {
            get
            {
                return point;
            }

            set
            {
                point = value;
                NotifyPropertyChanged(nameof(Point));
            }
        }

        public decimal GoldPrice
        {
            get
            {
                return goldPrice;
            }

            set
            {
                goldPrice = value;
                NotifyPropertyChanged(nameof(GoldPrice));
            }
        }

        public decimal TotalCharges
        {
            get
            {
                return totalCharges;
            }

            set
            {
                totalCharges = value;
                NotifyPropertyChanged(nameof(TotalCharges));
            }
        }

        public decimal InvoiceTotal
        {
            get
            {
                return invoiceTotal;
            }

            set
            {
                invoiceTotal = value;
                NotifyPropertyChanged(nameof(InvoiceTotal));
            }
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Example with a per-gram factor of 0.178: a bar weight of 100 gives impurity 17.8 and
        /// gold24k 82.2. A GoldRate of 50 then gives a GoldPrice of 4110. With a RefineFee of 0.5
        /// and a TestFee of 10, TotalCharges is 60 and InvoiceTotal is 4050.
        /// </summary>
        public void Calculate()
        {
            // A zero WeightUp, inside ApplyCondition, or a zero GoldBarWeight throws
            // DivideByZeroException. The empty catch swallows it.
            try
            {
                var perGram = ApplyCondition(WeightUp, WeightDown, Common.Gravity);

                // decimal.Round uses banker's rounding here. Every later result is built from this
                // rounded impurity, not from the exact product.
                var impurity = decimal.Round(GoldBarWeight *  perGram, 3);

                var gold24k = GoldBarWeight - impurity;

                // Only the pure-gold part of the bar is priced.
                var goldPrice = gold24k * GoldRate;

                // Refining is charged per unit of bar weight, and the test fee is added once.
                var totalCharges = (RefineFee * GoldBarWeight) + TestFee;

                var invoiceTotal = goldPrice - totalCharges;

                // Karat and Point both scale the share of pure gold in the bar by a fixed
                // multiplier.
                var karat = (gold24k * Common.KaratMultiplier) / GoldBarWeight;

                var point = (gold24k * Common.PointMultiplier) / GoldBarWeight;

                // The results are assigned only after every step has succeeded. A thrown exception
                // therefore leaves all eight outputs at their previous values rather than half
                // updated.
                this.PerGram = perGram;
                this.Impurity = impurity;
                this.Gold24k = gold24k;
                this.GoldPrice = goldPrice;
                this.TotalCharges = totalCharges;
                this.InvoiceTotal = invoiceTotal;
                this.Karat = karat;
                this.Point = point;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Turns the weight ratio into an impurity per unit of weight. For example, ratio 0.0103
        /// rounds to 0.010, picks the 17.3 band, gives 0.17819, and is truncated to 0.178.
        /// </summary>
        private decimal ApplyCondition(decimal wUp, decimal wDwn, decimal gravity)
        {
            // Gravity is subtracted after the division, not inside the denominator.
            var ratio = (wUp - wDwn) / wUp - gravity;

            // Rounding is used only to pick the band; the multiplication below still uses the
            // unrounded ratio.
            var value = System.Convert.ToDouble(decimal.Round(ratio, 3));

            // The band checks run against a double, and the matched multiplier is applied in
            // double arithmetic.
            double result = 0;

            // Negative ratios also land in this first band. decimal.Round rounds midpoints to
            // even, so 0.0125 becomes 0.012 and picks the 17.3 band, while 0.0135 becomes 0.014
            // and picks the 17.5 band.
            if (value <= 0.004)
            {
                result = (double)ratio * 16.5;
            }

            else if (value >= 0.005 && value <= 0.009)
            {
                result = (double)ratio * 17;
            }

            else if (value >= 0.010 && value <= 0.012)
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
                result = (double)ratio * 19.30;
            }

            else if (value >= 0.025 && value <= 0.028)
            {
                result = (double)ratio * 20.20;
            }

            else if (value >= 0.029)
            {
                result = (double)ratio * 21.85;
            }

            // The result is cut toward zero at three decimals, not rounded. For example, a ratio
            // of 0.0147 rounds to 0.015, picks the 18 band, gives 0.2646 and returns 0.264. A
            // negative product such as -0.02475 returns -0.024.
            return decimal.Truncate(1000 * System.Convert.ToDecimal(result)) / 1000M;
        }
    }
}
