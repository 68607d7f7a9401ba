// Stand-in for the Windows platform's storage item types (Windows.Storage), as far as an in-memory file needs them.
using System;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum FileAccessMode
    {
        Read,
        ReadWrite
    }

    public enum NameCollisionOption
    {
        GenerateUniqueName,
        ReplaceExisting,
        FailIfExists
    }

    public enum StorageDeleteOption
    {
        Default,
        PermanentDelete
    }

    public enum StorageItemTypes
    {
        None,
        File,
        Folder
    }

    [Flags]
    public enum FileAttributes
    {
        /// <summary>
        /// Normal is the only flag here; the platform's enum also has others, such as ReadOnly and
        /// Directory.
        /// </summary>
        Normal = 0
    }

    public interface IStorageFolder
    {
    }

    /// <summary>
    /// Empty here, while the platform's StorageFile implements IStorageFile and offers static ways
    /// to get files.
    /// </summary>
    public sealed class StorageFile
    {
    }

    public sealed class StorageStreamTransaction
    {
    }

    public interface IStorageItem
    {
        IAsyncAction RenameAsync(string desiredName);
        IAsyncAction RenameAsync(string desiredName, NameCollisionOption option);
        IAsyncAction DeleteAsync();
        IAsyncAction DeleteAsync(StorageDeleteOption option);
        IAsyncOperation<BasicProperties> GetBasicPropertiesAsync();
        bool IsOfType(StorageItemTypes type);
        FileAttributes Attributes { get; }
        DateTimeOffset DateCreated { get; }
        string Name { get; }
        string Path { get; }
    }

    public interface IStorageFile : IStorageItem
    {
        IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode);
        IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync();
        IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder);
        IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName);
        IAsyncOperation<StorageFile> CopyAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option);
        IAsyncAction CopyAndReplaceAsync(IStorageFile fileToReplace);
        IAsyncAction MoveAsync(IStorageFolder destinationFolder);
        IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName);
        IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option);
        IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace);
        string ContentType { get; }
        string FileType { get; }
        IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync();
        IAsyncOperation<IInputStream> OpenSequentialReadAsync();
    }
}

namespace Windows.Storage.FileProperties
{
    public sealed class BasicProperties
    {
    }
}
