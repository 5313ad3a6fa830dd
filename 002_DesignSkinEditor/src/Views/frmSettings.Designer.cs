using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesignSkinEditor.Views
{
	partial class frmSettings : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
        private Label lblScriptsPath;
        private TextBox txtScriptsPath;
        private CheckBox chkSameCssClasses;
        private CheckBox chkBackupSkinBeforeDeletion;
        private Button btnOk;
        private Button btnCancel;
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblScriptsPath = new System.Windows.Forms.Label();
            this.txtScriptsPath = new System.Windows.Forms.TextBox();
            this.chkSameCssClasses = new System.Windows.Forms.CheckBox();
            this.chkBackupSkinBeforeDeletion = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblScriptsPath
            // 
            this.lblScriptsPath.AutoSize = true;
            this.lblScriptsPath.Location = new System.Drawing.Point(12, 15);
            this.lblScriptsPath.Name = "lblScriptsPath";
            this.lblScriptsPath.Size = new System.Drawing.Size(99, 13);
            this.lblScriptsPath.TabIndex = 0;
            this.lblScriptsPath.Text = "Scripts folder:";
            // 
            // txtScriptsPath
            // 
            this.txtScriptsPath.Location = new System.Drawing.Point(117, 12);
            this.txtScriptsPath.Name = "txtScriptsPath";
            this.txtScriptsPath.Size = new System.Drawing.Size(302, 20);
            this.txtScriptsPath.TabIndex = 1;
            // 
            // chkSameCssClasses
            // 
            this.chkSameCssClasses.AutoSize = true;
            this.chkSameCssClasses.Location = new System.Drawing.Point(15, 45);
            this.chkSameCssClasses.Name = "chkSameCssClasses";
            this.chkSameCssClasses.Size = new System.Drawing.Size(260, 17);
            this.chkSameCssClasses.TabIndex = 2;
            this.chkSameCssClasses.Text = "Same CSS classes for single and multiple";
            this.chkSameCssClasses.UseVisualStyleBackColor = true;
            // 
            // chkBackupSkinBeforeDeletion
            // 
            this.chkBackupSkinBeforeDeletion.AutoSize = true;
            this.chkBackupSkinBeforeDeletion.Location = new System.Drawing.Point(15, 68);
            this.chkBackupSkinBeforeDeletion.Name = "chkBackupSkinBeforeDeletion";
            this.chkBackupSkinBeforeDeletion.Size = new System.Drawing.Size(260, 17);
            this.chkBackupSkinBeforeDeletion.TabIndex = 3;
            this.chkBackupSkinBeforeDeletion.Text = "Back up a skin before deleting it";
            this.chkBackupSkinBeforeDeletion.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(263, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(344, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(431, 135);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkBackupSkinBeforeDeletion);
            this.Controls.Add(this.chkSameCssClasses);
            this.Controls.Add(this.txtScriptsPath);
            this.Controls.Add(this.lblScriptsPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
	}
}
