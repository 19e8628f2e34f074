/*
 * Implements the Android side of a Xamarin.Forms press effect. On attach, it sets the native
 * view's clickable and long-clickable flags from the shared-code PressEffect on the same element,
 * and installs listeners for whichever flags are on. The click listener runs a Button's own
 * command and otherwise raises the effect's tap command. The long-click listener raises the
 * effect's long-press command. Detaching removes both listeners and restores the flags saved at
 * attach.
 */
using System.Linq;
using Android.Content;
using Android.Views;
using Dralevik.Mobile.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PlatformEffectAlias = Xamarin.Forms.Platform.Android.PlatformEffect;
using View = Android.Views.View;

[assembly: ExportEffect(typeof(PressEffect), nameof(PressEffect))]
namespace Dralevik.Mobile.Droid.Effects
{
    public class PressEffect: PlatformEffectAlias
    {
        private bool _clickableSavedState;
        private bool _longClickableSavedState;

        protected override void OnAttached()
        {
            // Uses Container when present, else Control; with neither, nothing is changed.
            View nativeView = Container ?? Control;
            if (nativeView != null)
            {
                var linkedEffect = (Dralevik.Mobile.Effects.PressEffect)Element.Effects.FirstOrDefault(e => e is Dralevik.Mobile.Effects.PressEffect);
                _clickableSavedState = nativeView.Clickable;
                _longClickableSavedState = nativeView.LongClickable;

                // If the element carries no shared PressEffect, linkedEffect is null and both
                // flags become false, so no listener is installed and the listeners never receive
                // a null effect.
                nativeView.Clickable = linkedEffect?.IsCanBeTapped ?? false;
                nativeView.LongClickable = linkedEffect?.IsCanBeLongPressed ?? false;

                if(nativeView.Clickable)
                    nativeView.SetOnClickListener(new OnItemClickListener(linkedEffect, Element));

                if(nativeView.LongClickable)
                    nativeView.SetOnLongClickListener(new OnItemLongClickListener(linkedEffect));
            }
        }

        protected override void OnDetached()
        {
            View nativeView = Container ?? Control;
            if (nativeView != null)
            {
                // Listeners are cleared before the flags are restored, because Android's
                // SetOnClickListener and SetOnLongClickListener make the view clickable or
                // long-clickable. In the other order they would overwrite the saved values.
                nativeView.SetOnClickListener(null);
                nativeView.SetOnLongClickListener(null);

                nativeView.Clickable = _clickableSavedState;
                nativeView.LongClickable = _longClickableSavedState;
            }
        }
    }

    public class OnItemClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private readonly Dralevik.Mobile.Effects.PressEffect _formsLongPressEffect;
        private readonly Element _element;

        public OnItemClickListener(Dralevik.Mobile.Effects.PressEffect formsLongPressEffect, Element element)
        {
            _formsLongPressEffect = formsLongPressEffect;
            _element = element;
        }

        public void OnClick(View v)
        {
            if (_element != null)
            {
                switch (_element)
                {
                    // A Button runs its own Command with its CommandParameter, and the effect's
                    // tap command is not raised for it.
                    case Button button:
                        button.Command?.Execute(button.CommandParameter);
                        break;
                    default:
                        _formsLongPressEffect.RaiseTapCommand();
                        break;
                }
            }
        }
    }

    public class OnItemLongClickListener : Java.Lang.Object, View.IOnLongClickListener
    {
        private readonly Dralevik.Mobile.Effects.PressEffect _formsLongPressEffect;

        public OnItemLongClickListener(Dralevik.Mobile.Effects.PressEffect formsLongPressEffect)
        {
            _formsLongPressEffect = formsLongPressEffect;
        }

        public bool OnLongClick(View v)
        {
            _formsLongPressEffect.RaiseLongPressCommand();
            // Returning true marks the long press as consumed, so Android does not also deliver a
            // click for it.
            return true;
        }
    }
}
