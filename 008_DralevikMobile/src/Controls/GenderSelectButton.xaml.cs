using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GenderSelectButton : PancakeView
	{
		readonly Xamarin.Forms.Color _selectedTextColor;
		readonly Xamarin.Forms.Color _defaultTextColor;
		readonly Xamarin.Forms.Color _defaultBackgroundColor;
		readonly Xamarin.Forms.Color _selectedBackgroundColor;

		/// <summary>
		/// Identifies the <see cref="Command"/> bindable.
		/// </summary>
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(GenderSelectButton));

		/// <summary>
		/// Identifies the <see cref="CommandParameter"/> bindable.
		/// </summary>
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(GenderSelectButton));

		/// <summary>
		/// Identifies the <see cref="GenderTitle"/> bindable.
		/// </summary>
		public static readonly BindableProperty GenderTitleProperty = BindableProperty.Create(nameof(GenderTitle), typeof(string), typeof(GenderSelectButton));

		/// <summary>
		/// Identifies the <see cref="GenderSelectedImageSource"/> bindable.
		/// </summary>
		public static readonly BindableProperty GenderSelectedImageSourceProperty = BindableProperty.Create(nameof(GenderSelectedImageSource), typeof(ImageSource), typeof(GenderSelectButton), propertyChanged: OnImagePropertyChanged);

		/// <summary>
		/// Identifies the <see cref="GenderDefaultImageSource"/> bindable.
		/// </summary>
		public static readonly BindableProperty GenderDefaultImageSourceProperty = BindableProperty.Create(nameof(GenderDefaultImageSource), typeof(ImageSource), typeof(GenderSelectButton), propertyChanged: OnImagePropertyChanged);

		/// <summary>
		/// Identifies the <see cref="IsChecked"/> bindable
		/// </summary>
		public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(GenderSelectButton), false, propertyChanged: OnCheckedPropertyChanged);

		/// <summary>
		/// The command to invoke when the GenderSelectButton is clicked
		/// </summary>
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		/// <summary>
		/// The parameter to pass to the GenderSelectButton's command when it executes
		/// </summary>
		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		/// <summary>
		/// Gets or sets the text shown in the GenderSelectButton's GenderLabel
		/// </summary>
		public string GenderTitle
		{
			get { return (string)GetValue(GenderTitleProperty); }
			set { SetValue(GenderTitleProperty, value); }
		}

		/// <summary>
		/// Gets set the GenderSelectButton's ImageSource image when the gender button is selected
		/// </summary>
		public ImageSource GenderSelectedImageSource
		{
			get { return (ImageSource)GetValue(GenderSelectedImageSourceProperty); }
			set { SetValue(GenderSelectedImageSourceProperty, value); }
		}

		/// <summary>
		/// Gets set the GenderSelectButton's ImageSource image when the gender button is not selected
		/// </summary>
		public ImageSource GenderDefaultImageSource
		{
			get { return (ImageSource)GetValue(GenderDefaultImageSourceProperty); }
			set { SetValue(GenderDefaultImageSourceProperty, value); }
		}

		/// <summary>
		/// True when the button is checked (ie female or male clicked)
		/// </summary>
		public bool IsChecked
		{
			get { return (bool)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}

		public GenderSelectButton()
		{
			InitializeComponent();
			_defaultBackgroundColor = Helpers.ResourcesHelper.GetResource<Xamarin.Forms.Color>("KarmaDefaultCategoryColor", default(Xamarin.Forms.Color));
			_selectedBackgroundColor = Xamarin.Forms.Color.White;
			_selectedTextColor = Helpers.ResourcesHelper.GetResource<Xamarin.Forms.Color>("KarmaSecondaryTextColor", default(Xamarin.Forms.Color));
			_defaultTextColor = Helpers.ResourcesHelper.GetResource<Xamarin.Forms.Color>("KarmaMainBlueColor", default(Xamarin.Forms.Color));
			// IsChecked starts false and its callback does not run for the default value, so the
			// unchecked background and shadow are set here by hand.
			BackgroundColor = _defaultBackgroundColor;

			HasShadow = false;
			CornerRadius = 8;
			ShadowOpacity = 0.25f;
			ShadowCornerRadius = 6;
			// Shadow settings only show once HasShadow becomes true, which happens only while
			// checked.
			PointShadowOffset = new Point(0, 8);
		}

		/// <summary>
		/// Runs only when an image source actually changes, not when a property is set to the same
		/// value again.
		/// </summary>
		static void OnImagePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			// The callback is registered on GenderSelectButton's own properties, so the bindable
			// is always this control type.
			var control = (GenderSelectButton)bindable;
			control.UpdateGenderCachedImageSource();
		}

		static void OnCheckedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			var control = (GenderSelectButton)bindable;
			control.UpdateCheckedState();
		}

		void UpdateGenderCachedImageSource()
		{
			// Reads IsChecked, so the image sources and IsChecked can be set in any order and the
			// shown image still matches. Changing the source that is not shown just reassigns the
			// current one.
			GenderCachedImage.Source = IsChecked ? GenderSelectedImageSource : GenderDefaultImageSource;
		}

		void UpdateTextColor()
		{
			// Checked shows the KarmaMainBlueColor resource and unchecked shows
			// KarmaSecondaryTextColor. Until IsChecked first changes, the label keeps the colour
			// from its style.
			GenderLabel.TextColor = IsChecked ? _defaultTextColor : _selectedTextColor;
		}

		/// <summary>
		/// Keeps the image, text colour, background and shadow in step whenever IsChecked changes.
		/// </summary>
		void UpdateCheckedState()
		{
			UpdateGenderCachedImageSource();
			UpdateTextColor();
			UpdateBackgroundStateOfButton();
		}

		void UpdateBackgroundStateOfButton()
		{
			HasShadow = IsChecked;
			BackgroundColor = IsChecked ? _selectedBackgroundColor : _defaultBackgroundColor;
		}
	}
}
