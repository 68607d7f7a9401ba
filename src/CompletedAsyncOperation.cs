/*
 * Wraps an already known result as a WinRT async operation that is permanently in the Completed
 * state, so a caller awaiting it gets the value at once.
 */
using System;
using Windows.Foundation;

namespace dalnefen.Toolkit.Uwp
{
    public class CompletedAsyncOperation<T> : IAsyncOperation<T>
        where T : class
    { 
        private static Random random = new Random();
        private AsyncOperationCompletedHandler<T> _completed;
        private uint _id;
        private T _result;
        public CompletedAsyncOperation(T result)
        {
            // The Id is random, so two instances can end up with the same Id.
            _id = (uint)random.Next(100000, 10000000);
            _result = result;
        }

        public T GetResults() => _result;
        public AsyncOperationCompletedHandler<T> Completed 
        {  
            get => _completed; 
            set
            {
                _completed = value;
                // The handler runs as soon as it is assigned, because the operation is already
                // complete and would otherwise never raise it.
                _completed?.Invoke(this, Status);
            }
        }

        public void Cancel() { }
        
        public void Close()
        {
        }
        public Exception ErrorCode => null;
        public uint Id => _id;

        public AsyncStatus Status => AsyncStatus.Completed;
    }
}
