using System;

namespace DesignSkinEditor.Models
{
    /// <summary>
    /// Compresses into an archive and extracts from it.
    /// </summary>
    public interface ICompression
    {
        bool Compress();
        bool Extract();
        Exception LastException { get; }
    }

    /// <summary>
    /// Compression of files and folders into a zip file, and extraction of it into a root
    /// folder.
    /// </summary>
    public interface IFileCompression : ICompression
    {
        string CompressFilePath { get; set; }
        string RootDirectory { get; set; }
        void AddFile(string FilePath);
        bool CompressDirectory(string Path);
        bool Extract(string RootDirectory);
    }
}
