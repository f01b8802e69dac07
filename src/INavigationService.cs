/*
 * Declares navigation by menu item, by page type with a parameter, or back to the root, plus extra
 * menu actions.
 */
using System;

namespace GoldLabCalculator
{
    public interface INavigationService
    {
        void NavigateToPage(MasterPageItem item);
        void NavigateToPage(Type item, object parameter);
        void NavigatePopToRoot();
    }

    public enum OtherMenuTypes
    {
        RateUs,
        ShareApp
    }
}
