/*
 * Declares the contract for starting an in-app review prompt.
 */
namespace GoldLabCalculator.Interface
{
    public interface IInAppReview
    {
        void LaunchReview();
    }
}
