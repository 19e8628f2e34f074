/*
 * Contract for splitting a full text string into an array of string items.
 */
namespace Dralevik.Mobile.Controls.Highlight
{
    public interface IHighlightProcessor
    {
        string[] GetFulltextItems(string fulltext);
    }
}
