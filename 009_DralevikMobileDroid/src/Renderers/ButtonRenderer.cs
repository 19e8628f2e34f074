/*
 * Replaces the Forms Button renderer. It draws its own rounded, bordered background from
 * BackgroundColor, BorderColor, BorderWidth and CornerRadius. The file name of a FileImageSource
 * is loaded as an Android drawable resource. A button without text shows that image on top,
 * shifted toward the vertical centre in OnLayout. A button with text shows it on the right. Text
 * and ImageSource changes are handled here without the base renderer. Every other change goes to
 * the base first and may then rebuild the background.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Dralevik.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using GradientDrawable = Android.Graphics.Drawables.GradientDrawable;
using ShapeDrawable = Android.Graphics.Drawables.ShapeDrawable;
using Button = Xamarin.Forms.Button;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.Button), typeof(global::Dralevik.Mobile.Droid.Renderers.ButtonRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class ButtonRenderer : Xamarin.Forms.Platform.Android.ButtonRenderer
    {
        /// <summary>
        /// Both drawables are built from the same values, so the pressed state looks the same as
        /// the normal one.
        /// </summary>
        protected GradientDrawable normalBackgroundDrawable;
        protected GradientDrawable pressedBackgroundDrawable;

        /// <summary>
        /// -1 means no drawable has been loaded, and OnLayout then leaves padding alone.
        /// </summary>
        int imageHeight = -1;

        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            normalBackgroundDrawable = null;
            pressedBackgroundDrawable = null;
            // Clears native padding so only the padding set in OnLayout applies.
            Control.SetPadding(0, 0, 0, 0);
            SetupBorderBackgroundDrawable();
            UpdateText();
            UpdateBitmap();
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            if (imageHeight > -1)
            {
                int buttonContentHeight = b - t;
                // Example: a 120 px button with a 48 px image gives 36. An image taller than the
                // button gives a negative value, which is clamped to 0.
                int verticalPadding = (buttonContentHeight - imageHeight) / 2;

                verticalPadding = Math.Max(verticalPadding, 0);
                if (String.IsNullOrEmpty(Element.Text))
                {
                    // Equal positive top and negative bottom padding shift the top-placed image
                    // down without changing the total padding.
                    Control.SetPadding(0, verticalPadding, 0, -verticalPadding);
                }
                else
                {
                    // Keeps the right-side icon 20 px from the button's edge.
                    Control.SetPadding(0, 0, 20, 0);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returns early, so the base renderer never processes Text or ImageSource changes.
            if (e.PropertyName == Button.TextProperty.PropertyName)
            {
                UpdateText();
                return;
            }
            if (e.PropertyName == Button.ImageSourceProperty.PropertyName)
            {
                UpdateBitmap();
                return;
            }

            base.OnElementPropertyChanged(sender, e);
            // With a border, every property change rebuilds the background. Without one, only a
            // background colour change does.
            if (Element.BorderWidth > 0 || e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
            {
                SetupBorderBackgroundDrawable();
            }
        }

        protected void SetupBorderBackgroundDrawable()
        {
            var button = Element;
            normalBackgroundDrawable = new GradientDrawable();
            normalBackgroundDrawable.SetColor(button.BackgroundColor.ToAndroid());
            // Border width and corner radius are in layout units and are scaled to pixels. The
            // stroke width is truncated to an integer.
            normalBackgroundDrawable.SetStroke((int)(button.BorderWidth * Context.Resources.DisplayMetrics.Density), button.BorderColor.ToAndroid());
            normalBackgroundDrawable.SetCornerRadius(button.CornerRadius * Context.Resources.DisplayMetrics.Density);

            pressedBackgroundDrawable = new GradientDrawable();
            pressedBackgroundDrawable.SetColor(button.BackgroundColor.ToAndroid());
            pressedBackgroundDrawable.SetStroke((int)(button.BorderWidth * Context.Resources.DisplayMetrics.Density), button.BorderColor.ToAndroid());
            pressedBackgroundDrawable.SetCornerRadius(button.CornerRadius * Context.Resources.DisplayMetrics.Density);

            var stateListOfDrawables = new StateListDrawable();
            stateListOfDrawables.AddState(new int[] { Android.Resource.Attribute.StatePressed }, pressedBackgroundDrawable);
            // An empty state set matches any state. It must come after the pressed entry because
            // StateListDrawable uses the first match.
            stateListOfDrawables.AddState(new int[] { }, normalBackgroundDrawable);
            Control.SetBackground(stateListOfDrawables);
        }

        Android.Widget.Button NativeButton => Control;

        private void UpdateText()
        {
            var oldText = NativeButton.Text;
            NativeButton.Text = Element.Text;
            // Reloads the image only when text changes between empty and non-empty, since that
            // moves the icon between top and right.
            if (String.IsNullOrEmpty(oldText) != String.IsNullOrEmpty(NativeButton.Text))
            {
                UpdateBitmap();
            }
        }

        private void UpdateBitmap()
        {
            ImageSource imageSource = Element.ImageSource;

            if (imageSource is FileImageSource)
            {
                var fileImageSource = (FileImageSource)imageSource;
                if (fileImageSource != null && fileImageSource.File != null)
                {
                    var iconName = fileImageSource.File;

                    // GetIdentifier returns 0 for an unknown name. No image is then set, and
                    // imageHeight keeps its previous value.
                    var imageId = Context.Resources.GetIdentifier(iconName, "drawable", Context.PackageName);
                    var image = imageId != 0 ? Context.Resources.GetDrawable(imageId) : null;
                    if (image != null)
                    {
                        imageHeight = image.IntrinsicHeight;
                        if (String.IsNullOrEmpty(Element.Text))
                        {
                            Control.SetCompoundDrawablesWithIntrinsicBounds(null, image, null, null);
                        }
                        else
                        {
                            Control.SetCompoundDrawablesWithIntrinsicBounds(null, null, image, null);
                        }
                        // Releases only the managed wrapper. The control keeps its own reference
                        // to the Java drawable.
                        image.Dispose();
                    }
                }
            }
        }
    }
}
