/*
 * Defines a Xamarin.Forms view with no drawing or layout code of its own that exposes one bindable
 * string, AdUnitId, which defaults to empty.
 */
using Xamarin.Forms;

namespace GoldLabCalculator
{
    public class AdmobControl : View
    {
        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create(
                propertyName: "AdUnitId",
                returnType: typeof(string),
                declaringType: typeof(AdmobControl),
                defaultValue: string.Empty);

        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }

    }
}
