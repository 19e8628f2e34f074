/*
 * Three list edit modes numbered implicitly: Default 0, Edit 1, Delete 2.
 */
namespace Dralevik.Mobile.Enums
{
    public enum TagListEditMode
    {
        Default,
        Edit,
        Delete
    }
}
