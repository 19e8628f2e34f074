/*
 * Bottom-sheet popup that draws a line chart from entries supplied by its view model. Once the
 * binding context is a PriceEvolutionSheetViewModel, each EntriesChanged event builds a new
 * LineChart from the list. Touches on the chart are turned into a horizontal position relative to
 * its width, which the chart uses to label the closest value.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls.Chart;
using Dralevik.Mobile.Controls.Chart.TouchTracking;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("price_evolution")]
    public partial class PriceEvolutionBottomSheet : BasePopup<PopupResult>
    {
        /// <summary>
        /// DeviceSize.Height below this gets a 20-unit bottom margin on the chart.
        /// </summary>
        const int ANDROID_DEVICES_HEIGHT = 810;

        public PriceEvolutionBottomSheet() : base(PopupResult.Ok, new BottomPopupStrategy(0,0), 10)
        {
            InitializeComponent();

            DeviceExtensions.OnPlatform(null, () =>
            {
                if (DeviceSize.Height < ANDROID_DEVICES_HEIGHT)
                {
                    ChartView.Margin = new Thickness(0, 0, 0, 20);
                }
            });

            var safeArea = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();

            // Only a positive bottom inset becomes padding, keeping content clear of it.
            if (safeArea.Bottom > 0)
            {
                Root.Padding = new Thickness(0, 0, 0, safeArea.Bottom);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is PriceEvolutionSheetViewModel viewModel)
            {
                viewModel.EntriesChanged += OnEntriesChanged;
            }
        }

        void OnEntriesChanged(object sender, List<ChartEntry> args)
        {
            // Each update replaces the whole chart object.
            ChartView.Chart = new LineChart
            {
                Entries = args
            };
        }

        /// <summary>
        /// Touch X over chart width gives a fraction, e.g. 150 on a 300-wide chart gives 0.5; a
        /// non-LineChart chart is left untouched.
        /// </summary>
        void OnTouchEffectAction(object sender, TouchActionEventArgs args)
        {
            (ChartView.Chart as LineChart)?.DrawClosestValueLabel(args.Location.X / ChartView.Width);
        }
    }
}
