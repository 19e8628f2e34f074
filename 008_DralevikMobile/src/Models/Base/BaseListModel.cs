/*
 * Plain data holder for a name and a description, with no behaviour.
 */
namespace Dralevik.Mobile.Models.Base
{
    public class BaseListModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
