// Stand-in for Xamarin.GooglePlayServices.Tasks: a Play services task completes with a result or an
// exception; awaiting it gives the result or throws the exception.
using System;
using System.Runtime.CompilerServices;

namespace Android.Gms.Tasks
{
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsComplete { get; }

        public abstract Java.Lang.Object Result { get; }

        public abstract Java.Lang.Exception Exception { get; }

        internal abstract System.Threading.Tasks.Task<Java.Lang.Object> AsTask();
    }

    public class TaskCompletionSource : Java.Lang.Object
    {
        private readonly CompletedTask _task = new CompletedTask();

        public Task Task => _task;

        public void SetResult(Java.Lang.Object result) => _task.Source.SetResult(result);

        public void SetException(Java.Lang.Exception exception) => _task.Source.SetException(exception);

        private sealed class CompletedTask : Task
        {
            public readonly System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object> Source = new System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object>(System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously);

            public override bool IsComplete => Source.Task.IsCompleted;

            /// <summary>
            /// Null while pending or failed in this stub, where the Play services task throws
            /// instead.
            /// </summary>
            public override Java.Lang.Object Result => Source.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? Source.Task.Result : null;

            public override Java.Lang.Exception Exception => Source.Task.Exception?.InnerException as Java.Lang.Exception;

            internal override System.Threading.Tasks.Task<Java.Lang.Object> AsTask() => Source.Task;
        }
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task) => task.AsTask().GetAwaiter();
    }
}
