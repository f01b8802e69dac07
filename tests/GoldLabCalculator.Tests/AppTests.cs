using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoldLabCalculator.ConsoleHost;
using SQLite;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps its state in statics, and App.DataService opens the database once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GoldLabCalculator.Tests
{
    public class AppTests
    {
        static readonly string DatabasePath = Path.Combine(Path.GetTempPath(), "GoldLabCalculator.Tests.db3");

        /// <summary>
        /// Runs once before the first test, so the run starts with no database file; File.Delete
        /// does not throw when the file is missing.
        /// </summary>
        static AppTests()
        {
            File.Delete(DatabasePath);
        }

        readonly Host host = new Host(DatabasePath);
        readonly StringWriter output = new StringWriter();

        public AppTests()
        {
            Console.SetOut(output);
        }

        void Run(params string[] commands)
        {
            foreach (var command in commands)
                host.Run(command);
        }

        /// <summary>
        /// Fills the calculator's five entries in screen order, giving the Results and Totals
        /// below.
        /// </summary>
        void TypeBar(string weightInAir) =>
            Run("type 1 5000", "type 2 " + weightInAir, "type 3 94.6", "type 4 2", "type 5 100");

        /// <summary>
        /// Popup text for these inputs: Karat is 24 × 96.7 / 100 = 23.208, Point is 96.7 × 10 =
        /// 967, and Impurity is 100 − 96.7 = 3.3.
        /// </summary>
        const string Results = "  Gold Bar Weight:\n  100\n  Per Gram:\n  0.033\n  Impurity:\n  3.300\n" +
            "  Karat:\n  23.208\n  24k Gold:\n  96.700\n  Point:\n  967.000\n";
        /// <summary>
        /// Gold Price 483500 is 5000 × 96.7, and Invoice Total 483200 is that less the Total
        /// Charges of 300.
        /// </summary>
        const string Totals = "  Gold Price:\n  483500.000\n  Total Charges:\n  300\n  Invoice Total:\n  483200.000\n";

        /// <summary>
        /// Screen ends its lines with AppendLine, which writes Environment.NewLine, so the expected
        /// texts are converted to match.
        /// </summary>
        static string Lines(string text) => text.Replace("\n", Environment.NewLine);

        /// <summary>
        /// Opens a second connection to the same file and empties AppSetting, so the test starts
        /// from no saved row whatever earlier tests stored.
        /// </summary>
        static SQLiteConnection Database()
        {
            var db = new SQLiteConnection(DatabasePath);
            db.DeleteAll<AppSetting>();
            return db;
        }

        [Fact]
        public void CalculateShowsTheResultsInThePopupUntilClosed()
        {
            Run("type 1 5000");
            // Tola Rate is the gold rate × 11.664: 5000 gives 58320 here, and 6000 gives 69984 in
            // the settings test.
            Assert.Contains(Lines("  Tola Rate:\n  58320.000\n"), host.Screen());

            TypeBar("100");
            Run("tap Calculate");
            var screen = host.Screen();
            Assert.Contains(Lines(Results + Totals), screen);
            // The calculator's entries are hidden while the result popup shows, so Screen numbers
            // none of them.
            Assert.DoesNotContain("[1]", screen);
            Assert.Contains("[ad] ", output.ToString());
            Assert.Contains("[notification] Gold Lab Price Calculator: Calculation Completed", output.ToString());

            // The close animations run while the panel and its background still show.
            var animatedWhileShown = new List<string>();
            foreach (var name in new[] { "PopUpBgLayout", "PopUpDialogLayout" })
            {
                var element = host.TopPage.FindByName<VisualElement>(name);
                // Only Opacity and TranslationY changes made while the element is still visible
                // are recorded; FinishingTicker ends each animation at once, so one change per
                // element is expected.
                element.PropertyChanged += (sender, e) =>
                {
                    if (element.IsVisible && e.PropertyName is "Opacity" or "TranslationY")
                        animatedWhileShown.Add(name + "." + e.PropertyName);
                };
            }
            Run("tap Close");
            Assert.Equal(new[] { "PopUpBgLayout.Opacity", "PopUpDialogLayout.TranslationY" }, animatedWhileShown);
            screen = host.Screen();
            Assert.DoesNotContain("Per Gram:", screen);
            Assert.Contains(Lines("  [2] 100\n  Weight in Water:\n  [3] 94.6\n"), screen);
        }

        [Fact]
        public void CalculateWithNoWeightInAirKeepsThePreviousResults()
        {
            TypeBar("100");
            // A second Calculate with zero weight in air leaves the first results in the popup.
            Run("tap Calculate", "tap Close", "type 2 0", "tap Calculate");
            Assert.Contains(Lines("  Per Gram:\n  0.033\n  Impurity:\n  3.300\n"), host.Screen());
            Assert.Contains(Lines(Totals), host.Screen());
        }

        [Fact]
        public void ImpurityPerGramFollowsTheBandOfTheLossInWater()
        {
            // Weight in water for 1000 in air, so the loss less gravity is the first number.
            var bands = new (decimal loss, decimal perGram)[]
            {
                (0.003m, 0.049m), (0.007m, 0.119m), (0.011m, 0.190m), (0.014m, 0.245m),
                (0.016m, 0.288m), (0.0174m, 0.324m), (0.020m, 0.369m), (0.023m, 0.443m), (0.026m, 0.525m),
                (0.030m, 0.655m),
            };
            foreach (var (loss, perGram) in bands)
            {
                // A fresh view model is used for each band, so no result carries over from the
                // previous loss.
                var model = new PriceCalculatorViewModel { WeightUp = 1000, WeightDown = 1000 - 1000 * (Common.Gravity + loss) };
                model.Calculate();
                Assert.Equal(perGram, model.PerGram);
            }
        }

        [Fact]
        public void SettingsAreSavedInOneRowAndShownOnTheCalculator()
        {
            var db = Database();
            Run("menu Settings");
            // The gold rate shows 0 because the table was just emptied.
            Assert.Contains(Lines("== App Settings ==\n  <Done> (toolbar)\n  Gold Rate:\n  [1] 0\n"), host.Screen());

            Run("type 1 6000", "type 2 3", "type 3 50", "tap Done");
            var screen = host.Screen();
            // Done brings back the calculator, which shows the saved gold rate and its Tola Rate,
            // with the refine fee in entry 4 and the test fee in entry 5.
            Assert.Contains(Lines("  [1] 6000\n  Tola Rate:\n  69984.000\n"), screen);
            Assert.Contains(Lines("  [4] 3\n  Test Fee:\n  [5] 50\n"), screen);
            var saved = db.Table<AppSetting>().Single();

            Run("menu Settings", "type 1 6500", "tap Done");
            var updated = db.Table<AppSetting>().Single();
            // A second save updates the same row: the ID stays the same and only the gold rate
            // changes.
            Assert.Equal((saved.ID, 6500m, 3m, 50m), (updated.ID, updated.GoldRate, updated.RefineFee, updated.TestFee));
            Assert.Contains("  [1] 6500", host.Screen());
        }

        [Fact]
        public void SettingsKeepOnlyTheFirstOfSeveralRows()
        {
            var db = Database();
            db.Insert(new AppSetting { GoldRate = 7000 });
            db.Insert(new AppSetting { GoldRate = 8000 });
            // Opening Settings with two rows already stored shows the first and leaves just that
            // row in the table.
            Run("menu Settings");
            Assert.Contains("  [1] 7000", host.Screen());
            Assert.Equal(7000m, db.Table<AppSetting>().Single().GoldRate);
        }

        [Fact]
        public void RateAppAndShareAppReachThePlatform()
        {
            // Each menu item calls its platform service and stays on the calculator instead of
            // pushing a page.
            Run("menu Rate App", "menu Share App");
            Assert.Contains("[review] ", output.ToString());
            Assert.Contains("[share] ", output.ToString());
            Assert.Contains("== Gold Price Calculator ==", host.Screen());
        }

        [Fact]
        public void ResultOpensTheDialogWithTheCalculatorsInputs()
        {
            TypeBar("100");
            // The toolbar's Result opens the dialog from the typed inputs without tapping
            // Calculate first.
            Run("tap Result");
            Assert.Contains(Lines(Results), host.Screen());
            Assert.Contains(Lines(Totals), host.Screen());

            Run("tap Close");
            // Close pops the dialog's page, leaving the calculator with its typed gold rate.
            Assert.Contains(Lines("== Gold Price Calculator ==\n  <Result> (toolbar)\n  Gold Rate:\n  [1] 5000\n"), host.Screen());
        }
    }
}
