/*
 * Lets the user choose which AskListe fields to export, build a filter with the SqlBuilder
 * control, and write the matching records to a file through the ISyvonixList passed to the
 * constructor. On load, the field checklist is filled first, and then the named filter library is
 * read from an XML file beside the executable (a default file with three entries is created if it
 * is missing). The _Library list and the combo box hold the same entries in the same order, so a
 * combo index is also a _Library index. Selecting an entry loads its XML into the builder. New,
 * Save, Delete and Rename edit _Library, and SaveLibrary rewrites the whole file. Ok asks for a
 * target path and passes the checked fields and the builder's SQL to _List.Export, whose progress
 * events update the status controls.
 */
using System;
using System.Data.OleDb;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using ElneFen.Controller;
using ElneFen.SyvonixDAL;


namespace ElneFen
{
	/// <summary>
	/// Description résumée de frmExports.
	/// </summary>
	public class frmExports : System.Windows.Forms.Form
	{
        #region Members

        /// <summary>
        /// The library file is looked up in, and written to, the application's base directory, not
        /// the user's profile.
        /// </summary>
        private const string LIBRARY_FILE_NAME = "ListerPredefinedExport.xml";
        /// <summary>
        /// Root element name, shared by the default file built in LoadPredefinedExport and the file
        /// rebuilt by SaveLibrary.
        /// </summary>
        private const string XML_ROOT = "PredefinedExport";
        /// <summary>
        /// Attribute read from each child of the root as the entry's display name; children without
        /// it are not loaded.
        /// </summary>
        private const string XML_ITEM_NAME = "Name";

        /// <summary>
        /// Each element is a ComboBoxItem whose Value is the entry's XmlNode, or null for a newly
        /// added entry with no conditions yet, and whose Text is the shown name.
        /// </summary>
        private System.Collections.ArrayList _Library = new ArrayList();
        #endregion

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblExportCode;
        private System.Windows.Forms.CheckedListBox lstFields;
        private System.Windows.Forms.LinkLabel lnkUnSelectAllFields;
        private System.Windows.Forms.LinkLabel lnkSelectAllFields;
        private System.Windows.Forms.CheckBox chkDisplaySyvonixFields;
        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblPbState;
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.ProgressBar pbState;
		private SqlConditionBuilder.SqlConditionBuilder SqlBuilder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSelectPredefinedExport;
        private System.Windows.Forms.ComboBox cmbPredefinedExport;
		private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnRename;
        private CheckBox chkExportCalls;

        private ISyvonixList _List;

        /// <summary>
        /// Set by btnNew_Click once it adds an entry with a null node. It is cleared by the next
        /// New click, which commits or drops that entry, or by SaveLibrary.
        /// </summary>
        private bool _isNew;
		
