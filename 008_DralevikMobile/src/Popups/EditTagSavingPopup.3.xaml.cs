/*
 * Builds the popup's bindings in code after InitializeComponent: the bottom spacing row tracks
 * SpacingRowHeight, the entry and list bind to OutputText and Names, and button presses, size
 * changes and list selections are passed on to the popup and its model.
 */
using System;
using System.Globalization;
using Dralevik.Mobile;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Popups;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
	[ScreenName("edit_item")]
	public partial class EditTagSavingPopup : BasePopup<PopupResult>
	{
		public EditTagSavingPopup()
		{
			base.InitializeComponent();
			EditTagSavingPopup root = this;
			Binding binding = new Binding();
			binding.Source = this;
			binding.StringFormat = "{0}";
			// The lambda casts the bound value to double and wraps it as an absolute GridLength,
			// so a SpacingRowHeight of 24.0 gives a 24-unit row.
			binding.Converter = base.GetConverter<double>((object value, CultureInfo culture) => new GridLength((double)value, GridUnitType.Absolute));
			binding.ConverterParameter = null;
			binding.Path = "SpacingRowHeight";
			this.BottomSpacingRow.SetBinding(RowDefinition.HeightProperty, binding);
			this.ParentFlexContainer.SizeChanged += delegate(object sender, EventArgs args)
			{
				root.OnSizeChanged(sender, args);
			};
			this.ListNameEntry.SetBinding(Entry.TextProperty, "OutputText");
			this.AddToListButton.Command = root.ResultCommand;
			// Pressing the button runs ResultCommand with Confirmed as its parameter.
			this.AddToListButton.CommandParameter = PopupResult.Confirmed;
			this.Collection.SetBinding(ItemsView.ItemsSourceProperty, "Names", BindingMode.Default);
			this.Collection.ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems;
			this.Collection.SelectionMode = SelectionMode.Single;
			// With single selection mode, each event carries at most one chosen name to the model.
			this.Collection.SelectionChanged += delegate(object sender, SelectionChangedEventArgs args)
			{
				root.Model.OnNameSelected(sender, args);
			};
		}
	}
}
