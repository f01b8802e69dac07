/*
 * A popup view that runs the bound view model's calculation and then slides a dialog up over a
 * fading half-opaque background; tapping the background or the close element slides it back down.
 * Show and hide each raise a "-ing" event as their animations start and a completion event when
 * the dialog animation ends. Both animations use the background's current height as the off-screen
 * offset.
 */
using System;
using Xamarin.Forms;

namespace GoldLabCalculator
{
	public partial class PriceCalculatorResultDialogPage : ContentView
	{
		/// <summary>
		/// Binds two-way by default, starts as an empty string and has no change callback.
		/// </summary>
		public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create(
			propertyName: "HeaderTitle",
			returnType: typeof(string),
			declaringType: typeof(PriceCalculatorResultDialogPage),
			defaultValue: string.Empty,
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: null
		);

		public event EventHandler DialogClosed;
		public event EventHandler DialogShow;
		public event EventHandler DialogClosing;
		public event EventHandler DialogShowing;

		public PriceCalculatorResultDialogPage()
		{
			InitializeComponent();

			PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(HideDialog),
			});

			PopUpDialogClose.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(HideDialog),
			});
		}

		public void ShowDialog()
		{
			// A BindingContext of another type makes this cast throw; a null context skips
			// Calculate but still animates.
			var model = (PriceCalculatorResultViewModel)this.BindingContext;
			model?.Calculate();
			ShowDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
		}

		public void HideDialog()
		{
			HideDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
		}

		protected virtual void OnDialogClosed(EventArgs e)
		{
			DialogClosed?.Invoke(this, e);
		}
		protected virtual void OnDialogShow(EventArgs e)
		{
			DialogShow?.Invoke(this, e);
		}

		protected virtual void OnDialogClosing(EventArgs e)
		{
			DialogClosing?.Invoke(this, e);
		}
		protected virtual void OnDialogShowing(EventArgs e)
		{
			DialogShowing?.Invoke(this, e);
		}

		#region Animation

		private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
		{
			// Starts the dialog one background height below its resting place, so with a height of
			// 600 it moves from 600 to 0 over 200 ms in 16 ms steps.
			dialog.TranslationY = bg.Height;
			bg.IsVisible = true;
			dialog.IsVisible = true;

			Animation bgAnimation = OpacityAnimation(bg, 0, 0.5);
			Animation menuAnimation = TransLateYAnimation(dialog, bg.Height, 0);

			// The background's finish callback does nothing; only the dialog animation's
			// completion raises DialogShow.
			this.Animate("showBg", bgAnimation, 16, 200, Easing.Linear, (d, f) => { });
			this.Animate("showMenu", menuAnimation, 16, 200, Easing.Linear, (d, f) => OnDialogShow(new EventArgs()));
			// Raised right after both animations are started, so it always comes before
			// DialogShow.
			OnDialogShowing(new EventArgs());
		}

		private void HideDialogAnimation(VisualElement dialog, VisualElement bg)
		{
			Animation bgAnimation = OpacityAnimation(bg, 0.5, 0);
			Animation menuAnimation = TransLateYAnimation(dialog, 0, bg.Height);

			this.Animate("hideBg", bgAnimation, 16, 200, Easing.Linear, (d, f) => { });
			this.Animate("hideMenu", menuAnimation, 16, 200, Easing.Linear,
				(d, f) =>
				{
					bg.IsVisible = false;
					dialog.IsVisible = false;
					// Leaves the dialog parked below view once it is hidden.
					dialog.TranslationY = PopUpBgLayout.Height;
					OnDialogClosed(new EventArgs());
				});
			OnDialogClosing(new EventArgs());
		}

		static Animation TransLateYAnimation(VisualElement element, double from, double to) =>
			new Animation(d => element.TranslationY = d, from, to);

		static Animation TransLateXAnimation(VisualElement element, double from, double to) =>
			new Animation(d => element.TranslationX = d, from, to);

		static Animation OpacityAnimation(VisualElement element, double from, double to) =>
			new Animation(d => element.Opacity = d, from, to);

		#endregion
	}
}