        public frmExports(ISyvonixList List)
        {
            InitializeComponent();
            Translations.TranslateForm(this);
            // Runs after TranslateForm so that the unselect link sits 10 pixels right of the
            // auto-sized, translated select link.
            lnkUnSelectAllFields.Left = lnkSelectAllFields.Left + lnkSelectAllFields.Width + 10;
            _List = List;
            // Export reports its progress through this handler, which drives the status label and
            // progress bar.
            _List.Progress += new OnProgress(_List_Progress);
            // The builder is bound to the AskListe table before the values-click hook is attached.
            SqlBuilder.Init(_List.Database["AskListe"]);
            SqlBuilder.OnValuesClick += new SqlConditionBuilder.ValuesClickHandler(SqlBuilder_OnValuesClick);
        }

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExports));
            this.lstFields = new System.Windows.Forms.CheckedListBox();
            this.lblExportCode = new System.Windows.Forms.Label();
            this.chkDisplaySyvonixFields = new System.Windows.Forms.CheckBox();
            this.lnkUnSelectAllFields = new System.Windows.Forms.LinkLabel();
            this.lnkSelectAllFields = new System.Windows.Forms.LinkLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblPbState = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.pbState = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SqlBuilder = new SqlConditionBuilder.SqlConditionBuilder();
            this.lblSelectPredefinedExport = new System.Windows.Forms.Label();
            this.cmbPredefinedExport = new System.Windows.Forms.ComboBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.chkExportCalls = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstFields
            // 
            this.lstFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstFields.FormattingEnabled = true;
            this.lstFields.Location = new System.Drawing.Point(12, 7);
            this.lstFields.Name = "lstFields";
            this.lstFields.Size = new System.Drawing.Size(250, 424);
            this.lstFields.TabIndex = 3;
            // 
            // lblExportCode
            // 
            this.lblExportCode.AutoSize = true;
            this.lblExportCode.Location = new System.Drawing.Point(190, 121);
            this.lblExportCode.Name = "lblExportCode";
            this.lblExportCode.Size = new System.Drawing.Size(82, 13);
            this.lblExportCode.TabIndex = 4;
            this.lblExportCode.Text = "Export by State:";
            // 
            // chkDisplaySyvonixFields
            // 
            this.chkDisplaySyvonixFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplaySyvonixFields.AutoSize = true;
            this.chkDisplaySyvonixFields.Location = new System.Drawing.Point(16, 475);
            this.chkDisplaySyvonixFields.Name = "chkDisplaySyvonixFields";
            this.chkDisplaySyvonixFields.Size = new System.Drawing.Size(122, 17);
            this.chkDisplaySyvonixFields.TabIndex = 6;
            this.chkDisplaySyvonixFields.Text = "Display system fields";
            this.chkDisplaySyvonixFields.UseVisualStyleBackColor = true;
            this.chkDisplaySyvonixFields.CheckedChanged += new System.EventHandler(this.chkDisplaySyvonixFields_CheckedChanged);
            // 
            // lnkUnSelectAllFields
            // 
            this.lnkUnSelectAllFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkUnSelectAllFields.AutoSize = true;
            this.lnkUnSelectAllFields.Location = new System.Drawing.Point(76, 447);
            this.lnkUnSelectAllFields.Name = "lnkUnSelectAllFields";
            this.lnkUnSelectAllFields.Size = new System.Drawing.Size(62, 13);
            this.lnkUnSelectAllFields.TabIndex = 5;
            this.lnkUnSelectAllFields.TabStop = true;
            this.lnkUnSelectAllFields.Text = "Unselect all";
            this.lnkUnSelectAllFields.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUnSelectAllFields_LinkClicked);
            // 
            // lnkSelectAllFields
            // 
            this.lnkSelectAllFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkSelectAllFields.AutoSize = true;
            this.lnkSelectAllFields.Location = new System.Drawing.Point(17, 447);
            this.lnkSelectAllFields.Name = "lnkSelectAllFields";
            this.lnkSelectAllFields.Size = new System.Drawing.Size(50, 13);
            this.lnkSelectAllFields.TabIndex = 4;
            this.lnkSelectAllFields.TabStop = true;
            this.lnkSelectAllFields.Text = "Select all";
            this.lnkSelectAllFields.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelectAllFields_LinkClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(964, 511);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(872, 511);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblPbState
            // 
            this.lblPbState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPbState.AutoSize = true;
            this.lblPbState.Location = new System.Drawing.Point(166, 523);
            this.lblPbState.Name = "lblPbState";
            this.lblPbState.Size = new System.Drawing.Size(48, 13);
            this.lblPbState.TabIndex = 12;
            this.lblPbState.Text = "0% done";
            this.lblPbState.Visible = false;
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(7, 498);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(73, 13);
            this.lblState.TabIndex = 13;
            this.lblState.Text = "Process State";
            this.lblState.Visible = false;
            // 
            // pbState
            // 
            this.pbState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbState.Location = new System.Drawing.Point(12, 523);
            this.pbState.Name = "pbState";
            this.pbState.Size = new System.Drawing.Size(148, 13);
            this.pbState.TabIndex = 14;
            this.pbState.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.SqlBuilder);
            this.panel1.Location = new System.Drawing.Point(268, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(771, 419);
            this.panel1.TabIndex = 17;
            // 
            // SqlBuilder
            // 
            this.SqlBuilder.Location = new System.Drawing.Point(12, 13);
            this.SqlBuilder.Name = "SqlBuilder";
            this.SqlBuilder.Size = new System.Drawing.Size(395, 22);
            this.SqlBuilder.TabIndex = 15;
            // 
            // lblSelectPredefinedExport
            // 
            this.lblSelectPredefinedExport.AutoSize = true;
            this.lblSelectPredefinedExport.Location = new System.Drawing.Point(268, 12);
            this.lblSelectPredefinedExport.Name = "lblSelectPredefinedExport";
            this.lblSelectPredefinedExport.Size = new System.Drawing.Size(93, 13);
            this.lblSelectPredefinedExport.TabIndex = 21;
            this.lblSelectPredefinedExport.Text = "Predefined export:";
            // 
            // cmbPredefinedExport
            // 
            this.cmbPredefinedExport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPredefinedExport.FormattingEnabled = true;
            this.cmbPredefinedExport.Location = new System.Drawing.Point(379, 9);
            this.cmbPredefinedExport.Name = "cmbPredefinedExport";
            this.cmbPredefinedExport.Size = new System.Drawing.Size(422, 21);
            this.cmbPredefinedExport.TabIndex = 22;
            // 
            // btnNew
            // 
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.Location = new System.Drawing.Point(808, 9);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(29, 23);
            this.btnNew.TabIndex = 23;
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(866, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(29, 23);
            this.btnSave.TabIndex = 24;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(895, 9);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(29, 23);
            this.btnDelete.TabIndex = 25;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRename
            // 
            this.btnRename.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRename.Image = ((System.Drawing.Image)(resources.GetObject("btnRename.Image")));
            this.btnRename.Location = new System.Drawing.Point(837, 9);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(29, 23);
            this.btnRename.TabIndex = 26;
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // chkExportCalls
            // 
            this.chkExportCalls.AutoSize = true;
            this.chkExportCalls.Location = new System.Drawing.Point(271, 467);
            this.chkExportCalls.Name = "chkExportCalls";
            this.chkExportCalls.Size = new System.Drawing.Size(257, 17);
            this.chkExportCalls.TabIndex = 27;
            this.chkExportCalls.Text = "Export calls (only available when export to list file)";
            this.chkExportCalls.UseVisualStyleBackColor = true;
            // 
            // frmExports
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1051, 546);
            this.Controls.Add(this.chkExportCalls);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.cmbPredefinedExport);
            this.Controls.Add(this.lblSelectPredefinedExport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkDisplaySyvonixFields);
            this.Controls.Add(this.lnkUnSelectAllFields);
            this.Controls.Add(this.pbState);
            this.Controls.Add(this.lnkSelectAllFields);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.lblPbState);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExports";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export List";
            this.Load += new System.EventHandler(this.frmExports_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private void frmExports_Load(object sender, EventArgs e)
        {
            // Fields are loaded before the library; neither step depends on the other's result.
            LoadFields();
            LoadPredefinedExport();
        }
        /// <summary>
        /// Ensures the library file exists, parses it into _Library, shows the entries with none
        /// selected, and only then starts listening for selection changes.
        /// </summary>
        private void LoadPredefinedExport()
        {
            string fileName = AppDomain.CurrentDomain.BaseDirectory + @"\" + LIBRARY_FILE_NAME;

            // The default library has three entries named from translations: one combining two
            // NULL result conditions with a zero call count, and two that test both result fields
            // against 0 with different Compare codes, joined by OR.
            if (!File.Exists(fileName))
            {
                string ItemNeverCall = Translations.t("ItemNeverCall");
                string ItemNoSuccess = Translations.t("ItemNoSuccess");
                string ItemSuccess = Translations.t("ItemSuccess");

                string xml = string.Format(
                    @"<" + XML_ROOT + @">" +
                        @"<SQLConditions Name=""{0}"">" +
                            @"<Conditions>" +									
                                @"<Condition><Field Name=""AskLastTelephonyResult"" Compare=""0"" Value=""NULL"" Display=""NULL"" /><Logic> AND </Logic></Condition>" +
                                @"<Condition><Field Name=""AskLastWebResult"" Compare=""0"" Value=""NULL"" Display=""NULL"" /><Logic> AND </Logic></Condition>" +
                                @"<Condition><Field Name=""AskCallCount"" Compare=""0"" Value=""0"" Display=""0"" /></Condition>" +
                            @"</Conditions>" +
                        @"</SQLConditions>" +
                        @"<SQLConditions Name=""{1}"">" +
                            @"<Conditions>" +
                                @"<Condition><Field Name=""AskLastTelephonyResult"" Compare=""0"" Value=""0"" Display=""{1}"" /><Logic> OR </Logic></Condition>" +
                                @"<Condition><Field Name=""AskLastWebResult"" Compare=""0"" Value=""0"" Display=""{1}"" /></Condition>" +
                            @"</Conditions>" +
                        @"</SQLConditions>" +
                        @"<SQLConditions Name=""{2}"">" +
                            @"<Conditions>" +
                                @"<Condition><Field Name=""AskLastTelephonyResult"" Compare=""1"" Value=""0"" Display=""{1}"" /><Logic> OR </Logic></Condition>" +
                                @"<Condition><Field Name=""AskLastWebResult"" Compare=""1"" Value=""0"" Display=""{1}"" /></Condition>" +
                            @"</Conditions>" +
                        @"</SQLConditions>" +
                    @"</" + XML_ROOT + @">"
                , ItemNeverCall, ItemSuccess, ItemNoSuccess);

                // The file is overwritten in UTF-8; the content is built by string formatting, so
                // the translated names go into attribute values as they are.
                StreamWriter sWriter = new StreamWriter(fileName, false, Encoding.UTF8); 
                sWriter.Write(xml);

                sWriter.Close();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            _Library = new ArrayList();
            // Only elements carrying a Name attribute become entries, and the whole node is kept
            // as the entry's value for later reloading into the builder.
            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
            {
                XmlNode node = doc.DocumentElement.ChildNodes[i];
                if (node.Attributes[XML_ITEM_NAME] != null)
                {
                    _Library.Add(new ElneFen.Controller.ComboBoxItem(node, node.Attributes[XML_ITEM_NAME].Value));
                }
            }

            // Nothing is selected here, and the change handler is attached afterwards, so filling
            // the combo does not clear or reload the builder.
            UpdateLibrary(false);

            cmbPredefinedExport.SelectedIndex = -1;
            cmbPredefinedExport.SelectedIndexChanged += new EventHandler(cmbPredefinedExport_SelectedIndexChanged);
        }
        /// <summary>
        /// Stores the builder's current conditions into the selected entry, under the combo text,
        /// and then rewrites the file. The file is written even when nothing is selected.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex != -1)
            {
                XmlDocument doc = new XmlDocument();

                string xml = SqlBuilder.ToXml(cmbPredefinedExport.Text);
                // If the builder returns an empty string, the entry keeps its previous node
                // unchanged.
                if (xml != string.Empty)
                {
                    doc.LoadXml(xml);
                    _Library[cmbPredefinedExport.SelectedIndex] = new ElneFen.Controller.ComboBoxItem(doc.DocumentElement, cmbPredefinedExport.Text);
                }
            }

            SaveLibrary();
        }
        /// <summary>
        /// Adds a named entry with no conditions and selects it. Before that, it commits any entry
        /// still pending from an earlier New click.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // Relies on the selected entry being the pending one. If the builder yields no XML,
            // the entry is removed; otherwise its null node is replaced by the builder's XML.
            if (_isNew)
            {
                XmlDocument doc = new XmlDocument();
                string xml = SqlBuilder.ToXml(cmbPredefinedExport.Text);
                if (xml == string.Empty)
                {
                    _Library.RemoveAt(cmbPredefinedExport.SelectedIndex);
                    UpdateLibrary(false);
                }
                else
                {
                    doc.LoadXml(xml);
                    _Library[cmbPredefinedExport.SelectedIndex] = new ElneFen.Controller.ComboBoxItem(doc.DocumentElement, cmbPredefinedExport.Text);
                }
                _isNew = false;
            }

            InputBoxResult result = InputBox.Show(Translations.t("MsgNameOfItem"), Translations.t("TitleNameOfItem"), Translations.t("TxtNew"));
            // A cancelled prompt or an empty name stops here. A pending entry committed above
            // stays committed in memory but is not written to the file.
            if (result.ReturnCode != DialogResult.OK || result.Text == string.Empty)
                return;

            string name = result.Text;

            _Library.Add(new ElneFen.Controller.ComboBoxItem(null, name));
            // Selecting the new last item fires SelectedIndexChanged; because its Value is null,
            // the builder is left cleared for the new conditions.
            UpdateLibrary(true);

            _isNew = true;
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex == -1)
                return;

            // Only the in-memory entry is removed here; SaveLibrary then writes the remaining
            // entries to disk.
            _Library.RemoveAt(cmbPredefinedExport.SelectedIndex);

            UpdateLibrary(true);
            SaveLibrary();
        }
        /// <summary>
        /// Renames the selected entry in memory only; the file changes on the next save.
        /// </summary>
        private void btnRename_Click(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex == -1)
                return;

            InputBoxResult result = InputBox.Show(Translations.t("MsgNameOfItem"), Translations.t("TitleNameOfItem"), cmbPredefinedExport.Text);
            if (result.ReturnCode != DialogResult.OK || result.Text == string.Empty)
                return;

            ((ElneFen.Controller.ComboBoxItem)_Library[cmbPredefinedExport.SelectedIndex]).Text = result.Text;

            // Rebuilding the combo resets its selection, and restoring the index fires
            // SelectedIndexChanged. The builder is therefore reloaded from the stored node, and
            // any unsaved edits are replaced.
            int index = cmbPredefinedExport.SelectedIndex;
            UpdateLibrary(false);
            cmbPredefinedExport.SelectedIndex = index;
        }

        /// <summary>
        /// Refills the combo from _Library in list order, which keeps combo indices equal to
        /// _Library indices.
        /// </summary>
        private void UpdateLibrary(bool SelectLast)
        {
            // DataSource is cleared first because Items cannot be modified while the combo is
            // data-bound.
            cmbPredefinedExport.DataSource = null;
            cmbPredefinedExport.Items.Clear();

            cmbPredefinedExport.ValueMember = "Value";
            cmbPredefinedExport.DisplayMember = "Text";

            for (int i = 0; i < _Library.Count; i++)
            {
                cmbPredefinedExport.Items.Add(_Library[i]);
            }

            // With SelectLast and an empty library, the index becomes -1, which means no
            // selection.
            if(SelectLast == true)
                cmbPredefinedExport.SelectedIndex = cmbPredefinedExport.Items.Count - 1;
        }
        /// <summary>
        /// Rebuilds the file from scratch as the root element wrapping the OuterXml of every
        /// entry's node.
        /// </summary>
        private void SaveLibrary()
        {
            string xml = @"<" + XML_ROOT + @">";

            int i;
            for (i = 0; i < _Library.Count; i++)
            {
                XmlNode node = (XmlNode)((ElneFen.Controller.ComboBoxItem)_Library[i]).Value;
                // Entries with a null node, such as a new entry never saved with conditions, stay
                // in the combo but are left out of the file.
                if (node != null)
                    xml += node.OuterXml;
            }

            xml += @"</" + XML_ROOT + @">";

            string fileName = AppDomain.CurrentDomain.BaseDirectory + @"\" + LIBRARY_FILE_NAME;
            StreamWriter sWriter = new StreamWriter(fileName, false, Encoding.UTF8);
            sWriter.Write(xml);

            sWriter.Close();

            // After a save, a pending new entry is no longer treated as pending, so a later New
            // click will not commit or remove it.
            _isNew = false;
        }
        private void cmbPredefinedExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The builder is cleared first, so both the no-selection case and a null node leave it
            // empty.
            SqlBuilder.Clear();

            if (cmbPredefinedExport.SelectedIndex == -1)
                return;

            object val = ((ElneFen.Controller.ComboBoxItem)cmbPredefinedExport.Items[cmbPredefinedExport.SelectedIndex]).Value;
            if (val == null)
                return;

            XmlNode node = (XmlNode)val;

            SqlBuilder.FromXml(node);
        }
        /// <summary>
        /// Replaces the builder's value picking for the two result fields with the result-code
        /// dialog, choosing the telephony or web code set by field name.
        /// </summary>
        private void SqlBuilder_OnValuesClick(object sender, ref SqlConditionBuilder.ValuesClickEvent e)
        {
            if (e.CurrentField.Name == "AskLastTelephonyResult" || e.CurrentField.Name == "AskLastWebResult")
            {
                eStateType stateType = (e.CurrentField.Name == "AskLastTelephonyResult") ? eStateType.Telephony : eStateType.Web;
                // Propagation is stopped for these fields even if the dialog is closed without
                // changes; the values are then left as they were.
                e.StopPropagation = true;

                using (frmResultCodes frm = new frmResultCodes(e.Values, stateType))
                {
                    frm.ShowDialog(this);

                    if (!frm.WasModified)
                        return;

                    e.Values = frm.GetSelectedResultsCodes();
                    e.ValuesDisplay = frm.GetSelectedResultDisplayNames();
                }
            }
        }

        /// <summary>
        /// Rebuilds the checklist while keeping each field's checked state. Fields not shown before
        /// default to checked.
        /// </summary>
        private void LoadFields()
        {
            Hashtable selection = new Hashtable();
            if (lstFields.Items.Count > 0)
            {
                for (int i = 0; i < lstFields.Items.Count; i++)
                {
                    // Items are the field name strings, so the table is keyed by name and can be
                    // matched against field.Name below.
                    selection.Add(lstFields.Items[i], lstFields.GetItemChecked(i));
                }
            }

            lstFields.Items.Clear();

            IDbFieldCollection fields = _List.Database["AskListe"].Fields;
            IDbFieldCollection askFields = ListFactory.GetListStructure()["AskListe"].Fields;

            foreach (IDbField field in fields)
            {
                // Unless system fields are shown, only fields absent from the standard list
                // structure are listed, plus AskInterview, AskTelephone and AskEmail.
                if (chkDisplaySyvonixFields.Checked || ((askFields.ContainsKey(field.Name) == false || field.Name == "AskInterview" || field.Name == "AskTelephone" || field.Name == "AskEmail")))
                {
                    bool selected = true;
                    if (selection.ContainsKey(field.Name))
                        selected = (bool)selection[field.Name];

                    lstFields.Items.Add(field.Name, selected);
                }
            }
        }

        private void chkDisplaySyvonixFields_CheckedChanged(object sender, EventArgs e)
        {
            LoadFields();
        }

        /// <summary>
        /// Export runs on the UI thread from btnOk_Click, so Update() forces a repaint for each
        /// progress step. The percentage must lie within the bar's default 0–100 range, or setting
        /// Value throws.
        /// </summary>
        private void _List_Progress(object sender, EventProgressArgs e)
        {
            lblState.Text = e.Text;
            pbState.Value = e.Percentage;
            lblPbState.Text = e.Percentage + Translations.t("StatePrctDone");
            Update();
        }

        private void lnkSelectAllFields_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllFieldsValues(true);
        }

        private void lnkUnSelectAllFields_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAllFieldsValues(false);
        }

        private void SetAllFieldsValues(bool Value)
        {
            for (int i = 0; i < lstFields.Items.Count; i++)
            {
                lstFields.SetItemChecked(i, Value);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks for the target file, shows the status controls, and exports the checked fields
        /// using the builder's row and count queries.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileExport = new SaveFileDialog();
            saveFileExport.AddExtension = true;
            saveFileExport.Filter = Translations.t("FilterExport");
            saveFileExport.DefaultExt = ".lst";
            DialogResult result = saveFileExport.ShowDialog();

            if (result != DialogResult.OK)
                return;

            lblState.Text = Translations.t("StatePrepareExport");
            lblState.Visible = true;
            pbState.Value = 0;
            pbState.Visible = true;
            lblPbState.Text = "0" + Translations.t("StatePrctDone");
            lblPbState.Visible = true;

            string fileName = saveFileExport.FileName;

            ArrayList values = new ArrayList();
            // Checked field names are passed in their display order.
            foreach (object value in lstFields.CheckedItems)
            {
                values.Add(value.ToString());
            }

            // On failure, the error message is shown and the form stays open so the user can
            // retry; on success, the form closes.
            if (_List.Export(fileName, values, SqlBuilder.GetSQLSelect(), SqlBuilder.GetSQLSelectCount(), chkExportCalls.Checked, false) == false)
            {
                pbState.Visible = false;
                lblPbState.Visible = false;
                MessageBox.Show(_List.LastException.Message);
                return;
            }

            Close();
        }
	}
}
