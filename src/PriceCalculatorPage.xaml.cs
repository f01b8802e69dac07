/*
 * Runs a price calculator page: the calculate button asks the bound view model to compute, shows
 * an interstitial ad, slides a result dialog up over a dimmed backdrop and posts a notification.
 * Tapping the backdrop or the close element runs the reverse animation to hide it. The input
 * fields are hidden while the dialog is shown and restored as soon as hiding starts. Showing and
 * hiding each run two parallel 200 ms animations, one fading the backdrop between 0 and 0.5
 * opacity and one moving the dialog between the backdrop's height and 0, and each raises
 * overridable hooks.
 */
using System;
using Xamarin.Forms;
using GoldLabCalculator.Interface;

namespace GoldLabCalculator
{
    public partial class PriceCalculatorPage : ContentPage
    {
        public PriceCalculatorPage()
        {
            InitializeComponent();
            // Both the dim backdrop and the close element dismiss the dialog when tapped.
            this.PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(HideDialog) });
            this.PopUpDialogClose.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(HideDialog) });
        }

        private void CalculateButton_Clicked(object sender, EventArgs e)
        {
            // The cast assumes the BindingContext is a PriceCalculatorViewModel, and Calculate
            // runs before the dialog opens so the dialog shows fresh results.
            var vm = (PriceCalculatorViewModel)this.BindingContext;
            vm.Calculate();
            DependencyService.Get<IAdInterstitial>().ShowAd();
            ShowDialog();
            DependencyService.Get<INotification>().CreateNotification("Gold Lab Price Calculator", "Calculation Completed");
        }

        public void ShowDialog()
        {
            ShowDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }

        public void HideDialog()
        {
            HideDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }

        protected virtual void OnDialogClosed(EventArgs e)
        {
        }

        protected virtual void OnDialogShow(EventArgs e)
        {
        }

        protected virtual void OnDialogClosing(EventArgs e)
        {
        }

        protected virtual void OnDialogShowing(EventArgs e)
        {
        }

        private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // Starting the dialog one backdrop height down puts it below the visible area, so the
            // animation slides it up from bg.Height to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;

            this.InputFields.IsVisible = false;

            var showBg = OpacityAnimation(bg, 0, 0.5);
            var showMenu = TransLateYAnimation(dialog, bg.Height, 0);

            // A 16 ms rate over 200 ms gives about 12 frames, and both named animations run at the
            // same time.
            this.Animate("showBg", showBg, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("showMenu", showMenu, 16, 200, Easing.Linear, (d, f) =>
            {
                // OnDialogShow fires only when the slide finishes, while OnDialogShowing, called
                // at the end of this method, fires right after the animations start.
                OnDialogShow(new EventArgs());
            });

            OnDialogShowing(new EventArgs());
        }

        private void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            this.InputFields.IsVisible = true;

            var hideBg = OpacityAnimation(bg, 0.5, 0);
            var hideMenu = TransLateYAnimation(dialog, 0, bg.Height);

            this.Animate("hideBg", hideBg, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("hideMenu", hideMenu, 16, 200, Easing.Linear, (d, f) =>
            {
                // The elements are hidden and the dialog is moved back below the visible area only
                // after the slide-out ends, so the next show starts from the same position.
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosed(new EventArgs());
            });

            OnDialogClosing(new EventArgs());

        }

        static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) => { element.TranslationY = d; }, from, to);
        }

        static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) => { element.TranslationX = d; }, from, to);
        }

        static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) => { element.Opacity = d; }, from, to);
        }

        private void PopUpDialogClose_Clicked(object sender, EventArgs e)
        {
            HideDialog();
        }

        private void Entry_Completed(object sender, EventArgs e)
        {
        }
        protected void Entry_Focused(object sender, FocusEventArgs e)
        {
            var entry = (Entry)sender;
            if (entry != null)
            {
                // Putting the cursor at 0 and selecting the full text length highlights the
                // existing text on focus, so typing replaces it; null text gives a zero-length
                // selection.
                entry.CursorPosition = 0;
                entry.SelectionLength = entry.Text?.Length ?? 0;
            }
        }
    }
}
