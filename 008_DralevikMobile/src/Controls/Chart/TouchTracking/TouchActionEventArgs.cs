using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.Chart.TouchTracking
{
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);

    /// <summary>
    /// One touch reported by the touch effect: which finger (Id), what happened, where in the
    /// element's coordinates, and whether the finger is still on the screen.
    /// </summary>
    public class TouchActionEventArgs : EventArgs
    {
        public long Id { get; }

        public TouchActionType Type { get; }

        public Point Location { get; }

        public bool IsInContact { get; }

        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }
    }
}
