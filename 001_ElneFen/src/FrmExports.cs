/*
 * Lets the user pick which columns of the AskListe table to export, build a row filter in an
 * SqlConditionBuilder control, and write the result to a file through the ISyvonixList passed in.
 * Named filters are kept in an XML file next to the executable. LoadPredefinedExport reads that
 * file into _library, UpdateLibrary copies _library into the combo box, and SaveLibrary writes
 * _library back. New, Save, Rename and Delete all act on _library by the combo's selected index,
 * so _library and the combo items must stay in the same order. The list's Progress event drives
 * the status label and progress bar while Export runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml;
using ElneFen.SyvonixDAL;
using ElneFen.Controller;
using SqlConditionBuilder;

namespace ElneFen
{
	public class FrmExports : Form
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds ComboBoxItem entries whose Value is the XmlNode of saved conditions, or null for
        /// an entry that has been named but not yet filled.
        /// </summary>
        private ArrayList _library = new ArrayList();
        private const string LibraryFileName = "ListerPredefinedExport.xml";
        private const string XmlRoot = "PredefinedExport";
        private const string XmlItemName = "Name";
        private readonly ISyvonixList _list;
        /// <summary>
        /// Set after BtnNewClick adds an empty entry, so the next New click first stores or drops
        /// that entry; SaveLibrary clears it.
        /// </summary>
        private bool _isNew;
        private Label lblExportCode;
        private CheckedListBox lstFields;
        private LinkLabel lnkUnSelectAllFields;
        private LinkLabel lnkSelectAllFields;
        private CheckBox chkDisplaySyvonixFields;
        private Button btnCancel;
        private Button btnOk;
        private Label lblPbState;
        private Label lblState;
        private ProgressBar pbState;
        private SqlConditionBuilder.SqlConditionBuilder SqlBuilder;
        private Panel panel1;
        private Label lblSelectPredefinedExport;
        private ComboBox cmbPredefinedExport;
        private Button btnNew;
        private Button btnSave;
        private Button btnDelete;
        private Button btnRename;
        private CheckBox chkExportCalls;
        
        public FrmExports(ISyvonixList list)
		{
            InitializeComponent();

            Translations.TranslateForm(this);
            // Runs after TranslateForm, so the unselect link is placed 10 pixels past the
            // translated width of the select link.
            lnkUnSelectAllFields.Left = lnkSelectAllFields.Left + lnkSelectAllFields.Width + 10;

            _list = list;
            // Because this is hooked here, ListProgress updates the status controls while
            // _list.Export runs in BtnOkClick.
            _list.Progress += ListProgress;
            // The builder offers fields of the AskListe table, which is the same table that
            // LoadFields lists.
            SqlBuilder.Init(_list.Database["AskListe"]);
            SqlBuilder.OnValuesClick += SqlBuilder_OnValuesClick;
		}

        #region Interfaces

        /// <summary>
        /// Fields load first. LoadPredefinedExport hooks the combo's change handler only after
        /// filling the combo and setting no selection, so that setup does not clear or reload the
        /// builder.
        /// </summary>
        private void FrmExportsLoad(object sender, EventArgs e)
        {
            LoadFields();
            LoadPredefinedExport();
        }

        private void LoadPredefinedExport()
        {
           
            // SaveLibrary builds this same path from the application base directory.
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\" + LibraryFileName;
            // When the file is missing, a default library with three translated entries is
            // written. The first requires both result fields to be NULL and AskCallCount to be 0.
            // The other two test both result fields against 0, joined by OR.
            if (!File.Exists(fileName))
            {
                String noCall, failed, succeed, outputXml;
                noCall = Translations.t("ItemNeverCall");
                failed = Translations.t("ItemNoSuccess");
                succeed = Translations.t("ItemSuccess");
                outputXml = "<" + XmlRoot + ">" +
                               "<SQLConditions Name=\"" + noCall + "\">" +
                                 "<Conditions>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastTelephonyResult\" Compare=\"0\" Value=\"NULL\" Display=\"NULL\" />" +
                                     "<Logic> AND </Logic>" +
                                   "</Condition>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastWebResult\" Compare=\"0\" Value=\"NULL\" Display=\"NULL\" />" +
                                     "<Logic> AND </Logic>" +
                                   "</Condition>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskCallCount\" Compare=\"0\" Value=\"0\" Display=\"0\" />" +
                                   "</Condition>" +
                                 "</Conditions>" +
                               "</SQLConditions>" +
                               "<SQLConditions Name=\"" + succeed + "\">" +
                                 "<Conditions>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastTelephonyResult\" Compare=\"0\" Value=\"0\" Display=\"" + succeed + "\" />" +
                                     "<Logic> OR </Logic>" +
                                   "</Condition>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastWebResult\" Compare=\"0\" Value=\"0\" Display=\"" + succeed + "\" />" +
                                   "</Condition>" +
                                 "</Conditions>" +
                               "</SQLConditions>" +
                               "<SQLConditions Name=\"" + failed + "\">" +
                                 "<Conditions>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastTelephonyResult\" Compare=\"1\" Value=\"0\" Display=\"" + succeed + "\" />" +
                                     "<Logic> OR </Logic>" +
                                   "</Condition>" +
                                   "<Condition>" +
                                     "<Field Name=\"AskLastWebResult\" Compare=\"1\" Value=\"0\" Display=\"" + succeed + "\" />" +
                                   "</Condition>" +
                                 "</Conditions>" +
                               "</SQLConditions>" +
                           "</" + XmlRoot + ">";
                StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8);
                sw.Write(outputXml);
                sw.Close();
            }
            XmlDocument xmlExport = new XmlDocument();
            xmlExport.Load(fileName);

            _library = new ArrayList();
            // Only child elements with a Name attribute become entries; nodes without attributes,
            // such as text or comments, have a null Attributes and are skipped. The whole node is
            // kept as the entry's Value and is later passed straight to SqlBuilder.FromXml.
            for (int i = 0; i < xmlExport.DocumentElement.ChildNodes.Count; i++)
            {
                XmlNode xmlChild = xmlExport.DocumentElement.ChildNodes[i];
               
                if (xmlChild.Attributes == null || xmlChild.Attributes[XmlItemName] != null)
                {
                    if (xmlChild.Attributes != null)
                        _library.Add(new ComboBoxItem(xmlChild, xmlChild.Attributes[XmlItemName].Value));
                }
            }
            UpdateLibrary(false);
            // Starting with no selection means the builder starts empty.
            cmbPredefinedExport.SelectedIndex = -1;
            cmbPredefinedExport.SelectedIndexChanged += CmbPredefinedExportSelectedIndexChanged;

        }
        /// <summary>
        /// Replaces the selected entry's node with the builder's XML, named by the combo text, and
        /// then rewrites the whole file. If the builder returns an empty string, the entry is left
        /// unchanged but the file is still rewritten.
        /// </summary>
        private void BtnSaveClick(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex != -1)
            {
                XmlDocument xmlExport = new XmlDocument();
                String strXmlSqlConditions = SqlBuilder.ToXml(cmbPredefinedExport.Text);
                if (strXmlSqlConditions != String.Empty)
                {
                    xmlExport.LoadXml(strXmlSqlConditions);
                    _library[cmbPredefinedExport.SelectedIndex] = new ComboBoxItem(xmlExport.DocumentElement, cmbPredefinedExport.Text);
                }
            }
            SaveLibrary();
        }
        private void BtnNewClick(object sender, EventArgs e)
        {
            // First settles the entry left pending by the previous New click. It is removed if the
            // builder gives no XML and filled otherwise. Either change stays in memory until Save
            // or Delete calls SaveLibrary.
            if (_isNew)
            {
                XmlDocument xmlExport = new XmlDocument();
                String strXmlSqlConditions = SqlBuilder.ToXml(cmbPredefinedExport.Text);
                if (strXmlSqlConditions == String.Empty)
                {
                    _library.RemoveAt(cmbPredefinedExport.SelectedIndex);
                    UpdateLibrary(false);
                }
                else
                {
                    xmlExport.LoadXml(strXmlSqlConditions);
                    _library[cmbPredefinedExport.SelectedIndex] = new ComboBoxItem(xmlExport.DocumentElement, cmbPredefinedExport.Text);
                }
                _isNew = false;
            }
            InputBoxResult newName = InputBox.Show(Translations.t("MsgNameOfItem"), Translations.t("TitleNameOfItem"), Translations.t("TxtNew"));
            // Cancelling, or entering an empty name, adds nothing.
            if (newName.ReturnCode != DialogResult.OK || newName.Text == String.Empty)
                return;
            string nextValue = newName.Text;
            // The new entry has a null node, so SaveLibrary skips it until it is filled. Selecting
            // it through UpdateLibrary(true) fires the change handler, which clears the builder.
            _library.Add(new ComboBoxItem(null, nextValue));
            UpdateLibrary(true);
            _isNew = true;
        }
        private void BtnDeleteClick(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex == -1)
                return;
            // Removes the entry and saves at once. UpdateLibrary(true) then selects the last
            // remaining entry, or index -1 when none are left.
            _library.RemoveAt(cmbPredefinedExport.SelectedIndex);
            UpdateLibrary(true);
            SaveLibrary();
        }
        private void BtnRenameClick(object sender, EventArgs e)
        {
            if (cmbPredefinedExport.SelectedIndex == -1)
                return;
            // Only the entry's Text changes; SaveLibrary writes each node's own XML, so the new
            // name reaches the file only after Save rebuilds the node from
            // cmbPredefinedExport.Text.
            InputBoxResult newName = InputBox.Show(Translations.t("MsgNameOfItem"), Translations.t("TitleNameOfItem"), cmbPredefinedExport.Text);
            if (newName.ReturnCode != DialogResult.OK || newName.Text == String.Empty)
                return;
            ((ComboBoxItem)_library[cmbPredefinedExport.SelectedIndex]).Text = newName.Text;
            // Rebuilding the combo drops its selection, so the index is kept and restored, which
            // reloads the builder from the entry's stored node.
            int index = cmbPredefinedExport.SelectedIndex;
            UpdateLibrary(false);
            cmbPredefinedExport.SelectedIndex = index;
        }
        private void UpdateLibrary(bool selectLast)
        {
            // Detaches any data source so that Items can be filled directly; each entry is shown
            // by its Text property.
            cmbPredefinedExport.DataSource = null;
            cmbPredefinedExport.Items.Clear();
            cmbPredefinedExport.ValueMember = "Value";
            cmbPredefinedExport.DisplayMember = "Text";
            for (int i = 0; i < _library.Count; i++)
            {
                cmbPredefinedExport.Items.Add(_library[i]);
            }
            if (selectLast)
                cmbPredefinedExport.SelectedIndex = cmbPredefinedExport.Items.Count - 1;

        }
        private void SaveLibrary()
        {
            // Rebuilds the file with each stored node's OuterXml under the root element. Entries
            // whose node is still null are left out, so they are gone on the next load. For
            // example, the library [A(node), B(null)] is written as a root element holding only
            // A's XML.
            String xml = "<" + XmlRoot + ">";
            int i;
            for (i = 0; i < _library.Count; i++)
            {
                XmlNode node = (XmlNode)((ComboBoxItem)_library[i]).Value;
                if (node != null)
                    xml += node.OuterXml;
            }
            xml += "</" + XmlRoot + ">";
            String fileName = AppDomain.CurrentDomain.BaseDirectory + "\\" + LibraryFileName;
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8);
            sw.Write(xml);
            sw.Close();
            _isNew = false;
        }
        private void CmbPredefinedExportSelectedIndexChanged(object sender, EventArgs e)
        {
            // The builder is always cleared first, so selecting nothing, or an entry with no node,
            // leaves no conditions.
            SqlBuilder.Clear();
            if (cmbPredefinedExport.SelectedIndex == -1)
                return;
            object node = ((ComboBoxItem)cmbPredefinedExport.Items[cmbPredefinedExport.SelectedIndex]).Value;
            if (node == null)
                return;
            XmlNode xmlNode = (XmlNode)node;
            SqlBuilder.FromXml(xmlNode);

        }
        #endregion

        #region Event
        private void SqlBuilder_OnValuesClick(object sender, ref ValuesClickEvent e)
        {
            // For the two result fields, a frmResultCodes dialog replaces the builder's own value
            // picking. It opens with the current values and a state type chosen by the field name.
            // StopPropagation is set before the dialog opens, so it stays set even when the user
            // makes no change. Changes come back through the ref argument as both codes and
            // display names; other fields are left to the builder.
            if (e.CurrentField.Name == "AskLastTelephonyResult" || e.CurrentField.Name == "AskLastWebResult")
            {
                eStateType stateType = e.CurrentField.Name == "AskLastTelephonyResult" ? eStateType.Telephony : eStateType.Web;
                e.StopPropagation = true;
                using (frmResultCodes resultCodes = new frmResultCodes(e.Values, stateType))
                {
                    resultCodes.ShowDialog(this);
                    if (!resultCodes.WasModified)
                        return;
                    e.Values = resultCodes.GetSelectedResultsCodes();
                    e.ValuesDisplay = resultCodes.GetSelectedResultDisplayNames();
                }
            }
        }
        private void LoadFields()
        {
            // Keeps each current item's checked state by name, so toggling chkDisplaySyvonixFields
            // preserves the user's choices. On the first load the list is empty, so every field
            // shown starts checked.
            Hashtable selectedFields = new Hashtable();

            if (lstFields.Items.Count > 0)
            {
                for (int i = 0; i < lstFields.Items.Count; i++)
                {
                    selectedFields.Add(lstFields.Items[i], lstFields.GetItemChecked(i));
                }
            }
            lstFields.Items.Clear();

            IDbFieldCollection tableFields = _list.Database["AskListe"].Fields;
            IDbFieldCollection listFields = ListFactory.GetListStructure()["AskListe"].Fields;
            bool fieldEnabled;

            foreach(IDbField field in tableFields)
            {
                // A field is shown when system fields are requested, when it is absent from
                // ListFactory's AskListe structure, or when it is one of the three named fields.
                // Example: with the box unchecked, a field from that structure other than those
                // three is hidden, while a column found only in the table is shown.
                if(chkDisplaySyvonixFields.Checked
                    || !listFields.ContainsKey(field.Name)
                    || field.Name == "AskInterview" 
                    || field.Name == "AskTelephone"
                    || field.Name == "AskEmail"
                    )
                {
                    fieldEnabled = true;
                    if(selectedFields.ContainsKey(field.Name))
                        fieldEnabled = Convert.ToBoolean(selectedFields[field.Name]);

                    lstFields.Items.Add(field.Name,fieldEnabled);
                }

            }
        }
        private void ChkDisplaySyvonixFieldsCheckedChanged(object sender, EventArgs e)
        {
            LoadFields();
        }
        private void ListProgress(object sender, EventProgressArgs e)
        {
            lblState.Text = e.Text;
            pbState.Value = e.Percentage;
            lblPbState.Text = e.Percentage + Translations.t("StatePrctDone");
            // Forces an immediate repaint, so the progress shows while the call that raised the
            // event is still running.
            Update();
        }
		private void LnkSelectAllFieldsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetAllFieldsValues(true);
		}
		private void LnkUnSelectAllFieldsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetAllFieldsValues(false);
		}
		/// <summary>
		/// Shared by the select-all and unselect-all links.
		/// </summary>
		private void SetAllFieldsValues(bool value)
		{
			for(int i = 0; i < lstFields.Items.Count; i++)
			{
				lstFields.SetItemChecked(i,value);
			}
		}
		private void BtnOkClick(object sender, EventArgs e)
		{
			// Before the dialog closes with OK, nothing is changed: no status is shown and no
			// export starts.
			SaveFileDialog fileDialog = new SaveFileDialog();
			fileDialog.AddExtension = true;
			fileDialog.Filter = Translations.t("FilterExport");
			fileDialog.DefaultExt = ".lst";
			DialogResult dr = fileDialog.ShowDialog();

			if(dr != DialogResult.OK)
				return;
            lblState.Text = Translations.t("StatePrepareExport");
            lblState.Visible = true;
            pbState.Value = 0;
            pbState.Visible = true;
            lblPbState.Text = "0" + Translations.t("StatePrctDone");
            lblPbState.Visible = true;
			string filePath = fileDialog.FileName;

			ArrayList fields = new ArrayList();

			// Only the names of checked fields, in list order, are passed to Export.
			foreach(Object temp in lstFields.CheckedItems)
			{
				fields.Add(temp.ToString());
			}

            // Passes the builder's select and count SQL and the calls flag. On failure the
            // progress controls are hidden, lblState stays visible, and the message is taken from
            // _list.LastException; on success the form closes.
            bool exported = _list.Export(filePath, fields, SqlBuilder.GetSQLSelect(), SqlBuilder.GetSQLSelectCount(), chkExportCalls.Checked,false);
			if(!exported)
			{
                pbState.Visible = false;
                lblPbState.Visible = false;
				MessageBox.Show(_list.LastException.Message);
				return;
			}
			Close();
		}

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Frees designer-owned components only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires their Click, LinkClicked, CheckedChanged and Load
        /// handlers; the combo's change handler is attached later in LoadPredefinedExport.
        /// AcceptButton and CancelButton bind Enter and Escape to Ok and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExports));
            lstFields = new CheckedListBox();
            lblExportCode = new Label();
            chkDisplaySyvonixFields = new CheckBox();
            lnkUnSelectAllFields = new LinkLabel();
            lnkSelectAllFields = new LinkLabel();
            btnCancel = new Button();
            btnOk = new Button();
            lblPbState = new Label();
            lblState = new Label();
            pbState = new ProgressBar();
            panel1 = new Panel();
            SqlBuilder = new SqlConditionBuilder.SqlConditionBuilder();
            lblSelectPredefinedExport = new Label();
            cmbPredefinedExport = new ComboBox();
            btnNew = new Button();
            btnSave = new Button();
            btnDelete = new Button();
            btnRename = new Button();
            chkExportCalls = new CheckBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lstFields
            // 
            lstFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            lstFields.FormattingEnabled = true;
            lstFields.Location = new Point(12, 7);
            lstFields.Name = "lstFields";
            lstFields.Size = new Size(250, 424);
            lstFields.TabIndex = 3;
            // 
            // lblExportCode
            // 
            lblExportCode.AutoSize = true;
            lblExportCode.Location = new Point(190, 121);
            lblExportCode.Name = "lblExportCode";
            lblExportCode.Size = new Size(82, 13);
            lblExportCode.TabIndex = 4;
            lblExportCode.Text = "Export by State:";
            // 
            // chkDisplaySyvonixFields
            // 
            chkDisplaySyvonixFields.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkDisplaySyvonixFields.AutoSize = true;
            chkDisplaySyvonixFields.Location = new Point(16, 475);
            chkDisplaySyvonixFields.Name = "chkDisplaySyvonixFields";
            chkDisplaySyvonixFields.Size = new Size(122, 17);
            chkDisplaySyvonixFields.TabIndex = 6;
            chkDisplaySyvonixFields.Text = "Display system fields";
            chkDisplaySyvonixFields.UseVisualStyleBackColor = true;
            chkDisplaySyvonixFields.CheckedChanged += ChkDisplaySyvonixFieldsCheckedChanged;
            // 
            // lnkUnSelectAllFields
            // 
            lnkUnSelectAllFields.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lnkUnSelectAllFields.AutoSize = true;
            lnkUnSelectAllFields.Location = new Point(76, 447);
            lnkUnSelectAllFields.Name = "lnkUnSelectAllFields";
            lnkUnSelectAllFields.Size = new Size(62, 13);
            lnkUnSelectAllFields.TabIndex = 5;
            lnkUnSelectAllFields.TabStop = true;
            lnkUnSelectAllFields.Text = "Unselect all";
            lnkUnSelectAllFields.LinkClicked += LnkUnSelectAllFieldsLinkClicked;
            // 
            // lnkSelectAllFields
            // 
            lnkSelectAllFields.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lnkSelectAllFields.AutoSize = true;
            lnkSelectAllFields.Location = new Point(17, 447);
            lnkSelectAllFields.Name = "lnkSelectAllFields";
            lnkSelectAllFields.Size = new Size(50, 13);
            lnkSelectAllFields.TabIndex = 4;
            lnkSelectAllFields.TabStop = true;
            lnkSelectAllFields.Text = "Select all";
            lnkSelectAllFields.LinkClicked += LnkSelectAllFieldsLinkClicked;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(964, 511);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new Point(872, 511);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 11;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += BtnOkClick;
            // 
            // lblPbState
            // 
            lblPbState.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblPbState.AutoSize = true;
            lblPbState.Location = new Point(166, 523);
            lblPbState.Name = "lblPbState";
            lblPbState.Size = new Size(48, 13);
            lblPbState.TabIndex = 12;
            lblPbState.Text = "0% done";
            lblPbState.Visible = false;
            // 
            // lblState
            // 
            lblState.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblState.AutoSize = true;
            lblState.Location = new Point(7, 498);
            lblState.Name = "lblState";
            lblState.Size = new Size(73, 13);
            lblState.TabIndex = 13;
            lblState.Text = "Process State";
            lblState.Visible = false;
            // 
            // pbState
            // 
            pbState.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pbState.Location = new Point(12, 523);
            pbState.Name = "pbState";
            pbState.Size = new Size(148, 13);
            pbState.TabIndex = 14;
            pbState.Visible = false;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.AutoScroll = true;
            panel1.Controls.Add(SqlBuilder);
            panel1.Location = new Point(268, 41);
            panel1.Name = "panel1";
            panel1.Size = new Size(771, 419);
            panel1.TabIndex = 17;
            // 
            // SqlBuilder
            // 
            SqlBuilder.Location = new Point(12, 13);
            SqlBuilder.Name = "SqlBuilder";
            SqlBuilder.Size = new Size(395, 22);
            SqlBuilder.TabIndex = 15;
            // 
            // lblSelectPredefinedExport
            // 
            lblSelectPredefinedExport.AutoSize = true;
            lblSelectPredefinedExport.Location = new Point(268, 12);
            lblSelectPredefinedExport.Name = "lblSelectPredefinedExport";
            lblSelectPredefinedExport.Size = new Size(93, 13);
            lblSelectPredefinedExport.TabIndex = 21;
            lblSelectPredefinedExport.Text = "Predefined export:";
            // 
            // cmbPredefinedExport
            // 
            cmbPredefinedExport.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPredefinedExport.FormattingEnabled = true;
            cmbPredefinedExport.Location = new Point(379, 9);
            cmbPredefinedExport.Name = "cmbPredefinedExport";
            cmbPredefinedExport.Size = new Size(422, 21);
            cmbPredefinedExport.TabIndex = 22;
            // 
            // btnNew
            // 
            btnNew.FlatStyle = FlatStyle.Popup;
            btnNew.Image = (Image)resources.GetObject("btnNew.Image");
            btnNew.Location = new Point(808, 9);
            btnNew.Name = "btnNew";
            btnNew.Size = new Size(29, 23);
            btnNew.TabIndex = 23;
            btnNew.UseVisualStyleBackColor = true;
            btnNew.Click += BtnNewClick;
            // 
            // btnSave
            // 
            btnSave.FlatStyle = FlatStyle.Popup;
            btnSave.Image = (Image)resources.GetObject("btnSave.Image");
            btnSave.Location = new Point(866, 9);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(29, 23);
            btnSave.TabIndex = 24;
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += BtnSaveClick;
            // 
            // btnDelete
            // 
            btnDelete.FlatStyle = FlatStyle.Popup;
            btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
            btnDelete.Location = new Point(895, 9);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(29, 23);
            btnDelete.TabIndex = 25;
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += BtnDeleteClick;
            // 
            // btnRename
            // 
            btnRename.FlatStyle = FlatStyle.Popup;
            btnRename.Image = (Image)resources.GetObject("btnRename.Image");
            btnRename.Location = new Point(837, 9);
            btnRename.Name = "btnRename";
            btnRename.Size = new Size(29, 23);
            btnRename.TabIndex = 26;
            btnRename.UseVisualStyleBackColor = true;
            btnRename.Click += BtnRenameClick;
            // 
            // chkExportCalls
            // 
            chkExportCalls.AutoSize = true;
            chkExportCalls.Location = new Point(271, 467);
            chkExportCalls.Name = "chkExportCalls";
            chkExportCalls.Size = new Size(257, 17);
            chkExportCalls.TabIndex = 27;
            chkExportCalls.Text = "Export calls (only available when export to list file)";
            chkExportCalls.UseVisualStyleBackColor = true;
            // 
            // FrmExports
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(1051, 546);
            Controls.Add(chkExportCalls);
            Controls.Add(btnRename);
            Controls.Add(btnDelete);
            Controls.Add(btnSave);
            Controls.Add(btnNew);
            Controls.Add(cmbPredefinedExport);
            Controls.Add(lblSelectPredefinedExport);
            Controls.Add(panel1);
            Controls.Add(chkDisplaySyvonixFields);
            Controls.Add(lnkUnSelectAllFields);
            Controls.Add(pbState);
            Controls.Add(lnkSelectAllFields);
            Controls.Add(lblState);
            Controls.Add(lstFields);
            Controls.Add(lblPbState);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmExports";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export List";
            Load += FrmExportsLoad;
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
	}
}
