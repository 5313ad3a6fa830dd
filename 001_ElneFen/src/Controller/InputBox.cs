/*
 * Shows a modal dialog with a prompt and a single text box, and returns the button that closed it
 * along with the text typed. Show builds the form, runs it with ShowDialog, and reads the text box
 * before the using block disposes the form. The constructor sets the title, prompt and default
 * text after TranslateForm has run on the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElneFen.Controller
{
    /// <summary>
    /// What the user answered to an InputBox: OK or Cancel, and the text.
    /// </summary>
    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public string Text;
    }

    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public class InputBox : Form
    {
        private Label lblPrompt;
        private TextBox txtValue;
        private Button btnOk;
        private Button btnCancel;

        private InputBox(string prompt, string title, string defaultValue)
        {
            InitializeComponent();
            Translations.TranslateForm(this);
            Text = title;
            lblPrompt.Text = prompt;
            txtValue.Text = defaultValue;
        }

        public static InputBoxResult Show(string prompt, string title, string defaultValue)
        {
            using (InputBox box = new InputBox(prompt, title, defaultValue))
            {
                InputBoxResult result = new InputBoxResult();
                // Enter and Escape close the dialog through AcceptButton and CancelButton, and the
                // buttons' DialogResult values become the return code. Closing the window any
                // other way gives Cancel.
                result.ReturnCode = box.ShowDialog();
                // This is read while the form is not yet disposed. The text comes back even when
                // the user cancelled, so callers must check ReturnCode first.
                result.Text = box.txtValue.Text;
                return result;
            }
        }

        private void InitializeComponent()
        {
            lblPrompt = new Label();
            txtValue = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblPrompt
            // 
            lblPrompt.AutoSize = true;
            lblPrompt.Location = new Point(12, 12);
            lblPrompt.Name = "lblPrompt";
            // 
            // txtValue
            // 
            txtValue.Location = new Point(12, 36);
            txtValue.Name = "txtValue";
            txtValue.Size = new Size(320, 20);
            txtValue.TabIndex = 0;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(176, 68);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(257, 68);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            // 
            // InputBox
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(344, 103);
            Controls.Add(lblPrompt);
            Controls.Add(txtValue);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
