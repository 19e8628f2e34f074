/*
 * Draws a rounded, stroked background for an element that carries the shared BorderEffect.
 * Attaching and border-color changes both rebuild a GradientDrawable from the element's background
 * color and its attached border values, converted from dp to pixels. Failures while attaching or
 * detaching are logged rather than thrown.
 */
using System.Linq;
using Android.Graphics.Drawables;
using Dralevik.Mobile.Droid.Effects;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Log;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Control = Android.Views.View;
using Color = Xamarin.Forms.Color;

namespace Dralevik.Mobile.Droid.Effects
{
    public class BorderEffect : PlatformEffect
    {
	    protected override void OnAttached()
	    {
		    try
		    {
			    // The drawable is built only if the element's Effects list holds the shared
			    // BorderEffect.
			    var effect =
				    Element.Effects.FirstOrDefault(e => e is Dralevik.Mobile.Effects.BorderEffect) as
					    Dralevik.Mobile.Effects.BorderEffect;
			    if (effect != null)
				    UpdateGradientBackground();
		    }
		    catch (System.Exception ex)
		    {
			    Logger.LogError(
				    $"{nameof(BorderEffect)}. Cannot set property on attached control. Error: {ex.Message}");
		    }
	    }

	    protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
	    {
		    base.OnElementPropertyChanged(args);

		    // Only a BorderColor change redraws, and other property changes leave the drawable as
		    // it is.
		    if (args.PropertyName == Dralevik.Mobile.Effects.BorderEffect.BorderColorProperty.PropertyName)
			    UpdateGradientBackground();
	    }

	    private void UpdateGradientBackground()
	    {
		    var scale = Android.App.Application.Context.Resources.DisplayMetrics.Density;
		    var backgroundColor = (Element as VisualElement).BackgroundColor;

		    var borderColor = Dralevik.Mobile.Effects.BorderEffect.GetBorderColor(Element);
		    // At density 3, a width of 1 and a radius of 8 become a 3 px stroke and 24 px corners.
		    // SetStroke truncates the width to an int.
		    var borderWidth = (float) Dralevik.Mobile.Effects.BorderEffect.GetBorderWidth(Element) * (float) scale;
		    var borderRadius = (float) Dralevik.Mobile.Effects.BorderEffect.GetCornerRadius(Element) * (float) scale;

		    var targetControl = Control ?? Container;
		    // Clipping to the outline keeps content inside the rounded background shape.
		    targetControl.ClipToOutline = true;

		    var gradient = new GradientDrawable();
		    gradient.SetColor(backgroundColor.ToAndroid());
		    gradient.SetCornerRadius(borderRadius);
		    gradient.SetStroke((int) borderWidth, borderColor.ToAndroid());

		    targetControl.SetBackground(gradient);
	    }

	    protected override void OnDetached()
	    {
		    try
		    {
			    Container.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
		    }
		    catch (System.Exception ex)
		    {
			    Logger.LogError($"{nameof(BorderEffect)}. Cannot set property on detached control. Error: {ex.Message}");
		    }
	    }
    }
}
