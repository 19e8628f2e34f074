/*
 * Extends ScrollView with a scrolling flag whose every assignment raises an event carrying the new
 * value.
 */
using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
	public class CustomScrollView : ScrollView
	{
		bool _isEnabledScrolling;
		public bool IsEnabledScrolling {
			get {
				return _isEnabledScrolling;
			} 
			set {
				_isEnabledScrolling = value;
				// Raised on each assignment, even when the value is unchanged.
				IsScrollingStateChanged?.Invoke (this, value);
			}
		}

		public event EventHandler<bool> IsScrollingStateChanged;
		public CustomScrollView ()
		{

		}
	}
}
