/*
 * Removes touch and scroll feedback from the native control: ListViews get a transparent selector,
 * and scroll views never over-scroll.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dralevik.Mobile.Droid;
using Dralevik.Mobile.Droid.Effects;
using Dralevik.Mobile.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;


namespace Dralevik.Mobile.Droid.Effects
{
	public class DisableRippleEffect : PlatformEffect
	{
		protected override void OnAttached()
		{
			// Cases are tried in order. Any other control type, or a null Control, is left
			// unchanged, and nothing is restored on detach.
			switch (Control)
			{
				case Android.Widget.ListView listView:
				{
					listView.Selector = (Android.Graphics.Drawables.Drawable)new Android.Graphics.Drawables.ColorDrawable()
					{
						Color = Color.Transparent,
					};
					break;
				}
				case Xamarin.Forms.Platform.Android.ScrollViewRenderer scrollViewRenderer:
				{
					scrollViewRenderer.OverScrollMode = OverScrollMode.Never;
					break;
				}
				case Android.Widget.ScrollView scrollView:
				{
					scrollView.OverScrollMode = OverScrollMode.Never;
					break;
				}
			}
		}

		protected override void OnDetached()
		{
		}
	}
}
