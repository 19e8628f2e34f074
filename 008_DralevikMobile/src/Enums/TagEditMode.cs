/*
 * Flags enum where Create is 0, so HasFlag(Create) is true for every value.
 */
using System;

namespace Dralevik.Mobile.Enums
{
    [Flags]
    public enum TagEditMode
    {
        Create = 0,
        Edit = 1 << 0,
        Delete = 1 << 1,
    }
}
