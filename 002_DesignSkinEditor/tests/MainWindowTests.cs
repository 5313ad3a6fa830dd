using System.IO;
using System.Linq;
using System.Windows.Forms;
using DesignSkinEditor.Models;
using DesignSkinEditor.Views;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class MainWindowTests
    {
        private static ISkin Skin(frmMain Window)
        {
            return TestFolder.Get<ISkin>(Window, "_Skin");
        }

        private static void SaveSkin(TestFolder Folder, string Name)
        {
            ISkin Saved = SkinFactory.GetNewSkin();
            Saved.Single.Image.Enable = true;
            Saved.Single.Image.DefinitionOn = Folder.Image("on.png");
            Saved.Single.Class.Enable = true;
            Saved.Single.Class.DefinitionOn = "color:red;";
            Saved.Name = Name;
            Saved.Save();
            Directory.Delete(Saved.TempDirectory, true);
        }

        [Fact]
        public void NewLeavesTheOldWorkingCopy()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmMain Window = new frmMain())
            {
                string First = Skin(Window).TempDirectory;
                Assert.True(Directory.Exists(First));
                Assert.StartsWith("New_Skin_", TestFolder.Get<TextBox>(Window, "txtName").Text);

                TestFolder.Call(Window, "btnNew_Click", null, null);
                Assert.False(Directory.Exists(First));
                Assert.True(Directory.Exists(Skin(Window).TempDirectory));
            }
        }

        [Fact]
        public void OpenShowsASavedSkin()
        {
            using (TestFolder Folder = new TestFolder())
            {
                SaveSkin(Folder, "Blue");
                using (frmMain Window = new frmMain())
                {
                    ListBox Skins = TestFolder.Get<ListBox>(Window, "lstSkins");
                    Assert.Equal(new object[] { "Blue" }, new System.Collections.ArrayList(Skins.Items).ToArray());
                    Skins.SelectedIndex = 0;
                    TestFolder.Call(Window, "btnOpen_Click", null, null);

                    Assert.Equal("Blue", TestFolder.Get<TextBox>(Window, "txtName").Text);
                    ucSkinItemOption On = TestFolder.Get<ucSkinItemOption>(Window, "ucSingleOn");
                    Assert.True(On.UseImage && On.UseClass);
                    Assert.True(File.Exists(On.ImagePath));
                    Assert.Equal("color:red;", On.ClassDefinition);
                    Assert.True(TestFolder.Get<ucSkinItemOption>(Window, "ucSingleOff").UseImage);
                    Assert.False(TestFolder.Get<ucSkinItemOption>(Window, "ucMultipleOn").UseImage);
                }
            }
        }

        [Fact]
        public void OpenOfABrokenSkinShowsWhy()
        {
            using (TestFolder Folder = new TestFolder())
            {
                Directory.CreateDirectory(Folder.Skins + "Broken");
                File.WriteAllText(Folder.Skins + "Broken\\Broken.js", "SyvonixScript.skinsCollection['Broken']={single:");
                using (frmMain Window = new frmMain())
                {
                    TestFolder.Get<ListBox>(Window, "lstSkins").SelectedIndex = 0;
                    string Shown = null;
                    TestFolder.OnNextModal(delegate(Form f) { Shown = TestFolder.Get<string>(f, "msgbox_text"); });
                    TestFolder.Call(Window, "btnOpen_Click", null, null);
                    Assert.StartsWith("JSON decode error", Shown);
                }
            }
        }

        [Fact]
        public void RowEditReachesTheSkinAndTheOtherItem()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmMain Window = new frmMain())
            {
                Settings.GetInstance()[Settings.SAME_CSS_CLASSES] = bool.TrueString;
                ucSkinItemOption Over = TestFolder.Get<ucSkinItemOption>(Window, "ucSingleOver");
                TestFolder.Get<CheckBox>(Over, "chkImg").Checked = true;
                TestFolder.Get<CheckBox>(Over, "chkClass").Checked = true;
                Assert.True(Skin(Window).Single.Image.Over && Skin(Window).Single.Class.Over);

                TestFolder.OnNextModal(delegate(Form f)
                {
                    TestFolder.Get<RichTextBox>(f, "editor").Text = "color:blue;";
                    TestFolder.Call(f, "btnOk_Click", null, null);
                });
                TestFolder.Call(Over, "lnkClass_LinkClicked", null, null);

                Assert.Equal("color:blue;\r\n", Skin(Window).Single.Class.DefinitionOver);
                Assert.Equal("color:blue;\r\n", Skin(Window).Multiple.Class.DefinitionOver);
                Assert.Equal("color:blue;\r\n", TestFolder.Get<ucSkinItemOption>(Window, "ucMultipleOver").ClassDefinition);
                Assert.False(Skin(Window).Multiple.Class.Over);

                ucSkinItemOption On = TestFolder.Get<ucSkinItemOption>(Window, "ucSingleOn");
                TestFolder.Get<CheckBox>(On, "chkImg").Checked = true;
                Assert.True(Skin(Window).Single.Image.Enable);
                Assert.True(TestFolder.Get<ucSkinItemOption>(Window, "ucSingleOff").UseImage);
            }
        }

        [Fact]
        public void SaveTwiceThenDeleteWithBackup()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmMain Window = new frmMain())
            {
                Skin(Window).Multiple.Image.DefinitionOn = Folder.Image("check.png");
                string NewCopy = Skin(Window).TempDirectory;
                TestFolder.Get<TextBox>(Window, "txtName").Text = "Green";
                TestFolder.Call(Window, "btnSave_Click", null, null);
                Assert.False(Directory.Exists(NewCopy));
                Assert.True(File.Exists(Folder.Skins + "Green\\Green.js"));
                Assert.True(File.Exists(Folder.Skins + "Green\\CheckOn.png"));
                Assert.Equal("Green", Skin(Window).Name);
                Assert.Contains("Green", TestFolder.Get<ListBox>(Window, "lstSkins").Items.Cast<object>());

                TestFolder.Call(Window, "btnSave_Click", null, null);
                Assert.Null(Skin(Window).LastException);

                TestFolder.Call(Window, "btnDelete_Click", null, null);
                Assert.False(Directory.Exists(Folder.Skins + "Green"));
                Assert.Single(Directory.GetFiles(Folder.Skins, "*_Green.zip"));
                Assert.StartsWith("New_Skin_", Skin(Window).Name);
                Assert.Empty(TestFolder.Get<ListBox>(Window, "lstSkins").Items);
            }
        }

        [Fact]
        public void SettingsAreRefusedThenAccepted()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmSettings Dialog = new frmSettings())
            {
                TestFolder.Get<TextBox>(Dialog, "txtScriptsPath").Text = Folder.Root + "missing\\";
                TestFolder.Get<CheckBox>(Dialog, "chkSameCssClasses").Checked = true;
                string Shown = null;
                TestFolder.OnNextModal(delegate(Form f) { Shown = TestFolder.Get<string>(f, "msgbox_text"); });
                TestFolder.Call(Dialog, "btnOk_Click", null, null);
                Assert.Contains("missing", Shown);
                Assert.Equal(DialogResult.None, Dialog.DialogResult);
                Assert.Equal(Folder.Root, Settings.GetInstance()[Settings.SCRIPTS_PATH]);
                Assert.Equal(bool.FalseString, Settings.GetInstance()[Settings.SAME_CSS_CLASSES]);

                TestFolder.Get<TextBox>(Dialog, "txtScriptsPath").Text = Folder.Root;
                TestFolder.Call(Dialog, "btnOk_Click", null, null);
                Assert.Equal(DialogResult.OK, Dialog.DialogResult);
                Assert.Equal(bool.TrueString, Settings.GetInstance()[Settings.SAME_CSS_CLASSES]);
            }
        }
    }
}
