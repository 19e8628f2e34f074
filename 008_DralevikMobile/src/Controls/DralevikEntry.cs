/*
 * Entry that applies the "SearchEntryStyleClass" style class and a font size of 16.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    public class DralevikEntry : Entry
    {
        public DralevikEntry()
        {
            StyleClass = new[] { "SearchEntryStyleClass" };
            FontSize = 16;
        }
    }
}
