/*
 * Presents an in-memory stream as an IStorageFile, so code that expects a file can write into
 * memory. Each OpenAsync call creates a new NoDisposeNeedCloseInMemoryRandomAccessStream that
 * replaces any earlier one and returns it as an already completed operation. Stream exposes the
 * latest of these so it can be read once the writer is done. That stream ignores Dispose, so its
 * data stays until Close or DeleteAsync on this file releases it. The copy, move,
 * transacted-write, read and basic-property members throw NotImplementedException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace dalnefen.Toolkit.Uwp
{
    public class NeedCloseMemoryStorageFile : IStorageFile
    {
        private NoDisposeNeedCloseInMemoryRandomAccessStream _stream;
        private string _name;
        private DateTimeOffset _dateCreated;

        /// <summary>
        /// Stream is null until OpenAsync is first called, and null again after DeleteAsync.
        /// </summary>
        public NoDisposeNeedCloseInMemoryRandomAccessStream Stream { get => _stream; }

        public NeedCloseMemoryStorageFile(string name)
        {
            _name = name;
            _dateCreated = System.DateTimeOffset.Now;
        }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            // Any previous stream is dropped here without being closed, so its inner memory is not
            // released by this call.
            _stream = new NoDisposeNeedCloseInMemoryRandomAccessStream();
            return new CompletedAsyncOperation<IRandomAccessStream>(_stream);
        }

        public IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync()
        {
            throw new NotImplementedException();
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder)
        {
            throw new NotImplementedException();
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName)
        {
            throw new NotImplementedException();
        }

        public IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option)
        {
            throw new NotImplementedException();
        }

        public IAsyncAction CopyAndReplaceAsync(IStorageFile fileToReplace)
        {
            throw new NotImplementedException();
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder)
        {
            throw new NotImplementedException();
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName)
        {
            throw new NotImplementedException();
        }

        public IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option)
        {
            throw new NotImplementedException();
        }

        public IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The content type is reported as video/mp4 whatever the name is.
        /// </summary>
        public string ContentType => "video/mp4";

        /// <summary>
        /// The extension comes from the name; for example "clip.mp4" gives ".mp4".
        /// </summary>
        public string FileType => new FileInfo(_name).Extension;

        /// <summary>
        /// Renaming changes only the name and leaves the stream untouched; the overload that takes
        /// a collision option ignores that option.
        /// </summary>
        public IAsyncAction RenameAsync(string desiredName)
        {
            _name = desiredName;
            return Task.CompletedTask.AsAsyncAction();
        }

        public IAsyncAction RenameAsync(string desiredName, NameCollisionOption option)
        {
            _name = desiredName;
            return Task.CompletedTask.AsAsyncAction();
        }

        public IAsyncAction DeleteAsync()
        {
            // Dispose on this stream type does nothing, so deleting only drops the reference; call
            // Close first to release the inner memory.
            _stream?.Dispose();
            _stream = null;
            return Task.CompletedTask.AsAsyncAction();
        }

        public IAsyncAction DeleteAsync(StorageDeleteOption option)
        {
            _stream?.Dispose();
            _stream = null;
            return Task.CompletedTask.AsAsyncAction();
        }

        public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
        {
            throw new NotImplementedException();
        }

        public bool IsOfType(StorageItemTypes type)
        {
            switch (type)
            {
                case StorageItemTypes.Folder:
                    return false;
                case StorageItemTypes.File:
                    return true;
                default:
                    return false;
            }
        }

        public Windows.Storage.FileAttributes Attributes => Windows.Storage.FileAttributes.Normal;

        public DateTimeOffset DateCreated => _dateCreated;

        public string Name => _name;

        /// <summary>
        /// The path is empty because the file exists only in memory.
        /// </summary>
        public string Path { get => string.Empty; }

        public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync()
        {
            throw new NotImplementedException();
        }

        public IAsyncOperation<IInputStream> OpenSequentialReadAsync()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Releases the current stream's inner memory, so do this only after the data has been
        /// consumed.
        /// </summary>
        public void Close() => _stream?.Close();
    }
}
