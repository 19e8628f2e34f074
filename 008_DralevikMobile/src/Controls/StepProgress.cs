/*
 * Shows a "Step/MaxStep" label next to a row of small bars, one bar for each step from 1 to
 * MaxStep. A change to either property goes through the shared callback, which rebuilds the label
 * and the whole bar row, so the two properties can be set in any order.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Shows the current step of a flow as "Step of MaxStep" with one bar per step, the bars up
    /// to the current step highlighted.
    /// </summary>
    public class StepProgress : ContentView
    {
        public static readonly BindableProperty StepProperty = BindableProperty.Create(nameof(Step), typeof(int), typeof(StepProgress), 1, propertyChanged: OnStepsChanged);

        public static readonly BindableProperty MaxStepProperty = BindableProperty.Create(nameof(MaxStep), typeof(int), typeof(StepProgress), 1, propertyChanged: OnStepsChanged);

        private readonly Label _stepLabel;
        private readonly StackLayout _barsLayout;

        public int Step
        {
            get => (int)GetValue(StepProperty);
            set => SetValue(StepProperty, value);
        }

        public int MaxStep
        {
            get => (int)GetValue(MaxStepProperty);
            set => SetValue(MaxStepProperty, value);
        }

        public StepProgress()
        {
            _stepLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            _stepLabel.SetDynamicResource(Label.TextColorProperty, "DynamicSecondaryTextColor");

            _barsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 3,
                VerticalOptions = LayoutOptions.Center
            };

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 6,
                Children = { _stepLabel, _barsLayout }
            };

            // Both properties start at their default of 1, and the callback does not run for
            // defaults. This call therefore draws the initial "1/1" with one highlighted bar.
            UpdateSteps();
        }

        private static void OnStepsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((StepProgress)bindable).UpdateSteps();
        }

        private void UpdateSteps()
        {
            _stepLabel.Text = $"{Step}/{MaxStep}";
            // Bars are discarded and rebuilt on every update, so the row holds MaxStep bars; a
            // MaxStep of zero or less leaves it empty.
            _barsLayout.Children.Clear();

            for (var i = 1; i <= MaxStep; i++)
            {
                var bar = new BoxView
                {
                    WidthRequest = 12,
                    HeightRequest = 3,
                    CornerRadius = 1.5,
                    VerticalOptions = LayoutOptions.Center
                };
                // Example: Step 2 and MaxStep 4 give bars 1 and 2 in the main colour and bars 3
                // and 4 in the light one. A Step above MaxStep highlights every bar.
                bar.SetDynamicResource(BoxView.ColorProperty, i <= Step ? "DynamicMainBlueColor" : "DynamicLightBlueColor");
                _barsLayout.Children.Add(bar);
            }
        }
    }
}
