/*
 * Plain holder for a video's name, preview image and open command.
 */
using System.Windows.Input;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class GetStartedVideoModel
    {
        public string Name { get; set; }
        public string PreviewImage { get; set; }
        public ICommand OpenVideoCommand { get; set; }
    }
}
