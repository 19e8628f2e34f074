/*
 * Declares one settable string property, GroupName.
 */
namespace Dralevik.Mobile.ViewModels.Base
{
    public interface IGroupedCategoryItem
    {
        string GroupName { get; set; }
    }
}
