/*
 * Declares the integer Id property that IRepositoryAsync requires of its entity type.
 */
namespace Dralevik.Mobile.Storage.Models
{
    public interface IBaseEntity
    {
        int Id { get; set; }
    }
}
