using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesignSkinEditor.Views
{
	partial class frmMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
        private Label lblSkins;
        private ListBox lstSkins;
        private Button btnOpen;
        private Label lblName;
        private TextBox txtName;
        private Button btnNew;
        private Button btnSave;
        private Button btnDelete;
        private Button btnPreview;
        private Button btnSettings;
        private GroupBox grpSingle;
        private GroupBox grpMultiple;
        private ucSkinItemOption ucSingleOn;
        private ucSkinItemOption ucSingleOff;
        private ucSkinItemOption ucSingleOver;
        private ucSkinItemOption ucSinglePress;
        private ucSkinItemOption ucMultipleOn;
        private ucSkinItemOption ucMultipleOff;
        private ucSkinItemOption ucMultipleOver;
        private ucSkinItemOption ucMultiplePress;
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
            this.lblSkins = new System.Windows.Forms.Label();
            this.lstSkins = new System.Windows.Forms.ListBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.grpSingle = new System.Windows.Forms.GroupBox();
            this.grpMultiple = new System.Windows.Forms.GroupBox();
            this.ucSingleOn = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucSingleOff = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucSingleOver = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucSinglePress = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucMultipleOn = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucMultipleOff = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucMultipleOver = new DesignSkinEditor.Views.ucSkinItemOption();
            this.ucMultiplePress = new DesignSkinEditor.Views.ucSkinItemOption();
            this.grpSingle.SuspendLayout();
            this.grpMultiple.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSkins
            // 
            this.lblSkins.AutoSize = true;
            this.lblSkins.Location = new System.Drawing.Point(12, 15);
            this.lblSkins.Name = "lblSkins";
            this.lblSkins.Size = new System.Drawing.Size(67, 13);
            this.lblSkins.TabIndex = 0;
            this.lblSkins.Text = "Saved skins:";
            // 
            // lstSkins
            // 
            this.lstSkins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lstSkins.FormattingEnabled = true;
            this.lstSkins.Location = new System.Drawing.Point(12, 38);
            this.lstSkins.Name = "lstSkins";
            this.lstSkins.Size = new System.Drawing.Size(160, 277);
            this.lstSkins.TabIndex = 1;
            this.lstSkins.DoubleClick += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpen.Location = new System.Drawing.Point(12, 330);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(190, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 11;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(240, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(324, 20);
            this.txtName.TabIndex = 3;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(190, 38);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 4;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(271, 38);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(352, 38);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(433, 38);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 23);
            this.btnPreview.TabIndex = 7;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(489, 330);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSettings.TabIndex = 10;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // grpSingle
            // 
            this.grpSingle.Controls.Add(this.ucSingleOn);
            this.grpSingle.Controls.Add(this.ucSingleOff);
            this.grpSingle.Controls.Add(this.ucSingleOver);
            this.grpSingle.Controls.Add(this.ucSinglePress);
            this.grpSingle.Location = new System.Drawing.Point(190, 72);
            this.grpSingle.Name = "grpSingle";
            this.grpSingle.Size = new System.Drawing.Size(374, 122);
            this.grpSingle.TabIndex = 8;
            this.grpSingle.TabStop = false;
            this.grpSingle.Text = "Single (image, class)";
            // 
            // ucSingleOn
            // 
            this.ucSingleOn.Location = new System.Drawing.Point(6, 19);
            this.ucSingleOn.Name = "ucSingleOn";
            this.ucSingleOn.Size = new System.Drawing.Size(360, 21);
            this.ucSingleOn.TabIndex = 0;
            this.ucSingleOn.Text = "ON";
            this.ucSingleOn.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucSingleOff
            // 
            this.ucSingleOff.Location = new System.Drawing.Point(6, 44);
            this.ucSingleOff.Name = "ucSingleOff";
            this.ucSingleOff.Size = new System.Drawing.Size(360, 21);
            this.ucSingleOff.TabIndex = 1;
            this.ucSingleOff.Text = "OFF";
            this.ucSingleOff.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucSingleOver
            // 
            this.ucSingleOver.Location = new System.Drawing.Point(6, 69);
            this.ucSingleOver.Name = "ucSingleOver";
            this.ucSingleOver.Size = new System.Drawing.Size(360, 21);
            this.ucSingleOver.TabIndex = 2;
            this.ucSingleOver.Text = "OVER";
            this.ucSingleOver.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucSinglePress
            // 
            this.ucSinglePress.Location = new System.Drawing.Point(6, 94);
            this.ucSinglePress.Name = "ucSinglePress";
            this.ucSinglePress.Size = new System.Drawing.Size(360, 21);
            this.ucSinglePress.TabIndex = 3;
            this.ucSinglePress.Text = "PRESS";
            this.ucSinglePress.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // grpMultiple
            // 
            this.grpMultiple.Controls.Add(this.ucMultipleOn);
            this.grpMultiple.Controls.Add(this.ucMultipleOff);
            this.grpMultiple.Controls.Add(this.ucMultipleOver);
            this.grpMultiple.Controls.Add(this.ucMultiplePress);
            this.grpMultiple.Location = new System.Drawing.Point(190, 200);
            this.grpMultiple.Name = "grpMultiple";
            this.grpMultiple.Size = new System.Drawing.Size(374, 122);
            this.grpMultiple.TabIndex = 9;
            this.grpMultiple.TabStop = false;
            this.grpMultiple.Text = "Multiple (image, class)";
            // 
            // ucMultipleOn
            // 
            this.ucMultipleOn.Location = new System.Drawing.Point(6, 19);
            this.ucMultipleOn.Name = "ucMultipleOn";
            this.ucMultipleOn.Size = new System.Drawing.Size(360, 21);
            this.ucMultipleOn.TabIndex = 0;
            this.ucMultipleOn.Text = "ON";
            this.ucMultipleOn.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucMultipleOff
            // 
            this.ucMultipleOff.Location = new System.Drawing.Point(6, 44);
            this.ucMultipleOff.Name = "ucMultipleOff";
            this.ucMultipleOff.Size = new System.Drawing.Size(360, 21);
            this.ucMultipleOff.TabIndex = 1;
            this.ucMultipleOff.Text = "OFF";
            this.ucMultipleOff.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucMultipleOver
            // 
            this.ucMultipleOver.Location = new System.Drawing.Point(6, 69);
            this.ucMultipleOver.Name = "ucMultipleOver";
            this.ucMultipleOver.Size = new System.Drawing.Size(360, 21);
            this.ucMultipleOver.TabIndex = 2;
            this.ucMultipleOver.Text = "OVER";
            this.ucMultipleOver.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // ucMultiplePress
            // 
            this.ucMultiplePress.Location = new System.Drawing.Point(6, 94);
            this.ucMultiplePress.Name = "ucMultiplePress";
            this.ucMultiplePress.Size = new System.Drawing.Size(360, 21);
            this.ucMultiplePress.TabIndex = 3;
            this.ucMultiplePress.Text = "PRESS";
            this.ucMultiplePress.OnSkinChanged += new System.EventHandler(this.Option_OnSkinChanged);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 365);
            this.Controls.Add(this.grpMultiple);
            this.Controls.Add(this.grpSingle);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lstSkins);
            this.Controls.Add(this.lblSkins);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Skin Editor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.grpSingle.ResumeLayout(false);
            this.grpMultiple.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
	}
}
