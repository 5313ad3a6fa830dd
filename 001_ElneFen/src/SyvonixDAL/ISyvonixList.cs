using System;
using System.Collections;

namespace ElneFen.SyvonixDAL
{
    public delegate void OnProgress(object sender, EventProgressArgs e);

    /// <summary>
    /// Progress of a long task: what is being done and how much of it, 0 to 100.
    /// </summary>
    public class EventProgressArgs : EventArgs
    {
        private readonly string _text;
        private readonly int _percentage;

        public EventProgressArgs(string text, int percentage)
        {
            _text = text;
            _percentage = percentage;
        }

        public string Text
        {
            get { return _text; }
        }

        public int Percentage
        {
            get { return _percentage; }
        }
    }

    /// <summary>
    /// A list file: a SQLite database whose AskListe table holds the standard fields and the
    /// list's own.
    /// </summary>
    public interface ISyvonixList
    {
        IDbDatabase Database { get; }

        event OnProgress Progress;

        /// <summary>
        /// Writes the given fields of the rows that select returns into a new list file, and with
        /// exportCalls the calls of those rows. Returns false with LastException set on failure.
        /// </summary>
        bool Export(string file, ArrayList fields, string select, string selectCount, bool exportCalls, bool reserved);

        Exception LastException { get; }
    }
}
