/*
 * Text casing options; IDE1006 naming warnings are suppressed around the declaration.
 */
#pragma warning disable IDE1006 // Naming Styles
namespace Dralevik.Mobile.Extensions
{
    public enum TextCase
    {
        Default,
        
        Upper,
        
        Lower
    }
}
#pragma warning restore IDE1006 // Naming Styles
