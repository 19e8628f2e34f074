/*
 * A PancakeView-based control whose layout comes from its XAML markup.
 */
namespace Dralevik.Mobile.Controls
{
    public partial class CashbackClickItemView : PancakeView
    {
        public CashbackClickItemView()
        {
            // Builds the XAML-declared children; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
