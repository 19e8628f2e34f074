/*
 * Wraps a removed item together with its group and item indexes and the id and name of its group.
 * The parameterless constructor leaves Item at its default.
 */
namespace Dralevik.Mobile.Models
{
    public class RemovedItem<T>
    {
        public int GroupIndex { get; set; }
        public int ItemIndex { get; set; }

        public int GroupId { get; set; }
        public string GroupName { get; set; }

        public T Item { get; set; }

        public RemovedItem(T item)
        {
            Item = item;
        }

        public RemovedItem()
        {
        }

    }
}
