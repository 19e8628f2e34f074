/*
 * Builds the row entirely in code; both children bind against the inherited BindingContext. The
 * check box ignores touches, so the row's tap gesture is the only input path. Because the check
 * box binds IsSelected two-way, flipping it in the tap handler updates the item before
 * SelectCommand runs.
 */
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// A horizontal row with the bound item's text and a check mark. Tapping anywhere on the row
    /// toggles the check and then runs SelectCommand. The bindings use ExtendedSelectableItemViewModel's Text and
    /// IsSelected names, so the BindingContext is expected to expose those properties.
    /// </summary>
    public class SelectableItem : StackLayout
    {
        /// <summary>
        /// Kept as a field so the tap handler can flip it.
        /// </summary>
        CustomCheckBox _checkBox;

        #region BindableProperties New Events

        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(SelectableItem), default(ICommand), BindingMode.OneWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SelectableItem), null, BindingMode.OneWay, propertyChanged: null);

        #endregion

        #region Properties BindableProperties

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        #endregion

        public SelectableItem()
        {
            Orientation = StackOrientation.Horizontal;

            InitializeControl();

            // The recognizer sits on the row, so taps over the label or the check box both reach
            // it.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(OnSelectCheckBoxCommand)
            });
        }

        private void InitializeControl()
        {
            var mainTextLabel = new Xamarin.Forms.Label
            {
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorLabelStyle"),
                FontSize = 14,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // The label takes the remaining width and truncates at the end of one line.
            mainTextLabel.SetBinding(Xamarin.Forms.Label.TextProperty, nameof(ExtendedSelectableItemViewModel.Text));
            Children.Add(mainTextLabel);

            // The unchecked image name is fixed. The checked image comes from a dynamic resource,
            // so it follows resource changes.
            _checkBox = new CustomCheckBox
            {
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                DisableImageSource = "radion_non_active"
            };

            _checkBox.SetDynamicResource(CustomCheckBox.EnableImageSourceProperty, "DynamicCheckmarkImageName");

            // Two-way, so the handler's toggle is written back to the item's IsSelected.
            _checkBox.SetBinding(CustomCheckBox.IsCheckedProperty, nameof(ExtendedSelectableItemViewModel.IsSelected), BindingMode.TwoWay);
            Children.Add(_checkBox);
        }

        void OnSelectCheckBoxCommand()
        {
            // The toggle happens even when SelectCommand is null; the command runs after it, with
            // CommandParameter.
            _checkBox.IsChecked = !_checkBox.IsChecked;
            SelectCommand?.Execute(CommandParameter);
        }
    }
}
