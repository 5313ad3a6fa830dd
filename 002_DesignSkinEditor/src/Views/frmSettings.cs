using System;
using System.Windows.Forms;
using DesignSkinEditor.Models;

namespace DesignSkinEditor.Views
{
	/// <summary>
	/// Edits the settings. OK keeps them only when they can be saved; otherwise the reason is
	/// shown, the old values stay and the dialog stays open.
	/// </summary>
	public partial class frmSettings : Form
	{
		public frmSettings()
		{
			InitializeComponent();
            Settings oSettings = Settings.GetInstance();
            txtScriptsPath.Text = oSettings[Settings.SCRIPTS_PATH];
            chkSameCssClasses.Checked = oSettings[Settings.SAME_CSS_CLASSES] == bool.TrueString;
            chkBackupSkinBeforeDeletion.Checked = oSettings[Settings.BACKUP_SKIN_BEFORE_DELETION] == bool.TrueString;
		}

        private void btnOk_Click(object sender, EventArgs e)
        {
            Settings oSettings = Settings.GetInstance();
            oSettings.BeginTransaction();
            oSettings[Settings.SCRIPTS_PATH] = txtScriptsPath.Text;
            oSettings[Settings.SAME_CSS_CLASSES] = chkSameCssClasses.Checked.ToString();
            oSettings[Settings.BACKUP_SKIN_BEFORE_DELETION] = chkBackupSkinBeforeDeletion.Checked.ToString();
            if (!oSettings.Commit())
            {
                MessageBox.Show(this, oSettings.LastException.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
	}
}
