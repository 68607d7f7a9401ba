/*
 * Wraps an InMemoryRandomAccessStream and passes every stream member through to it, except that
 * Dispose does nothing and Close disposes the inner stream. The stream therefore survives a
 * consumer's using block or Dispose call. The owner can still read it afterwards and must release
 * it explicitly with Close.
 */
using Windows.Foundation;
using Windows.Storage.Streams;

namespace dalnefen.Toolkit.Uwp
{
    public class NoDisposeNeedCloseInMemoryRandomAccessStream : IRandomAccessStream
    {
        InMemoryRandomAccessStream InMemoryRandomAccessStream = new InMemoryRandomAccessStream();
        public IInputStream GetInputStreamAt(ulong position) => InMemoryRandomAccessStream.GetInputStreamAt(position);

        public IOutputStream GetOutputStreamAt(ulong position) => InMemoryRandomAccessStream.GetOutputStreamAt(position);

        public void Seek(ulong position) => InMemoryRandomAccessStream.Seek(position);

        /// <summary>
        /// The clone is of the inner stream's own type, so disposing the clone is not suppressed.
        /// </summary>
        public IRandomAccessStream CloneStream() => InMemoryRandomAccessStream.CloneStream();

        /// <summary>
        /// CanRead and CanWrite report true without asking the inner stream.
        /// </summary>
        public bool CanRead => true;

        public bool CanWrite => true;

        public ulong Position => InMemoryRandomAccessStream.Position;

        public ulong Size { get => InMemoryRandomAccessStream.Size; set => InMemoryRandomAccessStream.Size = value; }

        public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options) => InMemoryRandomAccessStream.ReadAsync(buffer, count, options);
        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer) => InMemoryRandomAccessStream.WriteAsync(buffer);
        public IAsyncOperation<bool> FlushAsync() => InMemoryRandomAccessStream.FlushAsync();

        /// <summary>
        /// Dispose is left empty so that a consumer disposing the stream keeps its contents
        /// available; Close does the real release.
        /// </summary>
        public void Dispose() { }
        public void Close()
        {
            InMemoryRandomAccessStream?.Dispose();
        }
    }
}
