using System.IO;

namespace ElneFen.SyvonixDAL
{
    /// <summary>
    /// Opens list files and tells the standard structure of a list.
    /// </summary>
    public sealed class ListFactory
    {
        public const string ListTable = "AskListe";
        public const string CallsTable = "AskCalls";
        public const string KeyField = "AskId";

        /// <summary>
        /// The standard structure: AskListe with the system fields every list has, and the table
        /// of calls, each with its list row's key, a date and a result.
        /// </summary>
        public static IDbDatabase GetListStructure()
        {
            DbDatabase structure = new DbDatabase();
            structure.Add(new DbTable(ListTable)
                .Add(KeyField, "INTEGER PRIMARY KEY")
                .Add("AskInterview", "TEXT")
                .Add("AskTelephone", "TEXT")
                .Add("AskEmail", "TEXT")
                .Add("AskCallCount", "INTEGER")
                .Add("AskLastTelephonyResult", "INTEGER")
                .Add("AskLastWebResult", "INTEGER"));
            structure.Add(new DbTable(CallsTable)
                .Add(KeyField, "INTEGER")
                .Add("AskCallDate", "TEXT")
                .Add("AskCallResult", "INTEGER"));
            return structure;
        }

        /// <summary>
        /// Opens the list file at path. A missing file, or one without the AskListe table, gives
        /// a list whose LastException tells why.
        /// </summary>
        public static ISyvonixList GetList(string path)
        {
            SyvonixList list = new SyvonixList(path);
            if (!File.Exists(path))
                list.Fail(new FileNotFoundException("The list file '" + path + "' cannot be found.", path));
            else
                list.Load();
            return list;
        }
    }
}
