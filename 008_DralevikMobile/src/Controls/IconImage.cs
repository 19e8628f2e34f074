/*
 * UpdateSource maps each IconImageType either to a resource key or to a fixed image name. It runs
 * from the constructor and from the type's change callback. A tap gesture forwards to Command only
 * when CanExecute allows it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Small icon picked by IconImageType; a tap runs Command with CommandParameter.
    /// </summary>
    public class IconImage : Image
    {
        /// <summary>
        /// Favorite unless set.
        /// </summary>
        public static readonly BindableProperty IconImageTypeProperty = BindableProperty.Create(nameof(IconImageType), typeof(IconImageType), typeof(IconImage), IconImageType.Favorite, propertyChanged: OnIconImageTypeChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(IconImage));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(IconImage));

        public IconImageType IconImageType
        {
            get => (IconImageType)GetValue(IconImageTypeProperty);
            set => SetValue(IconImageTypeProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IconImage()
        {
            Aspect = Aspect.AspectFit;
            // The change callback does not fire for the default value, so without this call a
            // Favorite icon would start with no source.
            UpdateSource();

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private static void OnIconImageTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((IconImage)bindable).UpdateSource();
        }

        private void UpdateSource()
        {
            // A value outside the three cases leaves the current source unchanged.
            switch (IconImageType)
            {
                case IconImageType.Favorite:
                    SetDynamicResource(SourceProperty, "DynamicHeartSelectedImageName");
                    break;
                case IconImageType.Menu:
                    // Drops the resource-key link that an earlier Favorite or Tooltip type left on
                    // Source before the fixed image name is assigned.
                    RemoveDynamicResource(SourceProperty);
                    Source = "three_dots";
                    break;
                case IconImageType.Tooltip:
                    SetDynamicResource(SourceProperty, "DynamicInfoBlueImageName");
                    break;
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // The same CommandParameter goes to CanExecute and Execute; a missing command makes
            // the tap do nothing.
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
