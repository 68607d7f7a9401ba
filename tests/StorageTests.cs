/*
 * Tests for NeedCloseMemoryStorageFile, an in-memory storage file whose single stream survives
 * Dispose and is released only by Close. They check that written bytes read back through the
 * stream and a clone, that name, type and content type follow the file name, that rename and
 * delete update the file, and that the open operation is already complete when returned.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using dalnefen.Toolkit.Uwp;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;
using Xunit;
using Buffer = Windows.Storage.Streams.Buffer;

namespace Toolkit.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// Reads at most 16 bytes in one call; ToArray returns only the bytes actually read, so a
        /// three-byte stream yields a three-element array.
        /// </summary>
        private static async Task<byte[]> ReadAsync(IInputStream stream)
        {
            var buffer = new Buffer(16);
            await stream.ReadAsync(buffer, buffer.Capacity, InputStreamOptions.None);
            return buffer.ToArray();
        }

        [Fact]
        public async Task FileStreamKeepsWrittenBytes()
        {
            var file = new NeedCloseMemoryStorageFile("clip.mp4");
            var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
            await stream.WriteAsync(new byte[] { 1, 2, 3 }.AsBuffer());
            // Writing leaves the position at the end, so it is reset before reading back.
            stream.Seek(0);

            Assert.Equal(new byte[] { 1, 2, 3 }, await ReadAsync(stream));
            Assert.Equal(new byte[] { 1, 2, 3 }, await ReadAsync(stream.CloneStream()));
            Assert.Same(file.Stream, stream);
            Assert.Equal(3ul, stream.Size);
            Assert.Equal("clip.mp4", file.Name);
            Assert.Equal(".mp4", file.FileType);
            Assert.Equal("video/mp4", file.ContentType);
            Assert.True(file.IsOfType(StorageItemTypes.File));
            Assert.False(file.IsOfType(StorageItemTypes.Folder));
        }

        [Fact]
        public async Task DisposeIsIgnoredAndCloseFrees()
        {
            var file = new NeedCloseMemoryStorageFile("clip.mp4");
            var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
            await stream.WriteAsync(new byte[] { 7, 8 }.AsBuffer());

            // Dispose leaves the contents readable; only Close on the file releases them, after
            // which both reading and writing throw.
            stream.Dispose();
            stream.Seek(0);
            Assert.Equal(new byte[] { 7, 8 }, await ReadAsync(stream));

            file.Close();
            stream.Seek(0);
            await Assert.ThrowsAsync<ObjectDisposedException>(() => ReadAsync(stream));
            await Assert.ThrowsAsync<ObjectDisposedException>(async () => await stream.WriteAsync(new byte[] { 9 }.AsBuffer()));
        }

        [Fact]
        public async Task RenameAndDelete()
        {
            var file = new NeedCloseMemoryStorageFile("a.mp4");
            var stream = await file.OpenAsync(FileAccessMode.ReadWrite);
            await stream.WriteAsync(new byte[] { 1 }.AsBuffer());

            await file.RenameAsync("b.avi");
            Assert.Equal("b.avi", file.Name);
            Assert.Equal(".avi", file.FileType);

            await file.DeleteAsync();
            // Deleting drops the stream, so the next open creates a fresh, empty one instead of
            // reusing the old object.
            Assert.Null(file.Stream);

            var reopened = await file.OpenAsync(FileAccessMode.ReadWrite);
            Assert.NotSame(stream, reopened);
            Assert.Equal(0ul, reopened.Size);
        }

        [Fact]
        public async Task OpenedOperationCallsCompletedAtOnce()
        {
            var file = new NeedCloseMemoryStorageFile("clip.mp4");
            var operation = file.OpenAsync(FileAccessMode.Read);
            IAsyncOperation<IRandomAccessStream> calledWith = null;
            var status = AsyncStatus.Started;

            // The operation has already finished, so assigning the handler invokes it at once with
            // the operation itself and Completed status.
            operation.Completed = (info, s) => { calledWith = info; status = s; };

            Assert.Same(operation, calledWith);
            Assert.Equal(AsyncStatus.Completed, status);
            Assert.Same(file.Stream, operation.GetResults());
            Assert.Same(file.Stream, await operation);
        }
    }
}
