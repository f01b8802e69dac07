// Stands in for the phone platform: starts the real App, shows its screen as text and turns
// typed commands into the taps and text a device would send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GoldLabCalculator.Interface;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GoldLabCalculator.ConsoleHost
{
    public class Host
    {
        public App App { get; }

        public Host(string databasePath)
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IFileHelper>(new FileHelper(databasePath));
            DependencyService.RegisterSingleton<IAdInterstitial>(new AdInterstitial());
            DependencyService.RegisterSingleton<INotification>(new Notification());
            DependencyService.RegisterSingleton<IInAppReview>(new InAppReview());
            DependencyService.RegisterSingleton<IShareApp>(new ShareSheet());
            App = new App();
        }

        static void Main()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var host = new Host(Path.Combine(folder, "GoldLabCalculator.db3"));
            Console.Write(host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    host.Run(line);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
                Console.Write(host.Screen());
            }
        }

        MasterDetailPage MasterDetail => (MasterDetailPage)App.MainPage;

        public Page TopPage => ((NavigationPage)MasterDetail.Detail).CurrentPage;

        ListView Menu => Visible(MasterDetail.Master).OfType<ListView>().First();

        public string Screen()
        {
            var text = new StringBuilder();
            text.AppendLine("Menu: " + string.Join(" | ", Menu.TemplatedItems.Select(CellText)));
            text.AppendLine($"== {TopPage.Title} ==");
            foreach (var item in TopPage.ToolbarItems)
                text.AppendLine($"  <{item.Text}> (toolbar)");
            var entries = 0;
            foreach (var element in Visible(TopPage))
            {
                if (element is Label label)
                    text.AppendLine($"  {label.Text}");
                else if (element is Entry entry)
                    text.AppendLine($"  [{++entries}] {entry.Text}");
                else if (element is Button button)
                    text.AppendLine($"  <{button.Text}>");
                else if (element is AdmobControl ad)
                    text.AppendLine($"  (ad banner {ad.AdUnitId})");
            }
            return text.ToString();
        }

        public void Run(string command)
        {
            var words = command.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "menu":
                    var cells = Menu.TemplatedItems.ToList();
                    var index = cells.FindIndex(cell => CellText(cell) == argument);
                    if (index < 0)
                        throw new ArgumentException($"no menu item '{argument}'");
                    Menu.NotifyRowTapped(index, cells[index]);
                    break;
                case "type":
                    var parts = argument.Split(' ', 2);
                    var entry = Visible(TopPage).OfType<Entry>().ElementAtOrDefault(int.Parse(parts[0]) - 1)
                        ?? throw new ArgumentException($"no entry {parts[0]}");
                    // Focus is set before and cleared after the text change and Completed, so
                    // handlers that watch IsFocused see them in that order.
                    entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    entry.Text = parts.Length > 1 ? parts[1] : "";
                    entry.SendCompleted();
                    entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    break;
                case "tap":
                    var toolbarItem = TopPage.ToolbarItems.FirstOrDefault(item => item.Text == argument);
                    if (toolbarItem != null)
                    {
                        ((IMenuItemController)toolbarItem).Activate();
                        break;
                    }
                    var button = Visible(TopPage).OfType<Button>().FirstOrDefault(b => b.Text == argument)
                        ?? throw new ArgumentException($"no button '{argument}'");
                    button.SendClicked();
                    foreach (var gesture in button.GestureRecognizers.OfType<TapGestureRecognizer>())
                        gesture.SendTapped(button);
                    break;
                case "back":
                    App.MainPage.SendBackButtonPressed();
                    break;
                default:
                    throw new ArgumentException("commands: menu <title>, type <n> <text>, tap <text>, back, quit");
            }
        }

        static string CellText(Cell cell) =>
            string.Join(" ", Visible(((ViewCell)cell).View).OfType<Label>().Select(label => label.Text));

        /// <summary>The element and its visible descendants in tree order.</summary>
        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }
    }
}
