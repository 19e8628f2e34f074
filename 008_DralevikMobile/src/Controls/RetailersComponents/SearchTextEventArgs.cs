/*
 * Carries the text of a retailer or letter selection to event subscribers.
 */
using System;

namespace Dralevik.Mobile.Controls.RetailersComponents
{
    public class SearchTextEventArgs : EventArgs
    {
        public string Text { get; }

        public SearchTextEventArgs(string text)
        {
            Text = text;
        }
    }
}
