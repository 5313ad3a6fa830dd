// Stand-in for the outside SqlConditionBuilder control, compiled with the export dialog: it edits
// conditions over one table (field, compare, value, logic), keeps them as XML and writes the
// SELECT statements that they give.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ElneFen.SyvonixDAL;

namespace SqlConditionBuilder
{
    /// <summary>
    /// A click on a condition's value. A handler may give the values and their display, and set
    /// StopPropagation to keep the row's own value box from being used.
    /// </summary>
    public struct ValuesClickEvent
    {
        public IDbField CurrentField;
        public string Values;
        public string ValuesDisplay;
        public bool StopPropagation;
    }

    public delegate void ValuesClickHandler(object sender, ref ValuesClickEvent e);

    public class SqlConditionBuilder : UserControl
    {
        private const int RowHeight = 27;
        private static readonly string[] Compares = new string[] { "=", "<>" };
        private static readonly string[] Logics = new string[] { " AND ", " OR " };

        private IDbTable _table;
        private readonly List<ConditionRow> _rows = new List<ConditionRow>();
        private readonly Button btnAdd = new Button();

        public event ValuesClickHandler OnValuesClick;

        public SqlConditionBuilder()
        {
            btnAdd.Text = "+";
            btnAdd.Size = new Size(24, 22);
            btnAdd.Click += delegate { AddRow(null, 0, string.Empty, string.Empty, Logics[0]); };
            Controls.Add(btnAdd);
            LayoutRows();
        }

        public void Init(IDbTable table)
        {
            _table = table;
            Clear();
        }

        public void Clear()
        {
            foreach (ConditionRow row in _rows)
                row.Dispose();
            _rows.Clear();
            LayoutRows();
        }

        private void AddRow(string field, int compare, string value, string display, string logic)
        {
            ConditionRow row = new ConditionRow(this, _table);
            if (field != null)
                row.cmbField.SelectedItem = field;
            row.cmbCompare.SelectedIndex = compare;
            row.SetValues(value, display);
            row.cmbLogic.SelectedIndex = logic.Trim() == "OR" ? 1 : 0;
            _rows.Add(row);
            Controls.Add(row);
            LayoutRows();
        }

        internal void RemoveRow(ConditionRow row)
        {
            _rows.Remove(row);
            row.Dispose();
            LayoutRows();
        }

        private void LayoutRows()
        {
            for (int i = 0; i < _rows.Count; i++)
                _rows[i].Location = new Point(0, i * RowHeight);
            btnAdd.Location = new Point(0, _rows.Count * RowHeight);
            Size = new Size(ConditionRow.RowWidth, (_rows.Count + 1) * RowHeight);
        }

        internal void ValuesClick(ConditionRow row)
        {
            ValuesClickEvent e = new ValuesClickEvent();
            e.CurrentField = row.Field;
            e.Values = row.Values;
            e.ValuesDisplay = row.ValuesDisplay;
            if (OnValuesClick != null)
                OnValuesClick(this, ref e);
            row.SetValues(e.Values, e.ValuesDisplay);
            row.txtValue.ReadOnly = e.StopPropagation;
        }

        /// <summary>
        /// The conditions as an SQLConditions node under the given name, or string.Empty when
        /// there is none.
        /// </summary>
        public string ToXml(string name)
        {
            if (_rows.Count == 0)
                return string.Empty;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("SQLConditions");
            root.SetAttribute("Name", name);
            XmlElement conditions = (XmlElement)root.AppendChild(doc.CreateElement("Conditions"));
            for (int i = 0; i < _rows.Count; i++)
            {
                XmlElement condition = (XmlElement)conditions.AppendChild(doc.CreateElement("Condition"));
                XmlElement field = (XmlElement)condition.AppendChild(doc.CreateElement("Field"));
                field.SetAttribute("Name", _rows[i].Field.Name);
                field.SetAttribute("Compare", _rows[i].cmbCompare.SelectedIndex.ToString());
                field.SetAttribute("Value", _rows[i].Values);
                field.SetAttribute("Display", _rows[i].ValuesDisplay);
                if (i < _rows.Count - 1)
                    condition.AppendChild(doc.CreateElement("Logic")).InnerText = Logics[_rows[i].cmbLogic.SelectedIndex];
            }
            return root.OuterXml;
        }

