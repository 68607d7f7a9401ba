// Stand-in for the Windows platform's async model (Windows.Foundation) and its Task bridge, backed by Task.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Foundation
{
    public enum AsyncStatus
    {
        Started,
        Completed,
        Canceled,
        Error
    }

    public delegate void AsyncActionCompletedHandler(IAsyncAction asyncInfo, AsyncStatus asyncStatus);

    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);

    public delegate void AsyncOperationWithProgressCompletedHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, AsyncStatus asyncStatus);

    public interface IAsyncInfo
    {
        void Cancel();
        void Close();
        global::System.Exception ErrorCode { get; }
        uint Id { get; }
        AsyncStatus Status { get; }
    }

    public interface IAsyncAction : IAsyncInfo
    {
        AsyncActionCompletedHandler Completed { get; set; }
        void GetResults();
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
        TResult GetResults();
    }

    public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
    {
        AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed { get; set; }
        TResult GetResults();
    }

    internal class TaskAsyncInfo<TResult, TProgress> : IAsyncAction, IAsyncOperation<TResult>, IAsyncOperationWithProgress<TResult, TProgress>
    {
        private static int _lastId;
        private readonly Task _task;
        private readonly uint _id = (uint)Interlocked.Increment(ref _lastId);
        private bool _canceled;
        private AsyncActionCompletedHandler _actionCompleted;
        private AsyncOperationCompletedHandler<TResult> _operationCompleted;
        private AsyncOperationWithProgressCompletedHandler<TResult, TProgress> _progressCompleted;

        public TaskAsyncInfo(Task task)
        {
            _task = task;
        }

        /// <summary>
        /// Only marks the operation canceled, and the wrapped task keeps running, unlike the
        /// platform, where Cancel asks the operation itself to stop.
        /// </summary>
        public void Cancel() => _canceled |= !_task.IsCompleted;

        public void Close() { }

        public global::System.Exception ErrorCode => _task.Exception?.InnerException;

        public uint Id => _id;

        public AsyncStatus Status
        {
            get
            {
                if (_canceled || _task.IsCanceled)
                    return AsyncStatus.Canceled;
                if (_task.IsFaulted)
                    return AsyncStatus.Error;
                return _task.IsCompleted ? AsyncStatus.Completed : AsyncStatus.Started;
            }
        }

        AsyncActionCompletedHandler IAsyncAction.Completed
        {
            get => _actionCompleted;
            // Each assignment stores the handler and schedules it for when the task ends, or at
            // once if it already has, so assigning twice runs both handlers; the platform rejects
            // a second assignment of Completed.
            set { _actionCompleted = value; WhenDone(() => value?.Invoke(this, Status)); }
        }

        AsyncOperationCompletedHandler<TResult> IAsyncOperation<TResult>.Completed
        {
            get => _operationCompleted;
            set { _operationCompleted = value; WhenDone(() => value?.Invoke(this, Status)); }
        }

        AsyncOperationWithProgressCompletedHandler<TResult, TProgress> IAsyncOperationWithProgress<TResult, TProgress>.Completed
        {
            get => _progressCompleted;
            set { _progressCompleted = value; WhenDone(() => value?.Invoke(this, Status)); }
        }

        /// <summary>
        /// Blocks until the task ends, unlike the platform, which throws when results are asked for
        /// before completion.
        /// </summary>
        void IAsyncAction.GetResults() => _task.GetAwaiter().GetResult();

        public TResult GetResults() => ((Task<TResult>)_task).GetAwaiter().GetResult();

        private void WhenDone(global::System.Action call) => _task.ContinueWith(_ => call(), TaskContinuationOptions.ExecuteSynchronously);
    }
}

namespace Windows.Foundation.Metadata
{
    public static class ApiInformation
    {
        /// <summary>
        /// Contracts the OS offers, by name, with their major version.
        /// </summary>
        public static Dictionary<string, ushort> PresentContracts = new Dictionary<string, ushort>
        {
            ["Windows.Foundation.UniversalApiContract"] = 10
        };

        /// <summary>
        /// Presence comes from the PresentContracts table, which tests change, rather than from the
        /// running OS as on the platform.
        /// </summary>
        public static bool IsApiContractPresent(string contractName, ushort majorVersion) =>
            PresentContracts.TryGetValue(contractName, out var present) && present >= majorVersion;
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static IAsyncAction AsAsyncAction(this Task source) => new TaskAsyncInfo<object, object>(source);

        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source) => new TaskAsyncInfo<TResult, object>(source);

        public static Task AsTask(this IAsyncAction source)
        {
            var done = new TaskCompletionSource<object>();
            source.Completed = (info, status) => Finish(done, info, status, () => { info.GetResults(); return null; });
            return done.Task;
        }

        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            var done = new TaskCompletionSource<TResult>();
            source.Completed = (info, status) => Finish(done, info, status, info.GetResults);
            return done.Task;
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            var done = new TaskCompletionSource<TResult>();
            source.Completed = (info, status) => Finish(done, info, status, info.GetResults);
            return done.Task;
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction source) => source.AsTask().GetAwaiter();

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source) => source.AsTask().GetAwaiter();

        public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source) => source.AsTask().GetAwaiter();

        private static void Finish<TResult>(TaskCompletionSource<TResult> done, IAsyncInfo info, AsyncStatus status, Func<TResult> results)
        {
            if (status == AsyncStatus.Canceled)
            {
                done.TrySetCanceled();
                return;
            }
            if (status == AsyncStatus.Error)
            {
                done.TrySetException(info.ErrorCode ?? new InvalidOperationException("The operation failed."));
                return;
            }
            try
            {
                done.TrySetResult(results());
            }
            catch (Exception error)
            {
                done.TrySetException(error);
            }
        }
    }
}
