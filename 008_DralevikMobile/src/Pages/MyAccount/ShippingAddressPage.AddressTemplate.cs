/*
 * Builds in code the DataTemplate for one row of the shipping address list. A row has a header
 * with the address title, a default badge and edit and remove buttons, then a separator line and
 * the name, address, city and state, and phone lines. Styles and colours are read by key from the
 * application resources each time a row is built. Text properties bind to the row's address item,
 * while the two button commands bind through Root to the page's view model.
 */
using System;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.MyAccount
{
    public partial class ShippingAddressPage : BaseContentPage
    {
        /// <summary>
        /// Reads only Application.Current.Resources, not this page's own Resources, so a page-level
        /// entry with the same key is never seen here.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            // Throws if the key is not in the application resources, or if the stored value is not
            // of type T.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// The GetResource calls sit inside the factory, so a missing or mistyped key throws while
        /// a row is being created, not when this method returns the template.
        /// </summary>
        private DataTemplate CreateShippingAddressTemplate()
        {
            // The factory runs once per item, so every address row gets its own set of views and
            // bindings.
            return new DataTemplate(() =>
            {
                // A FontSize set directly on the view wins over any font size the style's setters
                // give, so every label here stays at 14 whatever the style says.
                Label addressTitleLabel = new Label
                {
                    FontSize = 14,
                    Style = GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle")
                };
                addressTitleLabel.SetBinding(Label.TextProperty, "AddressLine1");

                // The badge text is translated from the key "Default" by calling
                // TranslateExtension.ProvideValue directly with no service provider, and the
                // result is cast to string.
                Label defaultLabel = new Label
                {
                    Margin = new Thickness(4, 1),
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 10,
                    Style = GetResource<Style>("RegularSecondaryLabelStyle"),
                    Text = (string)new TranslateExtension { Text = "Default" }.ProvideValue(null),
                    TextColor = GetResource<Color>("KarmaGrayBlueColor")
                };

                // Zero padding and a fixed height of 20 keep the grey rounded badge tight around
                // its label, and MinimumWidthRequest 55 is the width it may be squeezed to when
                // the header runs short of room.
                Frame defaultFrame = new Frame
                {
                    HeightRequest = 20,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = GetResource<Color>("KarmaGrayAlpha20Color"),
                    CornerRadius = 4,
                    HasShadow = false,
                    MinimumWidthRequest = 55,
                    Content = defaultLabel
                };
                // Shows the badge only for the address whose IsDefault is true.
                defaultFrame.SetBinding(VisualElement.IsVisibleProperty, "IsDefault");

                // If the page's view model has no EditAddressCommand, the path binding below finds
                // nothing and the button has no command; the same holds for the remove button.
                Button editButton = new Button
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    ImageSource = "ic_edit"
                };
                // Binds against Root so the command comes from the page's view model, not from the
                // address item that is the row's BindingContext.
                editButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.EditAddressCommand", source: Root));
                // "." passes the whole bound address item to the command as its parameter.
                editButton.SetBinding(Button.CommandParameterProperty, ".");

                Button removeButton = new Button
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    ImageSource = "ic_trash"
                };
                // Same as the edit button: the command comes from the page's view model and
                // receives the row's item.
                removeButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RemoveShippingAddressCommand", source: Root));
                removeButton.SetBinding(Button.CommandParameterProperty, ".");

                // EndAndExpand pushes the edit and remove buttons to the right edge of the header,
                // after the title and badge.
                StackLayout actionsLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15
                };
                actionsLayout.Children.Add(editButton);
                actionsLayout.Children.Add(removeButton);

                StackLayout headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 10
                };
                // Children are laid out left to right in this order, so the badge sits right after
                // the title and the action group takes the rest of the row.
                headerLayout.Children.Add(addressTitleLabel);
                headerLayout.Children.Add(defaultFrame);
                headerLayout.Children.Add(actionsLayout);

                // Half a unit high; Thickness(0, 5) gives no side margin and 5 above and below,
                // which spaces the line from the header and the name.
                BoxView separator = new BoxView
                {
                    HeightRequest = 0.5,
                    Margin = new Thickness(0, 5),
                    Color = GetResource<Color>("KarmaSeparatorColor")
                };

                Label fullNameLabel = new Label
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorLabelStyle")
                };
                fullNameLabel.SetBinding(Label.TextProperty, "FullName");

                Label addressLabel = new Label
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorLabelStyle")
                };
                addressLabel.SetBinding(Label.TextProperty, "AddressLine1");

                Span citySpan = new Span
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorSpanStyle")
                };
                citySpan.SetBinding(Span.TextProperty, "City");

                // A fixed separator, so a missing City or State still leaves the ", " visible.
                Span separatorSpan = new Span
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorSpanStyle"),
                    Text = ", "
                };

                Span stateSpan = new Span
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorSpanStyle")
                };
                stateSpan.SetBinding(Span.TextProperty, "State");

                // One label with three spans lets city, comma and state flow as a single line,
                // e.g. City "Austin" and State "TX" show as "Austin, TX".
                FormattedString cityStateText = new FormattedString();
                cityStateText.Spans.Add(citySpan);
                cityStateText.Spans.Add(separatorSpan);
                cityStateText.Spans.Add(stateSpan);

                // No style is set on this label itself; each span carries its own size and style.
                Label cityStateLabel = new Label
                {
                    FormattedText = cityStateText
                };

                // A fixed caption; when PhoneNumber is null or empty the line shows only "Phone:
                // ".
                Span phoneCaptionSpan = new Span
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorSpanStyle"),
                    Text = "Phone: "
                };

                Span phoneNumberSpan = new Span
                {
                    FontSize = 14,
                    Style = GetResource<Style>("RegularSecondaryTextColorSpanStyle")
                };
                phoneNumberSpan.SetBinding(Span.TextProperty, "PhoneNumber");

                FormattedString phoneText = new FormattedString();
                phoneText.Spans.Add(phoneCaptionSpan);
                phoneText.Spans.Add(phoneNumberSpan);

                Label phoneLabel = new Label
                {
                    FormattedText = phoneText
                };

                // Padding 20 on all four sides insets the header and body lines from the card's
                // edge; the children stack top to bottom in the order added below.
                StackLayout contentLayout = new StackLayout
                {
                    Padding = new Thickness(20)
                };
                contentLayout.Children.Add(headerLayout);
                contentLayout.Children.Add(separator);
                contentLayout.Children.Add(fullNameLabel);
                contentLayout.Children.Add(addressLabel);
                contentLayout.Children.Add(cityStateLabel);
                contentLayout.Children.Add(phoneLabel);

                // The card style comes from the shared "EntryPancakeHasDataStyle" resource, so a
                // row looks like the other data-filled cards.
                PancakeView container = new PancakeView
                {
                    Style = GetResource<Style>("EntryPancakeHasDataStyle"),
                    Content = contentLayout
                };

                // The card is the row's root view; the list gives it the address item as
                // BindingContext, which every item binding above reads.
                return container;
            });
        }
    }
}
