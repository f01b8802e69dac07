/*
 * Declares the contract for showing an interstitial ad.
 */
namespace GoldLabCalculator.Interface
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
