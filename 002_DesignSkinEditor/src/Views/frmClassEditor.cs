/*
 * Shows CSS code in a text editor beside a property grid bound to the controller, and rewrites the
 * editor text whenever the controller raises its property-changed event. The caller builds the
 * form with the code, shows it, then reads WasCancelled and GetCSSCode.
 */
using System;
using System.Windows.Forms;

namespace DesignSkinEditor.Views
{
	public partial class frmClassEditor : Form
	{
        
        /// <summary>
        /// Starts true, so any close other than the OK button counts as cancelled.
        /// </summary>
        private bool _wasCancelled = true;

		public frmClassEditor(string CssCode)
		{
			InitializeComponent();
            editor.Text = FormatCSS(CssCode);
            CSSController.InitializeProperties(CssCode);
            CSSController.OnPropertyChanged += new DesignSkinEditor.Controllers.ClassEditorController.PropertyChanged(CSSController_OnPropertyChanged);
		}

        void CSSController_OnPropertyChanged(string CSSPropertyName, string CSSPropertyValue)
        {
            string strTemp = editor.Text;
            // The "(?<!-)" lookbehind keeps "color" from matching inside "background-color"; group
            // 3 keeps the terminator.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("(?<!-)(" + CSSPropertyName + "\\s*:)(.*?)([;\\r\\n]|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // An empty value drops the whole declaration, terminator included.
            string strReplace = CSSPropertyValue != string.Empty ? "${1}" + CSSPropertyValue + "${3}" : string.Empty;
            strTemp = regex.Replace(strTemp, strReplace);
            // A property that was not present is appended when its value is not empty.
            if(!regex.IsMatch(editor.Text) && CSSPropertyValue != string.Empty)
                strTemp += CSSPropertyName + ":" + CSSPropertyValue + ";\r\n";
            editor.Text = strTemp;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _wasCancelled = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        private string FormatCSS(string CssCode)
        {
            string strTemp = CssCode.Replace("\r", string.Empty);
            strTemp = strTemp.Replace("\n", string.Empty);
            strTemp = strTemp.Replace("\t", string.Empty);
            // Newlines are stripped first, so only ';' ends a declaration: "a:1;b:2;" becomes
            // "a:1;\r\nb:2;\r\n", and a last declaration without ';' stays as it is.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("([^;:]+):(.*?)[;\\r\\n]");
            strTemp = regex.Replace(strTemp, "$1:$2;\r\n");
            return strTemp;
        }

        public string GetCSSCode()
        {
            return FormatCSS(editor.Text);
        }

        public bool WasCancelled
        {
            get
            {
                return _wasCancelled;
            }
        }
		
	}
}
