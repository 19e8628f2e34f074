/*
 * Base for tab view models with a search header and category strip. It exposes bindable search,
 * clear, autocomplete, category and retailer-selection commands, and header state such as search
 * text, category visibility, the empty-search animation and an item count. It also turns the
 * scrolling load-more and refresh hooks into no-ops. Each command is created on first read and
 * cached in its field, then routed to a virtual handler. The base handlers only record an
 * analytics click event, so an override that does not call base drops that tracking.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Items.Retailers;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class BaseHeaderedTabViewModel : ScrollableTabViewModel
    {
        #region Fields

        /// <summary>
        /// Backing store for SearchText. Writing it directly skips the change notification that the
        /// SearchText setter raises through SetField.
        /// </summary>
        public string SearchTextField = string.Empty;

        private ObservableCollection<CategoryItemViewModel> _categories;

        private ICommand _searchCommand;
        private ICommand _clearAllSearchCommand;
        private ICommand _autoCompleteCommand;
        private ICommand _selectCategoryCommand;
        private ICommand _multiselectCloseCommand;
        private ICommand _multiselectSelectAllCommand;

        private ICommand _selectRetailerCommand;
        
        private bool _isCategoryVisible;
        private bool _isEmptySearchAnimationVisible;
        private int _itemsCount;

        public string _searchResultAnimation;

        #endregion

        #region ICommands

        /// <summary>
        /// The command is built once on first access and reused, so repeated bindings get the same
        /// instance.
        /// </summary>
        public ICommand SearchCommand =>
            _searchCommand ?? (_searchCommand = new Command<string>(OnSearchCommand));

        public ICommand ClearAllSearchCommand =>
            _clearAllSearchCommand ?? (_clearAllSearchCommand = new Command(OnClearAllSearchCommand));

        public ICommand AutocompleteCommand =>
            _autoCompleteCommand ?? (_autoCompleteCommand = new Command<string>(OnAutocompleteCommand));

        public ICommand SelectCategoryCommand =>
            _selectCategoryCommand ?? (_selectCategoryCommand = new Command(OnSelectCategoryCommand));

        /// <summary>
        /// The only asynchronous command here. Its parameter is the tapped SimpleRetailerViewModel.
        /// </summary>
        public ICommand SelectRetailerCommand =>
            _selectRetailerCommand ?? (_selectRetailerCommand = new AsyncCommand<SimpleRetailerViewModel>(OnSelectRetailerCommand));

        #endregion

        #region Virtual Methods

        protected virtual void OnSearchCommand(string searchText)
        {
            TrackClickEvent("input");
        }

        protected virtual void OnClearAllSearchCommand()
        {
            TrackClickEvent("clear");
        }

        /// <summary>
        /// Null or empty text is not tracked, so clearing the field does not count as an
        /// autocomplete input.
        /// </summary>
        protected virtual void OnAutocompleteCommand(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                TrackClickEvent("input_autocomplete");
            }
        }

        protected virtual void OnSelectCategoryCommand() { }

        /// <summary>
        /// Empty hook for returning the tab to its default state. It is protected internal, so
        /// other types in the assembly can call it.
        /// </summary>
        protected internal virtual void GoToDefaultState() { }

        protected virtual Task OnSelectRetailerCommand(SimpleRetailerViewModel retailerEntity)
        {
            // retailerEntity must not be null, because its Id is read to build the single
            // retailer_id event parameter.
            var parameters = new Dictionary<string, string>
            {
                {"retailer_id", retailerEntity.Id.ToString()}
            };
            TrackClickEvent("retailer_id", parameters);
            // Returns a completed task because the base work is synchronous. Overrides can return
            // real asynchronous work instead.
            return Task.CompletedTask;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Plain auto-property, so changes raise no property-changed notification, unlike the
        /// SetField-backed properties below.
        /// </summary>
        public bool IsAutoCompleteShowing { get; set; }

        public bool IsCategoryVisible
        {
            get => _isCategoryVisible;
            set => SetField(ref _isCategoryVisible, value);
        }

        public virtual bool IsEmptySearchAnimationVisible
        {
            get => _isEmptySearchAnimationVisible;
            set => SetField(ref _isEmptySearchAnimationVisible, value);
        }

        public virtual string EmptySearchText { get; set; }

        public int ItemsCount
        {
            get => _itemsCount;
            set => SetField(ref _itemsCount, value);
        }

        public string SearchText
        {
            get => SearchTextField;
            set => SetField(ref SearchTextField, value);
        }

        public string SearchResultAnimation
        {
            get => _searchResultAnimation;
            // Only this class and its subclasses can change the animation, while views can read
            // it.
            protected set => SetField(ref _searchResultAnimation, value);
        }

        public ObservableCollection<CategoryItemViewModel> Categories
        {
            get => _categories;
            set => SetField(ref _categories, value);
        }
        
        #endregion
        
        #region Constructors

        public BaseHeaderedTabViewModel(TabType type) : base(type) { }
        
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Load-more and refresh do nothing for headered tabs; both return an already completed
        /// task.
        /// </summary>
        protected override Task OnLoadMoreItemsCommand() => Task.CompletedTask;

        protected override Task OnRefreshItemsCommand() => Task.CompletedTask;
        
        #endregion
    }
}
