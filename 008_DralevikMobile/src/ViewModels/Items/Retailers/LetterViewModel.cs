/*
 * Selectable item carrying a single text value, which is assigned after construction because the
 * constructor takes none.
 */
namespace Dralevik.Mobile.ViewModels.Items.Retailers
{
    public class LetterViewModel : SelectableItemViewModel
    {
        #region Public Properties

        public string Text { get; set; }

        #endregion

        #region Constructors

        public LetterViewModel() { }

        #endregion
    }
}
