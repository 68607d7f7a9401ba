// Stand-in for the Windows platform's streams and buffers (Windows.Storage.Streams): bytes kept in memory.
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Capacity { get; }
        uint Length { get; set; }
    }

    public sealed class Buffer : IBuffer
    {
        internal readonly byte[] Bytes;

        public Buffer(uint capacity)
        {
            Bytes = new byte[capacity];
        }

        internal Buffer(byte[] bytes)
        {
            Bytes = bytes;
            Length = (uint)bytes.Length;
        }

        public uint Capacity => (uint)Bytes.Length;

        /// <summary>
        /// The setter accepts any value, unlike the platform, which rejects a Length above
        /// Capacity.
        /// </summary>
        public uint Length { get; set; }
    }

    public enum InputStreamOptions
    {
        None,
        Partial,
        ReadAhead
    }

    public interface IInputStream : global::System.IDisposable
    {
        IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options);
    }

    public interface IOutputStream : global::System.IDisposable
    {
        IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer);
        IAsyncOperation<bool> FlushAsync();
    }

    public interface IRandomAccessStream : IInputStream, IOutputStream
    {
        IInputStream GetInputStreamAt(ulong position);
        IOutputStream GetOutputStreamAt(ulong position);
        void Seek(ulong position);
        IRandomAccessStream CloneStream();
        bool CanRead { get; }
        bool CanWrite { get; }
        ulong Position { get; }
        ulong Size { get; set; }
    }

    public interface IRandomAccessStreamWithContentType : IRandomAccessStream
    {
    }

    /// <summary>
    /// Bytes in memory; clones and the streams at a position share them, each with its own position.
    /// </summary>
    public sealed class InMemoryRandomAccessStream : IRandomAccessStream
    {
        private readonly MemoryStream _bytes;
        private ulong _position;

        public InMemoryRandomAccessStream() : this(new MemoryStream(), 0)
        {
        }

        private InMemoryRandomAccessStream(MemoryStream bytes, ulong position)
        {
            _bytes = bytes;
            _position = position;
        }

        public IInputStream GetInputStreamAt(ulong position) => new InMemoryRandomAccessStream(_bytes, position);

        public IOutputStream GetOutputStreamAt(ulong position) => new InMemoryRandomAccessStream(_bytes, position);

        public void Seek(ulong position) => _position = position;

        public IRandomAccessStream CloneStream() => new InMemoryRandomAccessStream(_bytes, 0);

        public bool CanRead => true;

        public bool CanWrite => true;

        public ulong Position => _position;

        public ulong Size { get => (ulong)_bytes.Length; set => _bytes.SetLength((long)value); }

        public IAsyncOperationWithProgress<IBuffer, uint> ReadAsync(IBuffer buffer, uint count, InputStreamOptions options)
        {
            // Only this Buffer type is accepted, and any other IBuffer fails the cast. The read
            // runs synchronously and options are ignored, unlike the platform, which takes any
            // IBuffer.
            var target = (Buffer)buffer;
            _bytes.Position = (long)_position;
            target.Length = (uint)_bytes.Read(target.Bytes, 0, (int)global::System.Math.Min(count, target.Capacity));
            _position = (ulong)_bytes.Position;
            return new TaskAsyncInfo<IBuffer, uint>(Task.FromResult(buffer));
        }

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
        {
            _bytes.Position = (long)_position;
            _bytes.Write(((Buffer)buffer).Bytes, 0, (int)buffer.Length);
            _position = (ulong)_bytes.Position;
            return new TaskAsyncInfo<uint, uint>(Task.FromResult(buffer.Length));
        }

        public IAsyncOperation<bool> FlushAsync() => Task.FromResult(true).AsAsyncOperation();

        public void Dispose() => _bytes.Dispose();
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source) => new global::Windows.Storage.Streams.Buffer(source);

        public static byte[] ToArray(this IBuffer source) => ((global::Windows.Storage.Streams.Buffer)source).Bytes[..(int)source.Length];
    }
}
