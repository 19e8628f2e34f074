/*
 * Builds two tappable text tabs above a vertical list and forwards ItemsSource into that list
 * through BindableLayout, rendering each item with NotificationDataTemplate. A tab tap restyles
 * the tabs through SelectTab and then passes the tab's name to SwitchCommand. The view keeps no
 * record of the current tab beyond the label styling. The mobile tab is styled as selected at
 * construction, but SwitchCommand is not run then, so the first list must be supplied without a
 * tap.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Notification settings with a mobile push tab and an email tab over one list of switches.
    /// Choosing a tab runs SwitchCommand with the tab's name, "mobile_push" or "email_push"; the
    /// view model then fills ItemsSource with that channel's settings.
    /// </summary>
    public class NotificationsPreferencesView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(NotificationsPreferencesView), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty SwitchCommandProperty = BindableProperty.Create(nameof(SwitchCommand), typeof(ICommand), typeof(NotificationsPreferencesView));

        private readonly StackLayout _itemsLayout;
        private readonly Label _mobileTab;
        private readonly Label _emailTab;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ICommand SwitchCommand
        {
            get => (ICommand)GetValue(SwitchCommandProperty);
            set => SetValue(SwitchCommandProperty, value);
        }

        public NotificationsPreferencesView()
        {
            _mobileTab = CreateTab(AppResources.MainNotificationsTabTitle, AnalyticsService.Alooma.MOBILE_PUSH_ELEMENT_NAME);
            _emailTab = CreateTab(AppResources.MainProfileEmailTitle, AnalyticsService.Alooma.EMAIL_PUSH_ELEMENT_NAME);

            var tabsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 20,
                Children = { _mobileTab, _emailTab }
            };

            _itemsLayout = new StackLayout
            {
                Spacing = 15
            };
            // Each item gets a new NotificationDataTemplate built from its type, with the item as
            // its binding context.
            BindableLayout.SetItemTemplate(_itemsLayout, new DataTemplate(typeof(NotificationDataTemplate)));

            Content = new StackLayout
            {
                Spacing = 20,
                Children = { tabsLayout, _itemsLayout }
            };

            SelectTab(_mobileTab);
        }

        private Label CreateTab(string text, string tabName)
        {
            var tab = new Label
            {
                Text = text,
                FontSize = 14
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The lambda captures this tab and its name, so one handler serves both tabs.
            tapGestureRecognizer.Tapped += (sender, args) => OnTabTapped(tab, tabName);
            tab.GestureRecognizers.Add(tapGestureRecognizer);

            return tab;
        }

        private void OnTabTapped(Label tab, string tabName)
        {
            // Tapping the tab that is already selected still runs SwitchCommand again.
            SelectTab(tab);

            if (SwitchCommand?.CanExecute(tabName) == true)
            {
                SwitchCommand.Execute(tabName);
            }
        }

        private void SelectTab(Label selectedTab)
        {
            // Both tabs are restyled on every call, so exactly one is bold and blue and the other
            // is plain and secondary-colored.
            foreach (var tab in new[] { _mobileTab, _emailTab })
            {
                var isSelected = tab == selectedTab;
                tab.FontAttributes = isSelected ? FontAttributes.Bold : FontAttributes.None;
                // Dynamic resources keep the colors following later resource changes.
                tab.SetDynamicResource(Label.TextColorProperty, isSelected ? "DynamicMainBlueColor" : "DynamicSecondaryTextColor");
            }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null value clears the list, and a new collection replaces all the laid-out items.
            BindableLayout.SetItemsSource(((NotificationsPreferencesView)bindable)._itemsLayout, (IEnumerable)newValue);
        }
    }
}
