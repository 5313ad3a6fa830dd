/*
 * Tests the shared Settings singleton's transactions. A successful Commit writes the values to
 * DesignSkinSettings.xml in the base directory. A commit whose scripts folder does not exist
 * returns false, sets LastException and restores every value changed in that transaction. Commit
 * without BeginTransaction also fails.
 */
using System;
using System.IO;
using DesignSkinEditor.Models;
using Tests;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void CommitSavesAndRefusesAMissingScriptsFolder()
        {
            using (TestFolder Folder = new TestFolder())
            {
                Settings oSettings = Settings.GetInstance();
                oSettings.BeginTransaction();
                oSettings[Settings.SAME_CSS_CLASSES] = bool.TrueString;
                Assert.True(oSettings.Commit());
                string Saved = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignSkinSettings.xml"));
                Assert.Contains("<Item key=\"SameCssClasses\">True</Item>", Saved);

                oSettings.BeginTransaction();
                oSettings[Settings.SCRIPTS_PATH] = Folder.Root + "missing\\";
                oSettings[Settings.SAME_CSS_CLASSES] = bool.FalseString;
                // This failed commit also undoes the SAME_CSS_CLASSES change made alongside the
                // path, so that value stays True.
                Assert.False(oSettings.Commit());
                Assert.Contains("missing", oSettings.LastException.Message);
                Assert.Equal(Folder.Root, oSettings[Settings.SCRIPTS_PATH]);
                Assert.Equal(bool.TrueString, oSettings[Settings.SAME_CSS_CLASSES]);
            }
        }

        [Fact]
        public void CommitWithoutTransactionFails()
        {
            // GetInstance returns the same object as the other test, so this test expects no
            // transaction to be left open by earlier commits.
            Assert.False(Settings.GetInstance().Commit());
            Assert.Contains("BeginTransaction", Settings.GetInstance().LastException.Message);
        }
    }
}
