/*
 * Wraps one SQLite list file. Load reads the file's tables and their columns into a DbDatabase.
 * Export copies the chosen columns of the selected rows, and optionally the calls rows that share
 * their key, into a new file. Failures are not thrown to callers: they are stored in
 * LastException, and Export also returns false. Load must run before Export, because CreateTable
 * and the calls check both read the loaded schema.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace ElneFen.SyvonixDAL
{
    /// <summary>
    /// A list file on disk, read and written with SQLite.
    /// </summary>
    internal class SyvonixList : ISyvonixList
    {
        private readonly string _path;
        private DbDatabase _database = new DbDatabase();
        /// <summary>
        /// Holds the most recent failure. Nothing here clears it when a later call succeeds.
        /// </summary>
        private Exception _lastException;

        public event OnProgress Progress;

        public SyvonixList(string path)
        {
            _path = path;
        }

        public IDbDatabase Database
        {
            get { return _database; }
        }

        public Exception LastException
        {
            get { return _lastException; }
        }

        internal void Fail(Exception e)
        {
            _lastException = e;
        }

        private static SqliteConnection Open(string path)
        {
            // Opening a path that does not exist creates an empty database there, and Export
            // relies on this to make the target file.
            SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Version=3;");
            connection.Open();
            return connection;
        }

        private static string Quote(string name)
        {
            // Doubles any embedded double quote and then wraps the name, so a"b becomes "a""b" and
            // is read as one identifier.
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Reads which tables and fields the file holds.
        /// </summary>
        internal void Load()
        {
            try
            {
                using (SqliteConnection connection = Open(_path))
                {
                    List<string> names = new List<string>();
                    using (SqliteCommand command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection))
                    using (IDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            names.Add(reader.GetString(0));
                    foreach (string name in names)
                    {
                        DbTable table = new DbTable(name);
                        // table_info returns one row per column in declared order, giving its name
                        // and declared type; an undeclared type comes back as empty text.
                        using (SqliteCommand command = new SqliteCommand("PRAGMA table_info(" + Quote(name) + ")", connection))
                        using (IDataReader reader = command.ExecuteReader())
                            while (reader.Read())
                                table.Add(reader["name"].ToString(), reader["type"].ToString());
                        _database.Add(table);
                    }
                }
                // A file that opens but has no list table is recorded as a failure without
                // throwing, and the tables already read stay in _database.
                if (_database[ListFactory.ListTable] == null)
                    _lastException = new Exception("The list file '" + _path + "' holds no " + ListFactory.ListTable + " table.");
            }
            catch (Exception e)
            {
                _lastException = e;
            }
        }

        /// <summary>
        /// The percentage is done*100/count in integer math, capped at 100, and it is 100 when
        /// count is 0. For example, 3 of 7 gives 42.
        /// </summary>
        private void OnProgress(string text, int done, int count)
        {
            if (Progress != null)
                Progress(this, new EventProgressArgs(text, count == 0 ? 100 : Math.Min(100, done * 100 / count)));
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the table in the target with the given fields, typed as in this list, and gives
        /// the command that inserts one row of them, one parameter a field.
        /// </summary>
        private SqliteCommand CreateTable(SqliteConnection target, string table, IList fields)
        {
            List<string> columns = new List<string>();
            List<string> parameters = new List<string>();
            for (int i = 0; i < fields.Count; i++)
            {
                // A field that is not in the loaded table gets no type and becomes an untyped
                // column. When several fields share a name, the last match wins.
                string type = string.Empty;
                foreach (DbField field in _database[table].Fields)
                    if (field.Name == (string)fields[i])
                        type = field.Type;
                columns.Add(Quote((string)fields[i]) + " " + type);
                // Parameters are named by position (@p0, @p1 and so on), so Parameters[i] always
                // lines up with fields[i] in the callers.
                parameters.Add("@p" + i);
            }
            Execute(target, "CREATE TABLE " + Quote(table) + " (" + string.Join(", ", columns.ToArray()) + ")");
            // The INSERT names no columns, so values go in the order the table was just created
            // with.
            SqliteCommand insert = new SqliteCommand("INSERT INTO " + Quote(table) + " VALUES (" + string.Join(", ", parameters.ToArray()) + ")", target);
            foreach (string parameter in parameters)
                insert.Parameters.Add(new SqliteParameter(parameter));
            return insert;
        }

        /// <summary>
        /// The select runs as it is handed in. The reserved argument is false from its only
        /// caller and changes nothing.
        /// </summary>
        public bool Export(string file, ArrayList fields, string select, string selectCount, bool exportCalls, bool reserved)
        {
            try
            {
                // Deleting any existing target means the new file starts empty and CREATE TABLE
                // does not meet an old table.
                if (File.Exists(file))
                    File.Delete(file);
                using (SqliteConnection source = Open(_path))
                using (SqliteConnection target = Open(file))
                using (SqliteTransaction transaction = target.BeginTransaction())
                {
                    int count;
                    // The count only feeds the progress percentage and is never compared with the
                    // rows actually read.
                    using (SqliteCommand command = new SqliteCommand(selectCount, source))
                        count = Convert.ToInt32(command.ExecuteScalar());

                    int done = 0;
                    List<object> keys = new List<object>();
                    using (SqliteCommand insert = CreateTable(target, ListFactory.ListTable, fields))
                    using (SqliteCommand command = new SqliteCommand(select, source))
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            for (int i = 0; i < fields.Count; i++)
                                insert.Parameters[i].Value = reader[(string)fields[i]];
                            insert.ExecuteNonQuery();
                            // Keys are kept only when calls are wanted, and in that case the
                            // select must also return the key column.
                            if (exportCalls)
                                keys.Add(reader[ListFactory.KeyField]);
                            OnProgress("Exporting rows", ++done, count);
                        }
                    }
                    // When the source has no calls table, calls are skipped without an error.
                    if (exportCalls && _database[ListFactory.CallsTable] != null)
                        ExportCalls(source, target, keys);
                    transaction.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                _lastException = e;
                return false;
            }
        }

        /// <summary>
        /// Copies the calls of the exported rows, found by their key.
        /// </summary>
        private void ExportCalls(SqliteConnection source, SqliteConnection target, List<object> keys)
        {
            // Every column of the calls table is copied, in the order it was loaded from the
            // schema.
            ArrayList fields = new ArrayList();
            foreach (IDbField field in _database[ListFactory.CallsTable].Fields)
                fields.Add(field.Name);
            using (SqliteCommand insert = CreateTable(target, ListFactory.CallsTable, fields))
            using (SqliteCommand command = new SqliteCommand("SELECT * FROM " + Quote(ListFactory.CallsTable) + " WHERE " + Quote(ListFactory.KeyField) + " = @key", source))
            {
                // One parameterized query is reused for every key, with only its value swapped
                // before each run.
                command.Parameters.Add(new SqliteParameter("@key"));
                for (int k = 0; k < keys.Count; k++)
                {
                    command.Parameters[0].Value = keys[k];
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            for (int i = 0; i < fields.Count; i++)
                                insert.Parameters[i].Value = reader[(string)fields[i]];
                            insert.ExecuteNonQuery();
                        }
                    }
                    // Progress counts keys, not calls rows, so with 2 keys it reports 50 and then
                    // 100.
                    OnProgress("Exporting calls", k + 1, keys.Count);
                }
            }
        }
    }
}
