/*
 * One row of a skin editor. For the option named by Text, the user chooses whether to use a PNG
 * image and, only when an image is used, whether to also apply a CSS class. LoadOption and the
 * property setters change state under the _IsLoading flag so no notification goes out. User
 * actions, such as ticking a checkbox, picking a file or editing the class in frmClassEditor,
 * raise OnSkinChanged so a listener can refresh its preview. RefreshControls makes the class
 * checkbox and link follow the image checkbox.
 */
using System;

namespace DesignSkinEditor.Views {
    public class ucSkinItemOption : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblOption;
        private System.Windows.Forms.CheckBox chkImg;
        private System.Windows.Forms.LinkLabel lnkImg;
        private System.Windows.Forms.CheckBox chkClass;
        private System.Windows.Forms.LinkLabel lnkClass;

        /// <summary>
        /// Starts true, so ticking a checkbox before LoadOption has finished raises no SkinChanged.
        /// </summary>
        private bool _IsLoading = true;
        private string _ImagePath = string.Empty;
        private string _ClassDef = string.Empty;
        /// <summary>
        /// The empty handler lets RefreshPreview invoke the delegate without a null check.
        /// </summary>
        private EventHandler _SkinChanged = new EventHandler(delegate(object c, EventArgs e) {});

        public ucSkinItemOption() {
            InitializeComponent();
        }

        /// <summary>
        /// The flag is set first because assigning Checked raises CheckedChanged, which calls
        /// RefreshControls, and that must not raise SkinChanged while loading. Hidden checkboxes
        /// still receive the values.
        /// </summary>
        public void LoadOption(bool UseImage, string ImgPath, bool UseClass, string ClassDefinition, bool IsCheckboxesVisible) {
            // Set flag
            this._IsLoading = true;

            // Update settings
            chkImg.Checked = UseImage;
            _ImagePath = ImgPath;
            chkClass.Checked = UseClass;
            _ClassDef = ClassDefinition;
            chkImg.Visible = IsCheckboxesVisible;
            chkClass.Visible = IsCheckboxesVisible;

            // Update UI
            this.RefreshControls();

            // Clear flag
            this._IsLoading = false;
        }

        private void RefreshControls() {
            lnkImg.Enabled = chkImg.Checked;
            chkClass.Enabled = chkImg.Checked;
            // Unchecking the image forces the class off. That change raises
            // chkClass_CheckedChanged, which runs RefreshControls again before this call goes on.
            if (!chkImg.Checked) chkClass.Checked = false;
            lnkClass.Enabled = chkClass.Checked;
            
            // Enabled states are updated even while loading. Only the notification is skipped.
            if (this._IsLoading) return;
            this.RefreshPreview();
        }

        private void RefreshPreview() {
            this._SkinChanged(this, new EventArgs());
        }

        public bool UseImage {
            get { return chkImg.Checked; }
            set {
                // Holding the flag lets the CheckedChanged handler update enabled states without
                // raising SkinChanged. The flag is left false afterwards.
                this._IsLoading = true;
                chkImg.Checked = value;
                this._IsLoading = false;
            }
        }

        public string ImagePath {
            get { return _ImagePath; }
            set {
                this._IsLoading = true;
                _ImagePath = value;
                this._IsLoading = false;
            }
        }

        public bool UseClass {
            get { return chkClass.Checked; }
            set {
                this._IsLoading = true;
                chkClass.Checked = value;
                this._IsLoading = false;
            }
        }

        public string ClassDefinition {
            get { return _ClassDef; }
            set {
                this._IsLoading = true;
                _ClassDef = value;
                this._IsLoading = false;
            }
        }

        public override string Text {
            get { return base.Text; }
            set {
                // Mirrors the text into the bold label shown at the left of the row.
                lblOption.Text = value;
                base.Text = value;
            }
        }

        private void chkImg_CheckedChanged(object sender, EventArgs e) {
            this.RefreshControls();
        }

