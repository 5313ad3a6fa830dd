/*
 * Tests the export dialog through a fresh TestList fixture. They set controls looked up by name,
 * call the dialog's private handlers through Forms.Call, and answer modal dialogs in advance with
 * Forms.OnNextModal. Results are checked by running the condition builder's SELECT on the test
 * file, reading the saved presets file, and querying the exported file.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElneFen.Controller;
using Tests;
using Xunit;

namespace ElneFen.Tests
{
    public class FrmExportsTests
    {
        private static SqlConditionBuilder.SqlConditionBuilder Builder(TestList t)
        {
            return Forms.Get<SqlConditionBuilder.SqlConditionBuilder>(t.Dialog, "SqlBuilder");
        }

        private static void Choose(TestList t, int Preset)
        {
            Forms.Get<ComboBox>(t.Dialog, "cmbPredefinedExport").SelectedIndex = Preset;
        }

        private static string Names(TestList t)
        {
            // Wraps the builder's SELECT as a subquery and takes Name from it, which gives the
            // filtered names joined with commas, such as "Bob,Cy".
            return string.Join(",", TestList.Query(t.File, "SELECT Name FROM (" + Builder(t).GetSQLSelect() + ")"));
        }

        private static string[] SavedPresets()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ListerPredefinedExport.xml"));
            // Returns the Name attribute of each top-level element of the presets file, in file
            // order.
            return doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Attributes["Name"].Value).ToArray();
        }

        /// <summary>
        /// Must be called before the handler that opens the InputBox. Setting DialogResult on the
        /// modal form ends its loop with that answer.
        /// </summary>
        private static void AnswerInputBox(string Text, DialogResult Answer)
        {
            Forms.OnNextModal(delegate(Form f)
            {
                Forms.Get<TextBox>(f, "txtValue").Text = Text;
                f.DialogResult = Answer;
            });
        }

        [Fact]
        public void SystemFieldsShowOnRequestAndChecksStay()
        {
            using (TestList t = new TestList())
            {
                CheckedListBox Fields = Forms.Get<CheckedListBox>(t.Dialog, "lstFields");
                // Five of the nine table columns are listed at first; the other four appear once
                // the system fields box is checked.
                Assert.Equal("AskInterview,AskTelephone,AskEmail,Name,City", string.Join(",", Fields.Items.Cast<object>()));
                // Index 4 is City, and its cleared check must survive the list being rebuilt.
                Fields.SetItemChecked(4, false);

                Forms.Get<CheckBox>(t.Dialog, "chkDisplaySyvonixFields").Checked = true;
                Assert.Equal(9, Fields.Items.Count);
                Assert.False(Fields.GetItemChecked(Fields.Items.IndexOf("City")));
                // Fields that become visible arrive checked.
                Assert.True(Fields.GetItemChecked(Fields.Items.IndexOf("AskCallCount")));

                Forms.Call(t.Dialog, "LnkUnSelectAllFieldsLinkClicked", null, null);
                Assert.Empty(Fields.CheckedItems);
                Forms.Call(t.Dialog, "LnkSelectAllFieldsLinkClicked", null, null);
                Assert.Equal(9, Fields.CheckedItems.Count);
            }
        }

        [Fact]
        public void SeededPresetsSelectTheirRows()
        {
            using (TestList t = new TestList())
            {
                // TestList deleted the presets file, so finding these three names means the dialog
                // wrote its seeded presets back.
                Assert.Equal(new string[] { "Never called", "Success", "No success" }, SavedPresets());
                Choose(t, 0);
                // Given the rows in TestList, Ann has a call count of 0, Bob a last telephony
                // result of 0, and Cy a last telephony result of 2.
                Assert.Equal("Ann", Names(t));
                Choose(t, 1);
                Assert.Equal("Bob", Names(t));
                Choose(t, 2);
                Assert.Equal("Cy", Names(t));
            }
        }

        [Fact]
        public void NewRenameSaveAndDeleteKeepTheFile()
        {
            using (TestList t = new TestList())
            {
                ComboBox Presets = Forms.Get<ComboBox>(t.Dialog, "cmbPredefinedExport");
                AnswerInputBox("Mine", DialogResult.OK);
                Forms.Call(t.Dialog, "BtnNewClick", null, null);
                Assert.Equal("Mine", Presets.Text);

                XmlDocument doc = new XmlDocument();
                // Loads a condition on City with the value Lyon straight into the builder so that
                // Save has something to store.
                doc.LoadXml("<SQLConditions Name=\"x\"><Conditions><Condition><Field Name=\"City\" Compare=\"0\" Value=\"Lyon\" Display=\"Lyon\" /></Condition></Conditions></SQLConditions>");
                Builder(t).FromXml(doc.DocumentElement);
                Forms.Call(t.Dialog, "BtnSaveClick", null, null);
                // The new preset is appended after the seeded ones.
                Assert.Equal("Never called,Success,No success,Mine", string.Join(",", SavedPresets()));

                AnswerInputBox("Yours", DialogResult.OK);
                Forms.Call(t.Dialog, "BtnRenameClick", null, null);
                // Renaming keeps the conditions, so the filter still gives only Bob.
                Assert.Equal("Bob", Names(t));
                Forms.Call(t.Dialog, "BtnSaveClick", null, null);
                // Saving after a rename replaces the entry instead of adding a second one.
                Assert.Equal("Never called,Success,No success,Yours", string.Join(",", SavedPresets()));

                AnswerInputBox("Other", DialogResult.Cancel);
                Forms.Call(t.Dialog, "BtnNewClick", null, null);
                AnswerInputBox(string.Empty, DialogResult.OK);
                Forms.Call(t.Dialog, "BtnNewClick", null, null);
                // Neither the cancelled New nor the New with an empty name added anything, which
                // leaves the three seeded presets plus Yours.
                Assert.Equal(4, Presets.Items.Count);

                // Delete removes the current preset, Yours, from the file.
                Forms.Call(t.Dialog, "BtnDeleteClick", null, null);
                Assert.Equal("Never called,Success,No success", string.Join(",", SavedPresets()));

                // A new preset left empty is dropped by the next New, even when that one is cancelled.
                AnswerInputBox("Empty", DialogResult.OK);
                Forms.Call(t.Dialog, "BtnNewClick", null, null);
                AnswerInputBox("Other", DialogResult.Cancel);
                Forms.Call(t.Dialog, "BtnNewClick", null, null);
                Assert.Equal(3, Presets.Items.Count);
                // The same sequence on a second frmExports over the same list must also end with
                // three presets.
                using (frmExports Other = new frmExports(t.List))
                {
                    Forms.Call(Other, "frmExports_Load", null, EventArgs.Empty);
                    AnswerInputBox("Empty", DialogResult.OK);
                    Forms.Call(Other, "btnNew_Click", null, null);
                    AnswerInputBox("Other", DialogResult.Cancel);
                    Forms.Call(Other, "btnNew_Click", null, null);
                    Assert.Equal(3, Forms.Get<ComboBox>(Other, "cmbPredefinedExport").Items.Count);
                }
            }
        }

        [Fact]
        public void CommentsInTheLanguageTableAreSkipped()
        {
            using (TestList t = new TestList())
            {
                File.WriteAllText(Path.Combine(t.Folder, "LanguageTable.xml"), "<LanguageTable><!-- texts --><Language id=\"1033\"><!-- presets --><Item id=\"ItemSuccess\">Done</Item></Language></LanguageTable>");
                // The language table is cached in a private static field; clearing it makes the
                // next lookup load again, this time from the test folder.
                FieldInfo Table = typeof(Translations).GetField("_arrLanguageList", BindingFlags.NonPublic | BindingFlags.Static);
                Directory.SetCurrentDirectory(t.Folder);
                Table.SetValue(null, null);
                try
                {
                    Assert.Equal("Done", Translations.t("ItemSuccess"));
                }
                finally
                {
                    // Restoring the directory and the cache keeps later tests from seeing this
                    // test's texts.
                    Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                    Table.SetValue(null, null);
                }
            }
        }

        [Fact]
        public void ResultFieldValuesComeFromTheResultCodes()
        {
            using (TestList t = new TestList())
            {
                // Preset 1's first row opens the telephony result codes with Success, code 0,
                // already checked.
                Choose(t, 1);
                IList Rows = Forms.Get<IList>(Builder(t), "_rows");
                Forms.OnNextModal(delegate(Form f)
                {
                    CheckedListBox Codes = Forms.Get<CheckedListBox>(f, "lstResults");
                    Assert.Equal("Success", Codes.Items[0].ToString());
                    Assert.True(Codes.GetItemChecked(0));
                    // Index 2 is Busy, so codes 0 and 2 end up chosen.
                    Codes.SetItemChecked(2, true);
                    Forms.Call(f, "BtnOkClick", null, null);
                });
                Forms.Call(Builder(t), "ValuesClick", Rows[0]);

                // The checked codes become an IN list on the telephony result column and their
                // names become the shown value, so Bob (0) and Cy (2) now match.
                Assert.Contains("[AskLastTelephonyResult] IN ('0', '2')", Builder(t).GetSQLSelect());
                Assert.Equal("Success, Busy", Forms.Get<TextBox>(Rows[0], "txtValue").Text);
                Assert.Equal("Bob,Cy", Names(t));

                // The second row filters on the web result, so its dialog offers the five web
                // names.
                Forms.OnNextModal(delegate(Form f) { Assert.Equal(5, Forms.Get<CheckedListBox>(f, "lstResults").Items.Count); });
                Forms.Call(Builder(t), "ValuesClick", Rows[1]);
                Assert.Contains("[AskLastWebResult] = '0'", Builder(t).GetSQLSelect());
            }
        }

        [Fact]
        public void OkExportsTheCheckedFieldsOfTheFilteredRowsAndTheirCalls()
        {
            using (TestList t = new TestList())
            {
                CheckedListBox Fields = Forms.Get<CheckedListBox>(t.Dialog, "lstFields");
                // With AskEmail and City cleared, the export keeps AskInterview, AskTelephone and
                // Name.
                Fields.SetItemChecked(Fields.Items.IndexOf("AskEmail"), false);
                Fields.SetItemChecked(Fields.Items.IndexOf("City"), false);
                Forms.Get<CheckBox>(t.Dialog, "chkExportCalls").Checked = true;
                Choose(t, 1);
                string Exported = Path.Combine(t.Folder, "out.lst");
                // The save dialog gets the output path before OK opens it.
                Forms.OnNextModal(delegate(Form f) { Forms.AnswerFileDialog(f, Exported); });
                Forms.Call(t.Dialog, "BtnOkClick", null, null);

                // Only Bob passes preset 1, and his row holds only the three fields still checked.
                Assert.Equal(new string[] { "I2|0102|Bob" }, TestList.Query(Exported, "SELECT * FROM AskListe"));
                // Bob's two calls (AskId 2) are copied and Cy's is not, because only the keys of
                // exported rows are used.
                Assert.Equal(new string[] { "2|2026-12-01|1", "2|2026-12-02|0" }, TestList.Query(Exported, "SELECT * FROM AskCalls ORDER BY AskCallDate"));
                // Progress ends at 100 once the calls step has run.
                Assert.Equal(100, Forms.Get<ProgressBar>(t.Dialog, "pbState").Value);
                Assert.Equal("100% done", Forms.Get<Label>(t.Dialog, "lblPbState").Text);
            }
        }

        [Fact]
        public void BadSelectFailsWithLastException()
        {
            using (TestList t = new TestList())
            {
                // The select names a missing table, so Export returns false instead of throwing
                // and the SQLite error text ends up in LastException.
                Assert.False(t.List.Export(Path.Combine(t.Folder, "out.lst"), new ArrayList { "Name" }, "SELECT * FROM Nowhere", "SELECT COUNT(*) FROM AskListe", false, false));
                Assert.Contains("Nowhere", t.List.LastException.Message);
            }
        }

        [Fact]
        public void CleanAttributeEncodesForAnAttribute()
        {
            // The ampersand, the angle brackets and the double quote become entities, so the text
            // fits inside a quoted attribute.
            Assert.Equal("Tom &amp; Jerry &lt;&quot;x&quot;&gt;", XmlHelper.CleanAttribute("Tom & Jerry <\"x\">"));
        }
    }
}
