/*
 * Dialog that lists the fixed result names for telephony or web and checks each one whose code
 * appears in the incoming comma list. A code is the name's position in its array, written as text.
 * After the dialog closes, the caller reads the checked codes and names back, and uses WasModified
 * to learn whether OK closed it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ElneFen.Controller;

namespace ElneFen
{
    /// <summary>
    /// The kind of result codes: those of telephony calls or those of web interviews.
    /// </summary>
    public enum eStateType
    {
        Telephony,
        Web
    }

    /// <summary>
    /// Picks result codes of one kind. The codes come in and go out as a comma list, with their
    /// names for display.
    /// </summary>
    public class frmResultCodes : Form
    {
        /// <summary>
        /// The array position is the code: Busy is 2 in the telephony list, and Success is 0 in
        /// both lists.
        /// </summary>
        private static readonly string[] TelephonyResults = new string[] { "Success", "No answer", "Busy", "Answering machine", "Wrong number", "Refusal", "Call back" };
        private static readonly string[] WebResults = new string[] { "Success", "Not started", "Partial", "Screened out", "Quota full" };

        private CheckedListBox lstResults;
        private Button btnOk;
        private Button btnCancel;
        private bool _wasModified;

        public frmResultCodes(string values, eStateType stateType)
        {
            InitializeComponent();
            Translations.TranslateForm(this);

            // A null value is treated as empty text, whose single empty entry matches no code.
            // Entries must match exactly, so " 2" with a leading space does not check Busy.
            ArrayList selected = new ArrayList((values ?? string.Empty).Split(','));
            string[] names = stateType == eStateType.Telephony ? TelephonyResults : WebResults;
            for (int code = 0; code < names.Length; code++)
            {
                // Each item carries its code as the value and its name as the text, which are what
                // the two getters read back.
                lstResults.Items.Add(new ComboBoxItem(code.ToString(), names[code]), selected.Contains(code.ToString()));
            }
        }

        /// <summary>
        /// True once the user has confirmed the choice with OK.
        /// </summary>
        public bool WasModified
        {
            get { return _wasModified; }
        }

        public string GetSelectedResultsCodes()
        {
            ArrayList codes = new ArrayList();
            foreach (ComboBoxItem item in lstResults.CheckedItems)
                codes.Add(item.Value);
            // Codes come out in list order, not in the order they were checked, so Busy and
            // Success give "0,2". Nothing checked gives empty text.
            return string.Join(",", (string[])codes.ToArray(typeof(string)));
        }

        public string GetSelectedResultDisplayNames()
        {
            ArrayList names = new ArrayList();
            foreach (ComboBoxItem item in lstResults.CheckedItems)
                names.Add(item.Text);
            return string.Join(", ", (string[])names.ToArray(typeof(string)));
        }

        /// <summary>
        /// OK has no DialogResult of its own, so closing here leaves the dialog's result as Cancel,
        /// and callers rely on this flag instead.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            _wasModified = true;
            Close();
        }

        private void InitializeComponent()
        {
            lstResults = new CheckedListBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lstResults
            // 
            lstResults.CheckOnClick = true;
            lstResults.FormattingEnabled = true;
            lstResults.Location = new Point(12, 12);
            lstResults.Name = "lstResults";
            lstResults.Size = new Size(260, 154);
            lstResults.TabIndex = 0;
            // 
            // btnOk
            // 
            btnOk.Location = new Point(116, 176);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            btnOk.Click += BtnOkClick;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(197, 176);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            // 
            // frmResultCodes
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 211);
            Controls.Add(lstResults);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmResultCodes";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Result codes";
            ResumeLayout(false);
        }
    }
}
