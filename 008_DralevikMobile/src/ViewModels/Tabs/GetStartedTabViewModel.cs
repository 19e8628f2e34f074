/*
 * Builds the how-to video entries for a get-started tab and opens the chosen video through the
 * platform launcher. The constructor fills Items once from GetVideos. Each entry's command
 * captures a file name and passes it to OnOpenVideoAsync. When the tab reappears silently, it pops
 * the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Essentials;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class GetStartedTabViewModel : BaseTabViewModel
    {
        public IList<GetStartedVideoModel> Items { get; set; }
        /// <summary>
        /// Expression-bodied, so the container resolves the launcher on every access rather than
        /// caching it.
        /// </summary>
        private static IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();

        public GetStartedTabViewModel() : base(TabType.MyItems)
        {
            Title = AppResources.GetStarted;
            CanGoBack = true;
            Items = GetVideos();
        }

        public static IList<GetStartedVideoModel> GetVideos()
        {
            var videos = new List<GetStartedVideoModel>();

            // OnPlatform runs one of the two actions. The first adds two entries and the second
            // adds one. Both save entries point at the same how_to_save.mp4 file name.
            DeviceExtensions.OnPlatform(() =>
            {
                videos.Add(
                    new GetStartedVideoModel
                    {
                        Name = "How to enable the button",
                        PreviewImage = "how_to_placeholder",
                        OpenVideoCommand = new AsyncCommand(async () => await OnOpenVideoAsync("how_to_enable_button.mp4"))
                    });

                videos.Add(new GetStartedVideoModel
                {
                    Name = "How to save on iOS",
                    PreviewImage = "how_to_placeholder",
                    OpenVideoCommand = new AsyncCommand(async () => await OnOpenVideoAsync("how_to_save.mp4"))
                });
            },
                () =>
                {
                    videos.Add(new GetStartedVideoModel
                    {
                        Name = "How to save on Android",
                        PreviewImage = "how_to_placeholder",
                        OpenVideoCommand = new AsyncCommand(async () => await OnOpenVideoAsync("how_to_save.mp4"))
                    });
                });

            // Built fresh on each call, so every caller gets its own list and command instances.
            return videos;
        }

        public override void OnSilentAppearing()
        {
            base.OnSilentAppearing();

            // Runs after the base handling.
            NavigationTabViewModel.Pop();
        }

        private static async Task OnOpenVideoAsync(string fileName)
        {
            await ApplicationLauncher.OpenVideoFileAsync(fileName);
        }
    }
}
