using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    /// <summary>
    /// Tests that use process-wide state (environment variables, the app's container, Xamarin.Forms,
    /// sqlite-net's connection pool) run one at a time, apart from all other tests.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppStateCollection : ICollectionFixture<BackendServerFixture>
    {
        public const string Name = "App state";
    }
}
