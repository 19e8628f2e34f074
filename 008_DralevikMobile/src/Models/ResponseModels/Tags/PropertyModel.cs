/*
 * A size and a color, both held as plain strings.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class PropertyModel
    {
        public string Size { get; set; }
        public string Color { get; set; }
    }
}
