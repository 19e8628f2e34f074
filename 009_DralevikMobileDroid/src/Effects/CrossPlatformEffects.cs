using Android.Widget;
using AndroidX.Core.Content.Res;
using Dralevik.Mobile.Droid.Effects;
using Dralevik.Mobile.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ResolutionGroupName(CrossPlatformEffects.ResolutionGroupName)]
[assembly: ExportEffect(typeof(Dralevik.Mobile.Droid.Effects.DisableRippleEffect), nameof(Dralevik.Mobile.Droid.Effects.DisableRippleEffect))]
[assembly: ExportEffect(typeof(Dralevik.Mobile.Droid.Effects.ShadowViewEffect), nameof(Dralevik.Mobile.Droid.Effects.ShadowViewEffect))]
[assembly: ExportEffect(typeof(Dralevik.Mobile.Droid.Effects.BorderEffect), nameof(Dralevik.Mobile.Droid.Effects.BorderEffect))]
[assembly: ExportEffect(typeof(Dralevik.Mobile.Droid.Effects.StrikeThroughEffect), nameof(Dralevik.Mobile.Droid.Effects.StrikeThroughEffect))]
[assembly: ExportEffect(typeof(Dralevik.Mobile.Droid.Effects.BlurEffect), nameof(Dralevik.Mobile.Droid.Effects.BlurEffect))]
namespace Dralevik.Mobile.Droid.Effects
{
}
