using System;
using System.IO;
using System.Windows.Forms;
using DesignSkinEditor.Models;

namespace DesignSkinEditor.Views
{
	/// <summary>
	/// Main window: the saved skins, the skin being edited and one row per state of its Single
	/// and Multiple items. Every skin is edited through its working copy, which is removed when
	/// the window leaves that skin.
	/// </summary>
	public partial class frmMain : Form
	{
        /// <summary>
        /// The states in the order of the rows: On, Off, Over, Press.
        /// </summary>
        private static readonly string[] STATES = new string[] { SkinFactory.ON, SkinFactory.OFF, SkinFactory.OVER, SkinFactory.PRESS };

        private ISkin _Skin;
        private ucSkinItemOption[] _SingleRows;
        private ucSkinItemOption[] _MultipleRows;

		public frmMain()
		{
			InitializeComponent();
            _SingleRows = new ucSkinItemOption[] { ucSingleOn, ucSingleOff, ucSingleOver, ucSinglePress };
            _MultipleRows = new ucSkinItemOption[] { ucMultipleOn, ucMultipleOff, ucMultipleOver, ucMultiplePress };
            LoadSkinList();
            SetSkin(SkinFactory.GetNewSkin());
		}

        #region Skins

        /// <summary>
        /// Lists the folders of the SKINS folder, leaving out the tmp_ working copies.
        /// </summary>
        private void LoadSkinList()
        {
            lstSkins.Items.Clear();
            string ParentDir = Settings.GetInstance()[Settings.SCRIPTS_PATH] + Settings.SKINS_DIRECTORY_NAME + "\\";
            if (!Directory.Exists(ParentDir)) return;
            foreach (string Dir in Directory.GetDirectories(ParentDir))
            {
                string Name = new DirectoryInfo(Dir).Name;
                if (!Name.StartsWith("tmp_")) lstSkins.Items.Add(Name);
            }
        }

        /// <summary>
        /// Leaves the current skin, removing its working copy, and shows the given one.
        /// </summary>
        private void SetSkin(ISkin Skin)
        {
            RemoveWorkingCopy();
            _Skin = Skin;
            txtName.Text = _Skin.Name;
            for (int i = 0; i < STATES.Length; i++)
            {
                LoadRow(_Skin.Single, _SingleRows[i], i);
                LoadRow(_Skin.Multiple, _MultipleRows[i], i);
            }
            ShowLastException();
        }

        private void RemoveWorkingCopy()
        {
            if (_Skin == null || _Skin.TempDirectory == string.Empty || !Directory.Exists(_Skin.TempDirectory)) return;
            Directory.Delete(_Skin.TempDirectory, true);
        }

        private void ShowLastException()
        {
            if (_Skin.LastException != null) MessageBox.Show(this, _Skin.LastException.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Rows

        /// <summary>
        /// The Off row follows the flags of the On row, so its check boxes are hidden.
        /// </summary>
        private void LoadRow(ISkinItem Item, ucSkinItemOption Row, int State)
        {
            Row.LoadOption(GetFlag(Item.Image, State), GetDefinition(Item.Image, State), GetFlag(Item.Class, State), GetDefinition(Item.Class, State), STATES[State] != SkinFactory.OFF);
        }

        private static bool GetFlag(ISkinItemOptions Options, int State)
        {
            if (STATES[State] == SkinFactory.OVER) return Options.Over;
            if (STATES[State] == SkinFactory.PRESS) return Options.Press;
            return Options.Enable;
        }

        private static void SetFlag(ISkinItemOptions Options, int State, bool Value)
        {
            if (STATES[State] == SkinFactory.ON) Options.Enable = Value;
            if (STATES[State] == SkinFactory.OVER) Options.Over = Value;
            if (STATES[State] == SkinFactory.PRESS) Options.Press = Value;
        }

        private static string GetDefinition(ISkinItemOptions Options, int State)
        {
            switch (STATES[State])
            {
                case SkinFactory.ON: return Options.DefinitionOn;
                case SkinFactory.OFF: return Options.DefinitionOff;
                case SkinFactory.OVER: return Options.DefinitionOver;
            }
            return Options.DefinitionPress;
        }

        private static void SetDefinition(ISkinItemOptions Options, int State, string Value)
        {
            switch (STATES[State])
            {
                case SkinFactory.ON: Options.DefinitionOn = Value; break;
                case SkinFactory.OFF: Options.DefinitionOff = Value; break;
                case SkinFactory.OVER: Options.DefinitionOver = Value; break;
                default: Options.DefinitionPress = Value; break;
            }
        }

        /// <summary>
        /// Writes the row back into its skin item. With SameCssClasses, a class definition edited
        /// here is also set on the same state of the other item.
        /// </summary>
        private void Option_OnSkinChanged(object sender, EventArgs e)
        {
            ucSkinItemOption Row = (ucSkinItemOption)sender;
            bool IsSingle = Array.IndexOf(_SingleRows, Row) != -1;
            ucSkinItemOption[] Rows = IsSingle ? _SingleRows : _MultipleRows;
            ISkinItem Item = IsSingle ? _Skin.Single : _Skin.Multiple;
            int State = Array.IndexOf(Rows, Row);
            bool ClassChanged = GetDefinition(Item.Class, State) != Row.ClassDefinition;

            SetFlag(Item.Image, State, Row.UseImage);
            SetDefinition(Item.Image, State, Row.ImagePath);
            SetFlag(Item.Class, State, Row.UseClass);
            SetDefinition(Item.Class, State, Row.ClassDefinition);
            if (STATES[State] == SkinFactory.ON) LoadRow(Item, Rows[1], 1);

            if (ClassChanged && Settings.GetInstance()[Settings.SAME_CSS_CLASSES] == bool.TrueString)
            {
                ISkinItem Other = IsSingle ? _Skin.Multiple : _Skin.Single;
                SetDefinition(Other.Class, State, Row.ClassDefinition);
                LoadRow(Other, (IsSingle ? _MultipleRows : _SingleRows)[State], State);
            }
        }

        #endregion

        #region Buttons

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (lstSkins.SelectedItem == null) return;
            SetSkin(SkinFactory.GetSkin(lstSkins.SelectedItem.ToString()));
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            SetSkin(SkinFactory.GetNewSkin());
        }

        /// <summary>
        /// After saving, the saved skin is opened again so that editing goes on in a fresh
        /// working copy.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            _Skin.Name = txtName.Text;
            if (!_Skin.Save())
            {
                ShowLastException();
                return;
            }
            LoadSkinList();
            SetSkin(SkinFactory.GetSkin(_Skin.Name));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!_Skin.Delete())
            {
                ShowLastException();
                return;
            }
            LoadSkinList();
            SetSkin(SkinFactory.GetNewSkin());
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            string Page = _Skin.GeneratePreview();
            // Mono starts no page through the shell: on Unix the desktop's browser opens it.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + Page.Replace('\\', '/') + "\"");
            else
                System.Diagnostics.Process.Start(Page);
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            frmSettings f = new frmSettings();
            if (f.ShowDialog(this) == DialogResult.OK) LoadSkinList();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            RemoveWorkingCopy();
        }

        #endregion
	}
}
