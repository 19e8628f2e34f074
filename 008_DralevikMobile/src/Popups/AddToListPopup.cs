/*
 * Builds in code the item template for AddToListPopup's list. Each item is a padded ContentView
 * around a bordered PancakeView, which holds a centered Grid with a thin BoxView and a single-line
 * Label. Visibility, text and the default and selected styling bind to the item's IsVisible, Text,
 * IsDefault and IsSelected. The tap command is read from the popup's own binding context, so root
 * must be assigned before LoadDataTemplate runs. Colors and font names are resolved by key through
 * FindResource, so a missing key throws while the template is being built rather than later.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
	public partial class AddToListPopup
	{
	    private sealed partial class ListItemTemplateLoader
	    {
	        /// <summary>
	        /// The owning popup; both resource lookup and the tap command's binding source go
	        /// through it.
	        /// </summary>
	        internal AddToListPopup root;

	        /// <summary>
	        /// Rebuilt on every access from the current root, so the parent search has one
	        /// candidate before falling back to the application.
	        /// </summary>
	        private object[] parentValues => new object[] { root };

	        internal object LoadDataTemplate()
	        {
	            var template = new ContentView
	            {
	                Padding = new Thickness(5)
	            };
	            // Each item gets its own name scope, so names inside one item cannot collide with
	            // the popup's or with other items'.
	            NameScope.SetNameScope(template, new NameScope());

	            var pancake = new PancakeView
	            {
	                HeightRequest = 40d,
	                Padding = new Thickness(10, 0),
	                BackgroundColor = Color.White
	            };
	            pancake.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible"));
	            // The cast throws InvalidCastException if the resource found under this key is not
	            // a Color.
	            pancake.BorderColor = (Color)FindResource("UnselectedGrayColor");
	            pancake.SetValue(PancakeView.BorderThicknessProperty, 1f);
	            // The converter parses "5" into a uniform CornerRadius of 5 on every corner.
	            pancake.SetValue(PancakeView.CornerRadiusProperty, new CornerRadiusTypeConverter().ConvertFromInvariantString("5"));
	            pancake.SetValue(PancakeView.HasShadowProperty, false);

	            var tapGesture = new TapGestureRecognizer();
	            // The command comes from the popup's view model, not from the item's own context.
	            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
	                new Binding("BindingContext.SelectCommand", source: root));
	            // The "." path passes the whole item, so SelectCommand receives the tapped item
	            // object as its parameter.
	            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
	            pancake.GestureRecognizers.Add(tapGesture);

	            // A default item gets a light blue fill and no border, unlike the white, 1-wide
	            // gray-bordered base look.
	            var defaultTrigger = new DataTrigger(typeof(PancakeView))
	            {
	                Binding = new Binding("IsDefault"),
	                Value = "True"
	            };
	            defaultTrigger.Setters.Add(new Setter
	            {
	                Property = VisualElement.BackgroundColorProperty,
	                Value = FindResource("KarmaLightBlueColor")
	            });
	            defaultTrigger.Setters.Add(new Setter
	            {
	                Property = PancakeView.BorderThicknessProperty,
	                Value = 0f
	            });
	            pancake.Triggers.Add(defaultTrigger);

	            // A selected item keeps a white fill and a 1.5-wide main blue border, so it stands
	            // out from both the base and the default look.
	            var selectedTrigger = new DataTrigger(typeof(PancakeView))
	            {
	                Binding = new Binding("IsSelected"),
	                Value = "True"
	            };
	            selectedTrigger.Setters.Add(new Setter
	            {
	                Property = PancakeView.BorderColorProperty,
	                Value = FindResource("KarmaMainBlueColor")
	            });
	            selectedTrigger.Setters.Add(new Setter
	            {
	                Property = VisualElement.BackgroundColorProperty,
	                Value = Color.White
	            });
	            selectedTrigger.Setters.Add(new Setter
	            {
	                Property = PancakeView.BorderThicknessProperty,
	                Value = 1.5f
	            });
	            pancake.Triggers.Add(selectedTrigger);

	            var content = new Grid
	            {
	                HorizontalOptions = LayoutOptions.Center,
	                VerticalOptions = LayoutOptions.Center
	            };

	            // The BoxView has no color of its own. It shares the Grid's single cell with the
	            // label, so the two overlap at the center, and the label, added later, is drawn on
	            // top.
	            var separator = new BoxView
	            {
	                WidthRequest = 36d,
	                HeightRequest = 1d,
	                HorizontalOptions = LayoutOptions.Center,
	                VerticalOptions = LayoutOptions.Center
	            };
	            content.Children.Add(separator);

	            var label = new Label
	            {
	                HorizontalOptions = LayoutOptions.Center,
	                VerticalOptions = LayoutOptions.Center,
	                FontSize = 14d,
	                LineBreakMode = LineBreakMode.TailTruncation,
	                MaxLines = 1
	            };
	            label.SetBinding(Label.TextProperty, new Binding("Text"));
	            // This is the base color. The triggers below replace it depending on IsSelected
	            // and IsDefault.
	            label.TextColor = (Color)FindResource("KarmaMainBlueColor");

	            // The selected and unselected triggers between them cover both values of
	            // IsSelected, and both use the regular font, differing only in text color.
	            var labelSelectedTrigger = new DataTrigger(typeof(Label))
	            {
	                Binding = new Binding("IsSelected"),
	                Value = "True"
	            };
	            labelSelectedTrigger.Setters.Add(new Setter
	            {
	                Property = Label.FontFamilyProperty,
	                Value = FindResource("KarmaRegularFontName")
	            });
	            labelSelectedTrigger.Setters.Add(new Setter
	            {
	                Property = Label.TextColorProperty,
	                Value = FindResource("KarmaMainBlueColor")
	            });
	            label.Triggers.Add(labelSelectedTrigger);

	            var labelUnselectedTrigger = new DataTrigger(typeof(Label))
	            {
	                Binding = new Binding("IsSelected"),
	                Value = "False"
	            };
	            labelUnselectedTrigger.Setters.Add(new Setter
	            {
	                Property = Label.FontFamilyProperty,
	                Value = FindResource("KarmaRegularFontName")
	            });
	            labelUnselectedTrigger.Setters.Add(new Setter
	            {
	                Property = Label.TextColorProperty,
	                Value = FindResource("KarmaPrimaryTextColor")
	            });
	            label.Triggers.Add(labelUnselectedTrigger);

	            // A default item's label switches to the semibold font in main blue.
	            var labelDefaultTrigger = new DataTrigger(typeof(Label))
	            {
	                Binding = new Binding("IsDefault"),
	                Value = "True"
	            };
	            labelDefaultTrigger.Setters.Add(new Setter
	            {
	                Property = Label.FontFamilyProperty,
	                Value = FindResource("KarmaSemiBoldFontName")
	            });
	            labelDefaultTrigger.Setters.Add(new Setter
	            {
	                Property = Label.TextColorProperty,
	                Value = FindResource("KarmaMainBlueColor")
	            });
	            label.Triggers.Add(labelDefaultTrigger);

	            content.Children.Add(label);

	            // Nesting order: ContentView (padding) holds PancakeView (border, tap, triggers),
	            // which holds the Grid.
	            pancake.Content = content;
	            template.Content = pancake;
	            return template;
	        }

	        private object FindResource(string key)
	        {
	            // Parents are searched nearest first, so a closer dictionary overrides the
	            // app-level one.
	            foreach (var value in parentValues)
	            {
	                // A null root or one that is not a VisualElement is skipped, leaving only the
	                // application dictionary.
	                if (value is VisualElement element
	                    && element.Resources.TryGetValue(key, out var resource))
	                {
	                    return resource;
	                }
	            }

	            if (Application.Current != null
	                && Application.Current.Resources != null
	                && Application.Current.Resources.TryGetValue(key, out var appResource))
	            {
	                return appResource;
	            }

	            // The failure surfaces from LoadDataTemplate, so an unknown key stops the whole
	            // item from being created.
	            throw new KeyNotFoundException($"StaticResource not found for key {key}");
	        }

	        /// <summary>
	        /// Returns the first non-null match from the parents' name scopes. It returns null when
	        /// no parent has a scope or the name is absent.
	        /// </summary>
	        private object FindByName(string name)
	        {
	            foreach (var value in parentValues)
	            {
	                if (value is BindableObject bindable)
	                {
	                    var found = NameScope.GetNameScope(bindable)?.FindByName(name);
	                    if (found != null)
	                    {
	                        return found;
	                    }
	                }
	            }

	            return null;
	        }
	    }
	}
}
