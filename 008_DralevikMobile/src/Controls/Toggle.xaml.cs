/*
 * Draws a switch whose two-way bindable IsToggled value drives animations of a sliding circle and
 * two status lines. Each change of IsToggled starts the on or off animation, and changes of
 * IsEnabled restyle the circle and dim the inactive line.
 */
namespace Dralevik.Mobile.Controls
{
	using System.Threading.Tasks;
	using Dralevik.Mobile.Extensions;
	using Xamarin.Forms;

	/// <summary>
	/// Toggle.
	/// </summary>
	public partial class Toggle : Grid
	{
		public static readonly BindableProperty IsToggledProperty = BindableExtensions.Create<bool, Toggle>(
			nameof(IsToggled), null, BindingMode.TwoWay, OnToggledPropertyChanged);

		public bool IsToggled
		{
			get => (bool)this.GetValue(IsToggledProperty);
            set => this.SetValue(IsToggledProperty, value);
		}

		public Toggle()
		{
			this.InitializeComponent();
			// Sets the off layout here, because the change callback only runs when the default
			// false value actually changes.
			this.ToogleSwitchOff();
		}

		private static void OnToggledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is Toggle toggle && newValue is bool isToggled)
			{
				if (isToggled)
				{
					toggle.ToogleSwitchOn();
				}
				else
				{
					toggle.ToogleSwitchOff();
				}
			}
		}

	    private async void ToogleSwitchOff()
		{
			// Runs all three animations in parallel. Callers never wait, since the method is async
			// void.
			await Task.WhenAll(
				this.ActiveStatusLine.FadeTo(0),
				this.InActiveStatusLine.FadeTo(this.IsEnabled ? 1 : 0.5),
				this.Circle.TranslateTo(0, 0));
		}

        /// <summary>
        /// Slides the circle to the right end. With WidthRequest 50 and circle width 20, it moves
        /// to x 30.
        /// </summary>
        private async void ToogleSwitchOn()
		{
			await Task.WhenAll(
				this.ActiveStatusLine.FadeTo(1),
				this.InActiveStatusLine.FadeTo(0),
				this.Circle.TranslateTo(this.WidthRequest - this.Circle.WidthRequest, 0));
		}

		protected override async void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == nameof(IsEnabled))
			{
				this.Circle.ShadowOpacity = this.IsEnabled ? 0.2f : 0.8f;
				this.Circle.HasShadow = this.IsEnabled;
				this.Circle.BorderThickness = this.IsEnabled ? 0 : 1;
				this.Circle.BorderColor = this.IsEnabled ? Color.White : Color.WhiteSmoke;
				await this.InActiveStatusLine.FadeTo(this.IsEnabled ? 1 : 0.5);
			}
		}
	}
}
