using System;
using System.IO;
using DesignSkinEditor.Models;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DesignSkinEditor.Tests
{
    /// <summary>
    /// A temporary Scripts folder with its SKINS folder, set as ScriptsPath for one test.
    /// </summary>
    public class TestFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "skins" + Guid.NewGuid().ToString("N")) + "\\";

        public TestFolder()
        {
            Directory.CreateDirectory(Skins);
            Settings oSettings = Settings.GetInstance();
            oSettings[Settings.SCRIPTS_PATH] = Root;
            oSettings[Settings.SAME_CSS_CLASSES] = bool.FalseString;
            oSettings[Settings.BACKUP_SKIN_BEFORE_DELETION] = bool.TrueString;
        }

        public string Skins
        {
            get { return Root + "SKINS\\"; }
        }

        /// <summary>
        /// Writes a small file with a .png name, standing for a picked image.
        /// </summary>
        public string Image(string Name)
        {
            string FilePath = Root + Name;
            File.WriteAllBytes(FilePath, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            return FilePath;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
