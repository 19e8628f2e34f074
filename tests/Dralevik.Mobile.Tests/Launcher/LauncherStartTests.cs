/*
 * Starts the launcher as a child process with a new temporary data folder and the backend URL. It
 * expects the first printed page to be the get-started page, and the launcher to exit with 0 when
 * stopped. One backend server is shared by the class through the class fixture.
 */
using System;
using System.IO;
using Xunit;

namespace Dralevik.Mobile.Tests.Launcher
{
    public class LauncherStartTests : IClassFixture<BackendServerFixture>, IDisposable
    {
        private static readonly TimeSpan FirstPageTimeout = TimeSpan.FromMinutes(2);

        private readonly BackendServerFixture _server;
        private readonly string _dataFolder;

        public LauncherStartTests(BackendServerFixture server)
        {
            _server = server;
            // A GUID in the folder name makes each test instance start with no data, and Dispose
            // deletes the folder afterwards.
            _dataFolder = Path.Combine(Path.GetTempPath(), "dralevik-launcher-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void AFreshDataFolderStartsOnTheGetStartedPage()
        {
            using (var app = new LauncherProcess(_dataFolder, _server.Url))
            {
                // Waits up to two minutes for the first line starting with "page: "; the result is
                // null on timeout or when the launcher ended.
                var firstPage = app.WaitForLine(line => line.StartsWith("page: ", StringComparison.Ordinal), FirstPageTimeout);

                Assert.True(firstPage != null, "No page was shown. The launcher printed:\n" + app.Output);
                // The space after the type name keeps a longer class name with the same beginning
                // from matching.
                Assert.StartsWith("page: Dralevik.Mobile.Pages.GetStartedPage ", firstPage);
                // Stop closes the launcher's input and returns its exit code, which must be 0.
                Assert.Equal(0, app.Stop());
            }
        }

        public void Dispose()
        {
            // The folder may not exist when the launcher stopped before creating it.
            if (Directory.Exists(_dataFolder))
            {
                Directory.Delete(_dataFolder, recursive: true);
            }
        }
    }
}
