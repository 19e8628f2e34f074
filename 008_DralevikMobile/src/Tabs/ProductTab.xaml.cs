/*
 * Builds the product page and, in code, the card shown for each similar item. The constructor
 * loads the XAML and installs a template factory that the collection calls for each card. Each
 * card binds its image and labels to the item's properties and routes its tap to a command on the
 * element named Tab. Colors and fonts come from GetStaticResource, which checks page resources
 * before application resources.
 */
namespace Dralevik.Mobile.Tabs
{
	using System;
	using Microsoft.AppCenter.Crashes;
	using Dralevik.Mobile.Attributes;
	using Dralevik.Mobile.Controls;
	using Dralevik.Mobile.Enums;
	using Dralevik.Mobile.Helpers;
	using Dralevik.Mobile.Models;
	using Dralevik.Mobile.Pages;
	using Dralevik.Mobile.Services;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;



	[ScreenName("product_page")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductTab : BaseContentPage
	{
		public ProductTab()
		{
			// Any failure, whether from loading the XAML or from setting the template, is reported
			// to App Center and then swallowed, so the page still gets constructed, possibly
			// without a similar-items template.
			try
			{
				this.InitializeComponent();

				SimilarItemsCollection.ItemTemplate = new DataTemplate(LoadSimilarItemTemplate);
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
			}
		}

		/// <summary>
		/// The DataTemplate calls this for each card it creates, so every card gets its own views
		/// and gesture, and the card's BindingContext is that similar item.
		/// </summary>
		private object LoadSimilarItemTemplate()
		{
			var itemLayout = new StackLayout
			{
				WidthRequest = 160d,
				HeightRequest = 240d,
				Padding = new Thickness(0d, 20d, 15d, 0d),
				BackgroundColor = Color.White,
				Spacing = 5d
			};

			var tapGesture = new TapGestureRecognizer();
			// Because the card's context is the item, the command is read from the BindingContext
			// of the element named Tab.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowSimilarItemCommand", source: this.FindByName<object>("Tab")));
			// "." passes the whole item as the parameter.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			itemLayout.GestureRecognizers.Add(tapGesture);

			var imageFrame = new PancakeView
			{
				WidthRequest = 160d,
				HeightRequest = 160d,
				Margin = new Thickness(0d),
				Padding = new Thickness(0d),
				IsClippedToBounds = true
			};
			// Together with IsClippedToBounds, this rounds the image's corners to 18.
			imageFrame.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(18d));

			var image = new CacheImage
			{
				WidthRequest = 160d,
				HeightRequest = 160d,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				Aspect = Aspect.AspectFill
			};
			image.SetValue(CacheImage.CacheModeProperty, ImageCache.LocalSave);
			image.SetValue(CacheImage.FailedLoadedImageNameProperty, "placeholder_image_failed");
			image.SetBinding(CacheImage.ImageUrlProperty, new Binding("MainImgUrl"));
			image.SetValue(CacheImage.PlaceholderImageNameProperty, "placement_image");
			imageFrame.Content = image;
			itemLayout.Children.Add(imageFrame);

			var brandLabel = new Label
			{
				Padding = new Thickness(0d, 5d, 0d, 0d),
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 10d,
				LineBreakMode = LineBreakMode.TailTruncation,
				MaxLines = 1
			};
			// The brand font tracks later changes to this resource, whereas the name label reads
			// the same key once, when the card is built.
			brandLabel.SetDynamicResource(Label.FontFamilyProperty, "DynamicRegularFontName");
			brandLabel.SetBinding(Label.TextProperty, new Binding("Brand"));
			brandLabel.TextColor = (Color)this.GetStaticResource("KarmaSecondaryTextColor");
			itemLayout.Children.Add(brandLabel);

			var nameLabel = new Label
			{
				Padding = new Thickness(0d),
				FontFamily = (string)this.GetStaticResource("DynamicRegularFontName"),
				FontSize = 14d,
				LineBreakMode = LineBreakMode.TailTruncation,
				MaxLines = 2
			};
			nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
			nameLabel.TextColor = (Color)this.GetStaticResource("KarmaPrimaryTextColor");
			itemLayout.Children.Add(nameLabel);

			var priceLabel = new Label
			{
				Padding = new Thickness(0d, 0d, 0d, 10d),
				FontFamily = (string)this.GetStaticResource("KarmaSemiBoldFontName"),
				FontSize = 14d
			};
			// If Price or CurrentPrice is null, the binding leaves the text empty.
			priceLabel.SetBinding(Label.TextProperty, new Binding("Price.CurrentPrice.Humanized"));
			priceLabel.TextColor = (Color)this.GetStaticResource("KarmaPrimaryTextColor");
			itemLayout.Children.Add(priceLabel);

			return itemLayout;
		}

		private object GetStaticResource(string key)
		{
			// A page entry wins over an application entry with the same key.
			if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}
	}
}
