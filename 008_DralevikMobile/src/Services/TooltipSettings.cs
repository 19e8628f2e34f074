/*
 * Option bag for one tooltip, passed by TooltipService unchanged into each TooltipOverlayView it
 * builds.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    public class TooltipSettings
    {
        public Thickness Padding { get; set; }
        
        /// <summary>
        /// Unset properties default to End placement, Start alignment for both tooltip and arrow,
        /// and a Y delta of 4. All others default to zero, null or false.
        /// </summary>
        public TooltipLocation TooltipLocation { get; set; } = TooltipLocation.End;
        
        public Xamarin.Forms.LayoutOptions TooltipHorizontalOptions { get; set; } = Xamarin.Forms.LayoutOptions.Start;
        
        public Xamarin.Forms.LayoutOptions ArrowHorizontalOptions { get; set; } = Xamarin.Forms.LayoutOptions.Start;
        
        public double CornerRadius { get; set; }
        
        public double ArrowTranslationX { get; set; }
        
        public double TooltipDeltaTranslationY { get; set; } = 4;
        
        public string IconImageSource { get; set; }
        
        public string Title { get; set; }
        
        public string Description { get; set; }
        
        public bool RecognizeClickOnHighlightedArea { get; set; } 
        public bool RecognizeLongClickOnHighlightedArea { get; set; } 
    }
}
