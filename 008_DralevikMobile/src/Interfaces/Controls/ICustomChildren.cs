/*
 * Lets a control expose its own read-only set of child elements.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Controls
{
    public interface ICustomChildren
    {
        IReadOnlyCollection<Element> GetCustomChildren();
    }
}
