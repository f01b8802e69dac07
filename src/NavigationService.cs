using System;
using GoldLabCalculator.Interface;
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class NavigationService : INavigationService
    {
        // Looked up on each call: the menu's view model is created while App is still building
        // MainPage.
        private static MasterDetail MasterDetail => (MasterDetail)Application.Current.MainPage;

        private static INavigation Navigation => MasterDetail.Detail.Navigation;

        public void NavigateToPage(MasterPageItem item)
        {
            if (item == null)
                return;

            if (!item.IsOtherMenuType)
                Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            else if (item.MenuType == OtherMenuTypes.RateUs)
                DependencyService.Get<IInAppReview>().LaunchReview();
            else
                DependencyService.Get<IShareApp>().ShareApp();

            MasterDetail.IsPresented = false;
            // Cleared so that the same item can be chosen again.
            MasterDetail.Master.FindByName<ListView>("MasterDetailListView").SelectedItem = null;
        }

        public void NavigateToPage(Type item, object parameter)
        {
            var dialog = (PriceCalculatorResultDialogPage)Activator.CreateInstance(item);
            dialog.BindingContext = parameter;
            dialog.DialogClosed += (sender, e) => Navigation.PopAsync();
            Navigation.PushAsync(new ContentPage { Content = dialog });
            dialog.ShowDialog();
        }

        public void NavigatePopToRoot()
        {
            // A new calculator becomes the root, so its view model reads the settings just saved.
            Navigation.InsertPageBefore(new PriceCalculatorPage(), Navigation.NavigationStack[0]);
            Navigation.PopToRootAsync();
        }
    }
}
