/*
 * Round-trips skins through SkinFactory inside a TestFolder: a new skin is edited, saved under a
 * name, read back with GetSkin and compared flag by flag. Other tests cover three more cases. An
 * unknown name gives a skin with LastException set. Delete archives the skin folder into a zip
 * before removing it and its temp directory. GeneratePreview builds a page from an unsaved skin's
 * temp directory.
 */
using System.IO;
using DesignSkinEditor.Models;
using ICSharpCode.SharpZipLib.Zip;
using Tests;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class SkinFactoryTests
    {
        [Fact]
        public void SavedSkinComesBackTheSame()
        {
            using (TestFolder Folder = new TestFolder())
            {
                ISkin Skin = SkinFactory.GetNewSkin();
                Skin.Single.Image.Enable = true;
                Skin.Single.Image.Over = true;
                Skin.Single.Image.DefinitionOn = Folder.Image("picked.png");
                Skin.Single.Class.Enable = true;
                Skin.Single.Class.Press = true;
                Skin.Single.Class.DefinitionOn = "color:red;";
                Skin.Single.Class.DefinitionOff = "font-family:\"Times New Roman\";";
                Skin.Single.Class.DefinitionPress = "font-weight:bold;";
                Skin.Multiple.Image.Press = true;
                Skin.Name = "Deep Blue";
                Assert.True(Skin.Save());
                // A second Save under the same name must also succeed.
                Assert.True(Skin.Save());

                ISkin Loaded = SkinFactory.GetSkin("Deep Blue");
                Assert.Null(Loaded.LastException);
                // After the save, the single on image sits in the skin folder as RadioOn.png.
                Assert.True(File.Exists(Folder.Skins + "Deep Blue\\RadioOn.png"));
                Assert.True(File.Exists(Loaded.Single.Image.DefinitionOn));
                // An image state that was never set loads back as string.Empty, not null.
                Assert.Equal(string.Empty, Loaded.Single.Image.DefinitionOff);
                Assert.True(Loaded.Single.Image.Enable && Loaded.Single.Image.Over && !Loaded.Single.Image.Press);
                Assert.True(Loaded.Single.Class.Enable && Loaded.Single.Class.Press && !Loaded.Single.Class.Over);
                Assert.Equal("color:red;", Loaded.Single.Class.DefinitionOn);
                // A definition holding double quotes must come back unchanged after the save and
                // load.
                Assert.Equal("font-family:\"Times New Roman\";", Loaded.Single.Class.DefinitionOff);
                Assert.Equal("font-weight:bold;", Loaded.Single.Class.DefinitionPress);
                // Only Press was set on the multiple image, so its Enable stays false and the
                // untouched multiple class stays disabled.
                Assert.True(Loaded.Multiple.Image.Press && !Loaded.Multiple.Image.Enable && !Loaded.Multiple.Class.Enable);
            }
        }

        [Fact]
        public void MissingSkinGivesLastException()
        {
            using (TestFolder Folder = new TestFolder())
            {
                ISkin Skin = SkinFactory.GetSkin("Nothing");
                Assert.Contains("cannot be found", Skin.LastException.Message);
                // The skin's parts are built even when loading fails, so Single can be read
                // without a null check.
                Assert.NotNull(Skin.Single);
            }
        }

        [Fact]
        public void DeleteZipsTheSkinFirst()
        {
            using (TestFolder Folder = new TestFolder())
            {
                ISkin Skin = SkinFactory.GetNewSkin();
                Skin.Multiple.Image.Enable = true;
                Skin.Multiple.Image.DefinitionOff = Folder.Image("off.png");
                Skin.Name = "Red";
                Skin.Save();

                ISkin Loaded = SkinFactory.GetSkin("Red");
                Assert.True(Loaded.Delete());

                Assert.False(Directory.Exists(Folder.Skins + "Red"));
                Assert.False(Directory.Exists(Loaded.TempDirectory));
                // The archive name has a prefix before _Red, so the test finds it by pattern and
                // expects exactly one.
                string[] Zips = Directory.GetFiles(Folder.Skins, "*_Red.zip");
                Assert.Single(Zips);
                using (ZipFile Zip = new ZipFile(Zips[0]))
                {
                    // Entries sit under a Red/ folder and include the script, the multiple off
                    // image stored as CheckOff.png, and the preview page.
                    Assert.NotNull(Zip.GetEntry("Red/Red.js"));
                    Assert.NotNull(Zip.GetEntry("Red/CheckOff.png"));
                    Assert.NotNull(Zip.GetEntry("Red/Preview1.0.htm"));
                }
            }
        }

        [Fact]
        public void PreviewPageLoadsTheWorkingCopy()
        {
            using (TestFolder Folder = new TestFolder())
            {
                ISkin Skin = SkinFactory.GetNewSkin();
                Skin.Single.Class.Enable = true;
                Skin.Single.Class.DefinitionOn = "color:red;";
                string Page = Skin.GeneratePreview();

                // The skin is never named or saved, so the preview uses the temp directory's
                // folder name as its skin name in the page and as the CSS class prefix, as in
                // ".<temp name>-single-on".
                string TempName = new DirectoryInfo(Skin.TempDirectory).Name;
                Assert.Equal(Path.GetFullPath(Skin.TempDirectory + "Preview1.0.htm"), Path.GetFullPath(Page));
                string Html = File.ReadAllText(Page);
                Assert.Contains("SyvonixScript.js", Html);
                Assert.Contains("SyvonixScript.skinName=\"" + TempName + "\"", Html);
                Assert.Contains("." + TempName + "-single-on {", File.ReadAllText(Skin.TempDirectory + TempName + ".css"));
            }
        }
    }
}
