/*
 * Bottom-sheet popup that returns a PopupResult, defaulting to Close and giving Ok when the apply
 * button is pressed. The constructor sizes its rows from the current page and the bottom strategy.
 * Tapping a category collapses the other categories.
 */
using System;
using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("filter_by")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterBySheet : BasePopup<PopupResult>
    {
        #region Constructor

        public FilterBySheet() : base(PopupResult.Close, strategy: new BottomPopupStrategy(0.9, 0.7), cornerRadius: 10)
        {
            InitializeComponent();
            
            // BottomSpacingRow must be set before the next statement subtracts its height, and
            // both statements need the rows that InitializeComponent creates.
            var currentPage = Services.DependencyService.Container.Resolve<INavigationService>().CurrentPage;
            BottomSpacingRow.Height = currentPage.Padding.Bottom + ((BottomPopupStrategy)Strategy).BottomSpacing + DeviceExtensions.OnDevice<int>(0, 15);
            MyLists.ContentHeight = MyRetailers.ContentHeight = MyBrands.ContentHeight =
                ((BottomPopupStrategy)Strategy).ContentHeight -
                (156 + ButtonRow.Height.Value + HeaderRow.Height.Value + SearchRow.Height.Value + BottomSpacingRow.Height.Value + 60);
        }

        #endregion

        #region Events

        private void OnCategoryOnTapped(object sender, EventArgs e)
        {
            // Every ExpandableView except the sender is collapsed and a click is tracked under its
            // title, even when it was already closed.
            foreach (var child in ContentLayout.Children)
            {
                if (child == (View) sender)
                    continue;

                if (child is ExpandableView expandableView)
                {
                    TrackClickEvent(expandableView.Title);
                    expandableView.IsExpanded = false;
                }
            }
        }

        private void OnApplyButtonClicked(object sender, EventArgs e)
        {
            Close(PopupResult.Ok);
            TrackClickEvent(AppResources.Apply);
        }

        #endregion
    }
}
