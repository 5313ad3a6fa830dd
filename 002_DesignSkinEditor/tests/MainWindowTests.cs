/*
 * Exercises the main skin window by calling its click handlers and reading its members by name,
 * with TestFolder supplying a scratch skins folder. The tests follow a skin from a new working
 * copy through open, row edits, save, a second save and delete with backup, then check the
 * settings dialog's validation. Modal dialogs are answered by handlers queued with OnNextModal
 * before the call that opens them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DesignSkinEditor.Models;
using DesignSkinEditor.Views;
using Tests;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Reads the window's _Skin member, the skin the rows currently edit. New, Open and Delete
        /// replace it, so it is fetched again at each use.
        /// </summary>
        private static ISkin Skin(frmMain Window)
        {
            return Forms.Get<ISkin>(Window, "_Skin");
        }

        /// <summary>
        /// Writes a skin to disk with only the single group's ON image and ON class set.
        /// Directory.Delete with recursive true throws on a missing folder, so this relies on Save
        /// leaving the working copy behind; it is removed so that only the saved folder remains.
        /// </summary>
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
                Assert.StartsWith("New_Skin_", Forms.Get<TextBox>(Window, "txtName").Text);

                Forms.Call(Window, "btnNew_Click", null, null);
                // New deletes the previous working copy before making the next, so the old folder
                // is gone while a new one exists.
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
                    ListBox Skins = Forms.Get<ListBox>(Window, "lstSkins");
                    Assert.Equal(new object[] { "Blue" }, new System.Collections.ArrayList(Skins.Items).ToArray());
                    Skins.SelectedIndex = 0;
                    Forms.Call(Window, "btnOpen_Click", null, null);

                    Assert.Equal("Blue", Forms.Get<TextBox>(Window, "txtName").Text);
                    ucSkinItemOption On = Forms.Get<ucSkinItemOption>(Window, "ucSingleOn");
                    Assert.True(On.UseImage && On.UseClass);
                    Assert.True(File.Exists(On.ImagePath));
                    Assert.Equal("color:red;", On.ClassDefinition);
                    // Only DefinitionOn was saved, yet the OFF row also shows an image. The image
                    // box follows the group's Enable flag, and the multiple group, never enabled,
                    // shows none.
                    Assert.True(Forms.Get<ucSkinItemOption>(Window, "ucSingleOff").UseImage);
                    Assert.False(Forms.Get<ucSkinItemOption>(Window, "ucMultipleOn").UseImage);
                }
            }
        }

        [Fact]
        public void OpenOfABrokenSkinShowsWhy()
        {
            using (TestFolder Folder = new TestFolder())
            {
                Directory.CreateDirectory(Folder.Skins + "Broken");
                // The script stops right after single:, so its JSON body cannot be parsed. Open
                // must show the decoder's message instead of throwing.
                File.WriteAllText(Folder.Skins + "Broken\\Broken.js", "SyvonixScript.skinsCollection['Broken']={single:");
                using (frmMain Window = new frmMain())
                {
                    Forms.Get<ListBox>(Window, "lstSkins").SelectedIndex = 0;
                    string Shown = null;
                    Forms.OnNextModal(delegate(Form f) { Shown = Forms.MessageOf(f); });
                    Forms.Call(Window, "btnOpen_Click", null, null);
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
                // Settings is a shared singleton, so this switch stays set for any later code in
                // the same process until it is changed.
                Settings.GetInstance()[Settings.SAME_CSS_CLASSES] = bool.TrueString;
                ucSkinItemOption Over = Forms.Get<ucSkinItemOption>(Window, "ucSingleOver");
                Forms.Get<CheckBox>(Over, "chkImg").Checked = true;
                Forms.Get<CheckBox>(Over, "chkClass").Checked = true;
                // Checking a row's boxes sets that state's flags on the live skin at once, with no
                // save.
                Assert.True(Skin(Window).Single.Image.Over && Skin(Window).Single.Class.Over);

                Forms.OnNextModal(delegate(Form f)
                {
                    Forms.Get<RichTextBox>(f, "editor").Text = "color:blue;";
                    Forms.Call(f, "btnOk_Click", null, null);
                });
                // Clicking the class link opens the class editor modally. The queued handler types
                // the new CSS and presses OK.
                Forms.Call(Over, "lnkClass_LinkClicked", null, null);

                // The trailing \r\n comes from the editor rewriting the text, in the format
                // ClassEditorTests checks.
                Assert.Equal("color:blue;\r\n", Skin(Window).Single.Class.DefinitionOver);
                Assert.Equal("color:blue;\r\n", Skin(Window).Multiple.Class.DefinitionOver);
                Assert.Equal("color:blue;\r\n", Forms.Get<ucSkinItemOption>(Window, "ucMultipleOver").ClassDefinition);
                // With the same-classes setting on, the definition is copied to the multiple group
                // and to its OVER row. The multiple group's Over flag is left as it was.
                Assert.False(Skin(Window).Multiple.Class.Over);

                ucSkinItemOption On = Forms.Get<ucSkinItemOption>(Window, "ucSingleOn");
                Forms.Get<CheckBox>(On, "chkImg").Checked = true;
                // The ON row's image box drives the group-wide Enable flag, which the OFF row then
                // mirrors.
                Assert.True(Skin(Window).Single.Image.Enable);
                Assert.True(Forms.Get<ucSkinItemOption>(Window, "ucSingleOff").UseImage);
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
                Forms.Get<TextBox>(Window, "txtName").Text = "Green";
                // Saving under a typed name removes the unsaved working copy and writes
                // Green\Green.js. The image is stored as CheckOn.png rather than under its source
                // name.
                Forms.Call(Window, "btnSave_Click", null, null);
                Assert.False(Directory.Exists(NewCopy));
                Assert.True(File.Exists(Folder.Skins + "Green\\Green.js"));
                Assert.True(File.Exists(Folder.Skins + "Green\\CheckOn.png"));
                Assert.Equal("Green", Skin(Window).Name);
                Assert.Contains("Green", Forms.Get<ListBox>(Window, "lstSkins").Items.Cast<object>());

                Forms.Call(Window, "btnSave_Click", null, null);
                // A second save over the existing Green folder must succeed, leaving LastException
                // null.
                Assert.Null(Skin(Window).LastException);

                Forms.Call(Window, "btnDelete_Click", null, null);
                Assert.False(Directory.Exists(Folder.Skins + "Green"));
                // Delete leaves exactly one backup archive, whose name ends in _Green.zip after a
                // prefix. It then starts a fresh New_Skin_ skin and empties the list.
                Assert.Single(Directory.GetFiles(Folder.Skins, "*_Green.zip"));
                Assert.StartsWith("New_Skin_", Skin(Window).Name);
                Assert.Empty(Forms.Get<ListBox>(Window, "lstSkins").Items);
            }
        }

        [Fact]
        public void DeleteOfAnUnsavedNewSkinKeepsTheSavedOne()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmMain Window = new frmMain())
            {
                Forms.Call(Window, "btnSave_Click", null, null);
                // Saving the untouched default skin keeps its generated name.
                Assert.Equal("New_Skin_1", Skin(Window).Name);
                Forms.Call(Window, "btnNew_Click", null, null);
                Forms.Call(Window, "btnNew_Click", null, null);
                // Both News give New_Skin_2. The number is the first one not taken by a saved
                // skin, not a counter raised on each call.
                Assert.Equal("New_Skin_2", Forms.Get<TextBox>(Window, "txtName").Text);

                // The current skin was never saved, so Delete must leave New_Skin_1 both on disk
                // and in the list.
                Forms.Call(Window, "btnDelete_Click", null, null);
                Assert.True(File.Exists(Folder.Skins + "New_Skin_1\\New_Skin_1.js"));
                Assert.Contains("New_Skin_1", Forms.Get<ListBox>(Window, "lstSkins").Items.Cast<object>());
            }
        }

        [Fact]
        public void SettingsAreRefusedThenAccepted()
        {
            using (TestFolder Folder = new TestFolder())
            using (frmSettings Dialog = new frmSettings())
            {
                Forms.Get<TextBox>(Dialog, "txtScriptsPath").Text = Folder.Root + "missing\\";
                Forms.Get<CheckBox>(Dialog, "chkSameCssClasses").Checked = true;
                string Shown = null;
                Forms.OnNextModal(delegate(Form f) { Shown = Forms.MessageOf(f); });
                // The folder does not exist, so OK shows a message naming the path and leaves
                // DialogResult at None, which keeps the dialog open.
                Forms.Call(Dialog, "btnOk_Click", null, null);
                Assert.Contains("missing", Shown);
                Assert.Equal(DialogResult.None, Dialog.DialogResult);
                // On refusal neither value is stored, not even the checkbox.
                Assert.Equal(Folder.Root, Settings.GetInstance()[Settings.SCRIPTS_PATH]);
                Assert.Equal(bool.FalseString, Settings.GetInstance()[Settings.SAME_CSS_CLASSES]);

                Forms.Get<TextBox>(Dialog, "txtScriptsPath").Text = Folder.Root;
                Forms.Call(Dialog, "btnOk_Click", null, null);
                // With an existing folder, OK closes with DialogResult.OK and stores the checkbox
                // as bool.TrueString.
                Assert.Equal(DialogResult.OK, Dialog.DialogResult);
                Assert.Equal(bool.TrueString, Settings.GetInstance()[Settings.SAME_CSS_CLASSES]);
            }
        }
    }
}
