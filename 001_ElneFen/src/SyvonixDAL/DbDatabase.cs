/*
 * Holds the schema of a list file in memory. A database maps table names to tables, and each table
 * keeps its fields in the order they were added, each with its declared type text. SyvonixList
 * fills this structure when it loads a file and reads it when it exports.
 */
using System.Collections;
using System.Collections.Generic;

namespace ElneFen.SyvonixDAL
{
    internal class DbDatabase : IDbDatabase
    {
        private readonly Dictionary<string, IDbTable> _tables = new Dictionary<string, IDbTable>();

        /// <summary>
        /// Returns null rather than throwing for an unknown name, and callers test for null to find
        /// out whether a table exists.
        /// </summary>
        public IDbTable this[string name]
        {
            get
            {
                IDbTable table;
                _tables.TryGetValue(name, out table);
                return table;
            }
        }

        public void Add(DbTable table)
        {
            // A second table with the same name replaces the first one instead of throwing.
            _tables[table.Name] = table;
        }
    }

    internal class DbTable : IDbTable
    {
        private readonly string _name;
        private readonly DbFieldCollection _fields = new DbFieldCollection();

        public DbTable(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public IDbFieldCollection Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Returns the table itself so that field additions can be chained.
        /// </summary>
        public DbTable Add(string name, string type)
        {
            _fields.Add(new DbField(name, type));
            return this;
        }
    }

    internal class DbFieldCollection : IDbFieldCollection
    {
        /// <summary>
        /// A list keeps the fields in the order they were added, which is the column order that
        /// CreateTable relies on. Duplicate names are not rejected.
        /// </summary>
        private readonly List<IDbField> _fields = new List<IDbField>();

        public bool ContainsKey(string name)
        {
            // Scans every field and compares names exactly, so case matters.
            return _fields.Exists(delegate(IDbField field) { return field.Name == name; });
        }

        public void Add(IDbField field)
        {
            _fields.Add(field);
        }

        public IEnumerator GetEnumerator()
        {
            return _fields.GetEnumerator();
        }
    }

    internal class DbField : IDbField
    {
        private readonly string _name;
        private readonly string _type;

        public DbField(string name, string type)
        {
            _name = name;
            _type = type;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The declared SQLite type, as the new list file is created with it.
        /// </summary>
        public string Type
        {
            get { return _type; }
        }
    }
}
