/*
 * Wraps a retailer category id and name as a selectable list item, built either from raw values or
 * from a category response model.
 */
using Dralevik.Mobile.Models.ResponseModel.Retailers;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class CategoryItemViewModel : SelectableItemViewModel
    {
        public int Id { get; }
        public string Name { get; }

        public CategoryItemViewModel(int id, string name, bool isDefault = false)
        {
            Id = id;
            Name = name;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Built from a response model, the item never becomes the default, because IsDefault keeps
        /// its false initial value.
        /// </summary>
        public CategoryItemViewModel(RetailerCategoryResponseModel model)
        {
            Id = model.Id;
            Name = model.Name;
        }
    }
}
