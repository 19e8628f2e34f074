/*
 * Popup behavior contract: attach to a host Grid, supply content views, resize on new dimensions,
 * run appearing and disappearing steps, and raise Closed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces
{
    public interface IPopupStrategy
    {
        IList<View> Content { get; }
        
        event EventHandler Closed;
        
        void Initialize(Grid view);
        
        void RecalculateSize(double width, double height);
        
        Task StartAppearingAsync();
        
        Task StartDisappearingAsync();
    }
}
