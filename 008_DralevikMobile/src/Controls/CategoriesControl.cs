/*
 * A scrollable category picker whose tap command updates the IsSelected flags of a bound
 * collection of selectable items, then runs the bound SelectCommand and raises CategoryTapped.
 * CategorySelectedCommand forwards to OnCategorySelectedCommand, which applies the selection
 * through SelectCategory before notifying anyone. SelectCategory branches on
 * IsMultipleSelectAvailable: in single mode it clears every item and then selects the tapped one;
 * in multiple mode the default item and the other items exclude each other, and the default is
 * reselected once no other item remains selected.
 */
using Dralevik.Mobile.ViewModels.Items;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public partial class CategoriesControl : ScrollView
    {
        public static readonly BindableProperty CategoriesItemsSourceProperty =
            BindableProperty.CreateAttached("CategoriesItemsSource", typeof(IEnumerable<SelectableItemViewModel>), typeof(CategoriesControl), null, BindingMode.OneWay, null);

        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create("SelectCommand", typeof(ICommand), typeof(CategoriesControl), null, BindingMode.OneWay);

        public static readonly BindableProperty IsMultipleSelectAvailableProperty =
            BindableProperty.Create("IsMultipleSelectAvailable", typeof(bool), typeof(CategoriesControl), false, BindingMode.OneWay);


        #region Properties

        private ICommand _categorySelectedCommand;
        public event EventHandler CategoryTapped;

        public IEnumerable<SelectableItemViewModel> CategoriesItemsSource
        {
            get { return (IEnumerable<SelectableItemViewModel>)GetValue(CategoriesItemsSourceProperty); }
            set { SetValue(CategoriesItemsSourceProperty, value); }
        }

        public ICommand SelectCommand
        {
            get { return (ICommand)GetValue(SelectCommandProperty); }
            set { SetValue(SelectCommandProperty, value); }
        }

        public bool IsMultipleSelectAvailable
        {
            get { return (bool)GetValue(IsMultipleSelectAvailableProperty); }
            set { SetValue(IsMultipleSelectAvailableProperty, value); }
        }

        /// <summary>
        /// Built on first access and kept in the field, so every binding shares one command
        /// instance.
        /// </summary>
        public ICommand CategorySelectedCommand =>
            _categorySelectedCommand ?? (_categorySelectedCommand = new Command<SelectableItemViewModel>((model) =>
            {
                OnCategorySelectedCommand(model);

            }));

        public StackLayout ItemsContainer => this.ItemsContainerLayout;
        #endregion

        public CategoriesControl()
        {
            InitializeComponent();
        }

        void OnCategorySelectedCommand(SelectableItemViewModel model)
        {
            SelectCategory(model);

            // The command gets a null parameter, so its handler must read the selection from the
            // items themselves.
            SelectCommand?.Execute(null);

            // The sender is the first selected item in source order, or null if none; with several
            // selected, only the first is passed.
            CategoryTapped?.Invoke(CategoriesItemsSource.FirstOrDefault(c => c.IsSelected), new EventArgs());
        }
        public void SelectCategory(SelectableItemViewModel model)
        {
            if (model == null)
                return;

            if (IsMultipleSelectAvailable)
            {
                // If default category should be selected, unselect all other categories
                if (model.IsDefault && !model.IsSelected)
                {
                    foreach (var category in CategoriesItemsSource.Where(c => !c.IsDefault))
                    {
                        category.IsSelected = false;
                    }
                    // Only reached when the default was unselected, so this toggle always selects
                    // it. Tapping an already selected default matches neither branch and leaves
                    // every item unchanged.
                    model.IsSelected = !model.IsSelected;
                }
                // If any of non-default category were pressed
                else if (!model.IsDefault)
                {
                    // Counts the non-default items that will be selected once the tapped item is
                    // toggled below.
                    int selectedCount = 0;
                    SelectableItemViewModel defaultCategory = null;

                    foreach (var category in CategoriesItemsSource)
                    {
                        // If category is default, just set unselected
                        if (category.IsDefault)
                        {
                            defaultCategory = category;
                            category.IsSelected = false;

                        }
                        // If category was pressed and has been selected
                        // or category has not been pressed but is selected
                        else if ((model == category && !category.IsSelected)
                            || (model != category && category.IsSelected))
                        {
                            selectedCount += 1;
                        }
                    }
                    model.IsSelected = !model.IsSelected;
                    // If there are no selected non-default categories
                    // then select default categort
                    if (selectedCount == 0 && defaultCategory != null)
                    {
                        defaultCategory.IsSelected = true;
                    }
                }
            }
            else
            {
                // The tapped item is also cleared here if it is in the source, so the toggle below
                // always selects it, and tapping a selected item keeps it selected.
                foreach (var category in CategoriesItemsSource)
                {
                    category.IsSelected = false;
                }
                model.IsSelected = !model.IsSelected;
            }
        }

    }
}
