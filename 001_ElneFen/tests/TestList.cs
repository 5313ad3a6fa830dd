/*
 * Builds a throwaway list file in a fresh temp folder, loads it through ListFactory, and opens
 * FrmExports on it by calling the dialog's load handler. Dispose deletes the folder. Query runs
 * any SQL on a file and flattens each row into a pipe-joined string for simple equality asserts.
 * Tests run one at a time because the fixture changes the process's current directory and deletes
 * the shared presets file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ElneFen.SyvonixDAL;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElneFen.Tests
{
    /// <summary>
    /// A small list file of the test's own, with three rows (Ann never called, Bob a success,
    /// Cy no success) and their calls, opened in the export dialog as the start does.
    /// </summary>
    public class TestList : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps each fixture's files apart.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "list" + Guid.NewGuid().ToString("N"));
        public readonly FrmExports Dialog;
        public readonly ISyvonixList List;

        public TestList()
        {
            Directory.CreateDirectory(Folder);
            // Resets the current directory, which another test may have changed.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Removing saved presets makes each dialog start from the seeded ones. File.Delete
            // does nothing when the file is missing.
            System.IO.File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ListerPredefinedExport.xml"));
            // The whole script runs through Query, which returns no rows for it, and opening the
            // connection creates list.lst.
            Query(File, "CREATE TABLE AskListe (AskId INTEGER PRIMARY KEY, AskInterview TEXT, AskTelephone TEXT, AskEmail TEXT, AskCallCount INTEGER, AskLastTelephonyResult INTEGER, AskLastWebResult INTEGER, Name TEXT, City TEXT);" +
                "CREATE TABLE AskCalls (AskId INTEGER, AskCallDate TEXT, AskCallResult INTEGER);" +
                "INSERT INTO AskListe VALUES (1, 'I1', '0101', 'ann@example.org', 0, NULL, NULL, 'Ann', 'Paris'), (2, 'I2', '0102', 'bob@example.org', 2, 0, NULL, 'Bob', 'Lyon'), (3, 'I3', '0103', 'cy@example.org', 1, 2, NULL, 'Cy', 'Nice');" +
                "INSERT INTO AskCalls VALUES (2, '2026-12-01', 1), (2, '2026-12-02', 0), (3, '2026-12-03', 2);");
            List = ListFactory.GetList(File);
            Dialog = new FrmExports(List);
            global::Tests.Forms.Call(Dialog, "FrmExportsLoad", null, EventArgs.Empty);
        }

        public string File
        {
            get { return Path.Combine(Folder, "list.lst"); }
        }

        /// <summary>
        /// The rows that a statement gives, each as its values joined with '|'.
        /// </summary>
        public static List<string> Query(string FilePath, string Sql)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + FilePath + ";Version=3;"))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(Sql, connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // DBNull prints as empty text, so a NULL column shows as nothing between
                        // two pipes.
                        rows.Add(string.Join("|", Array.ConvertAll(values, v => v.ToString())));
                    }
                }
            }
            return rows;
        }

        public void Dispose()
        {
            Dialog.Dispose();
            // Removes the folder together with the list and any exported file inside it.
            Directory.Delete(Folder, true);
        }
    }
}
