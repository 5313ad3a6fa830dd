/*
 * Round-trips files through the object that CompressionFactory returns. A folder tree is zipped
 * and extracted, single files are stored by name alone, and an archive whose entry leaves the
 * target folder is refused. Each test works inside a TestFolder scratch root that its using block
 * disposes.
 */
using System.IO;
using DesignSkinEditor.Models;
using ICSharpCode.SharpZipLib.Zip;
using Tests;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class CompressionTests
    {
        [Fact]
        public void FolderComesBackFromItsZip()
        {
            using (TestFolder Folder = new TestFolder())
            {
                // The nested sub folder checks that extraction rebuilds subdirectories, not only
                // top-level files.
                Directory.CreateDirectory(Folder.Root + "Green\\sub");
                File.WriteAllText(Folder.Root + "Green\\a.css", "color:green;");
                File.WriteAllText(Folder.Root + "Green\\sub\\b.js", "var b;");

                IFileCompression Compression = CompressionFactory.GetFileCompression();
                Compression.CompressFilePath = Folder.Root + "green.zip";
                Assert.True(Compression.CompressDirectory(Folder.Root + "Green"));

                IFileCompression Extraction = CompressionFactory.GetFileCompression();
                Extraction.CompressFilePath = Folder.Root + "green.zip";
                Assert.True(Extraction.Extract(Folder.Root + "out\\"));
                // The archive holds the folder under its own name, so extracting into out\ yields
                // out\Green\a.css, not out\a.css.
                Assert.Equal("color:green;", File.ReadAllText(Folder.Root + "out\\Green\\a.css"));
                Assert.Equal("var b;", File.ReadAllText(Folder.Root + "out\\Green\\sub\\b.js"));

                // With no root, the archive is extracted into the current folder.
                Directory.CreateDirectory(Folder.Root + "here");
                Directory.SetCurrentDirectory(Folder.Root + "here");
                Extraction = CompressionFactory.GetFileCompression();
                Extraction.CompressFilePath = Folder.Root + "green.zip";
                Assert.True(Extraction.Extract());
                // The current directory is process-wide. It is reset before the assertion so that
                // a failing check cannot leave the scratch folder current when it is disposed.
                Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);
                Assert.Equal("color:green;", File.ReadAllText(Folder.Root + "here\\Green\\a.css"));
            }
        }

        [Fact]
        public void FilesAreStoredUnderTheirNames()
        {
            using (TestFolder Folder = new TestFolder())
            {
                IFileCompression Compression = CompressionFactory.GetFileCompression();
                Compression.CompressFilePath = Folder.Root + "files.zip";
                Compression.AddFile(Folder.Image("one.png"));
                Compression.AddFile(Folder.Image("two.png"));
                // A read handle opened with FileShare.Read stays open during Compress, so Compress
                // passes only if it opens the file for reading and shares reads.
                using (FileStream Reader = new FileStream(Folder.Root + "two.png", FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.True(Compression.Compress());
                }
                using (ZipFile Zip = new ZipFile(Folder.Root + "files.zip"))
                {
                    // ZipEntry.Size is the uncompressed length, so it must match the bytes
                    // Folder.Image wrote. A count of 2 means one entry per added file and no
                    // folder entries.
                    Assert.Equal(7, Zip.GetEntry("two.png").Size);
                    Assert.Equal(2, (int)Zip.Count);
                }
            }
        }

        [Fact]
        public void EntryOutsideTheRootIsRefused()
        {
            using (TestFolder Folder = new TestFolder())
            {
                // The archive is built by hand so that it can hold a ../ entry. Disposing the
                // stream finishes the archive and closes the file before Extract opens it.
                using (ZipOutputStream Zip = new ZipOutputStream(File.Create(Folder.Root + "evil.zip")))
                {
                    Zip.PutNextEntry(new ZipEntry("../evil.txt"));
                    Zip.Write(new byte[] { 1 }, 0, 1);
                }
                IFileCompression Extraction = CompressionFactory.GetFileCompression();
                Extraction.CompressFilePath = Folder.Root + "evil.zip";
                // Extract reports the refusal through a false result and LastException instead of
                // throwing. The entry must also not appear in Folder.Root, one level above out\.
                Assert.False(Extraction.Extract(Folder.Root + "out\\"));
                Assert.Contains("outside", Extraction.LastException.Message);
                Assert.False(File.Exists(Folder.Root + "evil.txt"));
            }
        }
    }
}