        public void FromXml(XmlNode node)
        {
            Clear();
            foreach (XmlNode condition in node.SelectNodes("Conditions/Condition"))
            {
                XmlNode field = condition.SelectSingleNode("Field");
                XmlNode logic = condition.SelectSingleNode("Logic");
                AddRow(field.Attributes["Name"].Value, int.Parse(field.Attributes["Compare"].Value), field.Attributes["Value"].Value,
                    field.Attributes["Display"].Value, logic == null ? Logics[0] : logic.InnerText);
            }
        }

        public string GetSQLSelect()
        {
            return "SELECT * FROM " + _table.Name + Where();
        }

        public string GetSQLSelectCount()
        {
            return "SELECT COUNT(*) FROM " + _table.Name + Where();
        }

        /// <summary>
        /// NULL gives IS NULL / IS NOT NULL, a comma list gives IN / NOT IN, any other value = or
        /// &lt;&gt;. Values are written as SQL literals, quotes doubled.
        /// </summary>
        private string Where()
        {
            string where = string.Empty;
            for (int i = 0; i < _rows.Count; i++)
            {
                bool not = _rows[i].cmbCompare.SelectedIndex == 1;
                string field = "[" + _rows[i].Field.Name + "]";
                string value = _rows[i].Values;
                if (i > 0)
                    where += Logics[_rows[i - 1].cmbLogic.SelectedIndex];
                if (value == "NULL")
                    where += field + (not ? " IS NOT NULL" : " IS NULL");
                else if (value.IndexOf(',') != -1)
                {
                    List<string> literals = new List<string>();
                    foreach (string item in value.Split(','))
                        literals.Add(Literal(item.Trim()));
                    where += field + (not ? " NOT IN (" : " IN (") + string.Join(", ", literals.ToArray()) + ")";
                }
                else
                    where += field + " " + Compares[_rows[i].cmbCompare.SelectedIndex] + " " + Literal(value);
            }
            return where == string.Empty ? string.Empty : " WHERE " + where;
        }

        private static string Literal(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// One condition: field, compare, value, logic to the next condition, and a remove button.
        /// </summary>
        internal class ConditionRow : Panel
        {
            public const int RowWidth = 600;

            public readonly ComboBox cmbField = new ComboBox();
            public readonly ComboBox cmbCompare = new ComboBox();
            public readonly TextBox txtValue = new TextBox();
            public readonly ComboBox cmbLogic = new ComboBox();
            private readonly Button btnRemove = new Button();
            private readonly IDbTable _table;
            private string _values = string.Empty;
            private bool _isSetting;

            public ConditionRow(SqlConditionBuilder owner, IDbTable table)
            {
                _table = table;
                Size = new Size(RowWidth, RowHeight);
                cmbField.DropDownStyle = cmbCompare.DropDownStyle = cmbLogic.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (IDbField field in table.Fields)
                    cmbField.Items.Add(field.Name);
                cmbField.SelectedIndex = 0;
                cmbField.SetBounds(0, 2, 200, 21);
                cmbCompare.Items.AddRange(Compares);
                cmbCompare.SetBounds(204, 2, 50, 21);
                txtValue.SetBounds(258, 2, 240, 21);
                txtValue.Click += delegate { owner.ValuesClick(this); };
                txtValue.TextChanged += delegate { if (!_isSetting) _values = txtValue.Text; };
                cmbLogic.Items.AddRange(new object[] { "AND", "OR" });
                cmbLogic.SetBounds(502, 2, 64, 21);
                btnRemove.Text = "X";
                btnRemove.SetBounds(570, 1, 24, 22);
                btnRemove.Click += delegate { owner.RemoveRow(this); };
                Controls.AddRange(new Control[] { cmbField, cmbCompare, txtValue, cmbLogic, btnRemove });
            }

            public IDbField Field
            {
                get
                {
                    foreach (IDbField field in _table.Fields)
                        if (field.Name == (string)cmbField.SelectedItem)
                            return field;
                    return null;
                }
            }

            public string Values
            {
                get { return _values; }
            }

            public string ValuesDisplay
            {
                get { return txtValue.Text; }
            }

            public void SetValues(string values, string display)
            {
                _isSetting = true;
                _values = values ?? string.Empty;
                txtValue.Text = display ?? string.Empty;
                _isSetting = false;
            }
        }
    }
}
