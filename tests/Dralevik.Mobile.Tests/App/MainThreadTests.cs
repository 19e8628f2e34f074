/*
 * Checks DeviceExtensions.InvokeOnMainThreadAsync in three forms: work returning a task with a
 * result, a plain action, and task-returning work that throws, whose exception must reach the
 * awaiting caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Dralevik.Mobile.Extensions;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class MainThreadTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public async Task WorkSentToTheMainThreadRunsThereAndHandsBackItsResultOrError()
        {
            // Comparing the current looper with the main looper gives true only when the work ran
            // on the Android main thread.
            var result = await DeviceExtensions.InvokeOnMainThreadAsync(() => Task.FromResult(Looper.MyLooper() == Looper.MainLooper))
                .WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(result);

            var ran = 0;
            await DeviceExtensions.InvokeOnMainThreadAsync(() => Interlocked.Increment(ref ran)).WaitAsync(TimeSpan.FromSeconds(30));
            // A count of 1 shows the action ran exactly once before the returned task completed.
            Assert.Equal(1, ran);

            var error = await Assert.ThrowsAsync<InvalidOperationException>(
                () => DeviceExtensions.InvokeOnMainThreadAsync(new Func<Task>(() => throw new InvalidOperationException("on main"))).WaitAsync(TimeSpan.FromSeconds(30)));
            Assert.Equal("on main", error.Message);
        }

        public void Dispose() => _environment.Dispose();
    }
}
