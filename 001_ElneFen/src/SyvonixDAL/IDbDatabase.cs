using System.Collections;

namespace ElneFen.SyvonixDAL
{
    /// <summary>
    /// What a database holds: its tables by name.
    /// </summary>
    public interface IDbDatabase
    {
        /// <summary>
        /// The table of that name, or null.
        /// </summary>
        IDbTable this[string name] { get; }
    }

    public interface IDbTable
    {
        string Name { get; }
        IDbFieldCollection Fields { get; }
    }

    /// <summary>
    /// The fields of a table, in the table's order.
    /// </summary>
    public interface IDbFieldCollection : IEnumerable
    {
        bool ContainsKey(string name);
    }

    public interface IDbField
    {
        string Name { get; }
    }
}