        private void lnkImg_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            using (System.Windows.Forms.OpenFileDialog op = new System.Windows.Forms.OpenFileDialog()) {
                op.Filter = "Image files (.png)|*.png";
                op.CheckFileExists = true;
                // Cancel leaves the path unchanged and raises nothing. OK raises SkinChanged even
                // when the same file is chosen again.
                if (op.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;

                _ImagePath = op.FileName;
            }

            this.RefreshPreview();
        }

        private void chkClass_CheckedChanged(object sender, EventArgs e) {
            this.RefreshControls();
        }

        private void lnkClass_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            using (frmClassEditor f = new frmClassEditor(this._ClassDef)) {
                f.ShowDialog();
                // Returns on cancel or when the code is identical, so SkinChanged is raised only
                // for a different CSS string. The using block disposes the form on every path.
                if (f.WasCancelled) return;
                string NewCSS = f.GetCSSCode();
                if (NewCSS == this._ClassDef) return;

                this._ClassDef = NewCSS;

                this.RefreshPreview();
            }
        }

        public event EventHandler OnSkinChanged {
            add { this._SkinChanged += value; }
            remove { this._SkinChanged -= value; }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and connects the two checkbox and two link handlers.
        /// </summary>
        private void InitializeComponent() {
            this.lblOption = new System.Windows.Forms.Label();
            this.chkImg = new System.Windows.Forms.CheckBox();
            this.lnkImg = new System.Windows.Forms.LinkLabel();
            this.chkClass = new System.Windows.Forms.CheckBox();
            this.lnkClass = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblOption
            // 
            this.lblOption.AutoSize = true;
            this.lblOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOption.Location = new System.Drawing.Point(3, 3);
            this.lblOption.Name = "lblOption";
            this.lblOption.Size = new System.Drawing.Size(25, 13);
            this.lblOption.TabIndex = 0;
            this.lblOption.Text = "ON";
            // 
            // chkImg
            // 
            this.chkImg.AutoSize = true;
            this.chkImg.Location = new System.Drawing.Point(78, 3);
            this.chkImg.Name = "chkImg";
            this.chkImg.Size = new System.Drawing.Size(15, 14);
            this.chkImg.TabIndex = 1;
            this.chkImg.UseVisualStyleBackColor = true;
            this.chkImg.CheckedChanged += new System.EventHandler(this.chkImg_CheckedChanged);
            // 
            // lnkImg
            // 
            this.lnkImg.AutoSize = true;
            this.lnkImg.Location = new System.Drawing.Point(99, 4);
            this.lnkImg.Name = "lnkImg";
            this.lnkImg.Size = new System.Drawing.Size(79, 13);
            this.lnkImg.TabIndex = 2;
            this.lnkImg.TabStop = true;
            this.lnkImg.Text = "select a picture";
            this.lnkImg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkImg_LinkClicked);
            // 
            // chkClass
            // 
            this.chkClass.AutoSize = true;
            this.chkClass.Location = new System.Drawing.Point(207, 4);
            this.chkClass.Name = "chkClass";
            this.chkClass.Size = new System.Drawing.Size(15, 14);
            this.chkClass.TabIndex = 3;
            this.chkClass.UseVisualStyleBackColor = true;
            this.chkClass.CheckedChanged += new System.EventHandler(this.chkClass_CheckedChanged);
            // 
            // lnkClass
            // 
            this.lnkClass.AutoSize = true;
            this.lnkClass.Location = new System.Drawing.Point(228, 4);
            this.lnkClass.Name = "lnkClass";
            this.lnkClass.Size = new System.Drawing.Size(72, 13);
            this.lnkClass.TabIndex = 4;
            this.lnkClass.TabStop = true;
            this.lnkClass.Text = "edit CSS style";
            this.lnkClass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkClass_LinkClicked);
            // 
            // ucSkinItemOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkClass);
            this.Controls.Add(this.chkClass);
            this.Controls.Add(this.lnkImg);
            this.Controls.Add(this.chkImg);
            this.Controls.Add(this.lblOption);
            this.Name = "ucSkinItemOption";
            this.Size = new System.Drawing.Size(304, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
