// Stand-in for the outside CodeEditorCtrl control: a plain RichTextBox that keeps the language
// it edits. It colours nothing.
namespace CodeEditorCtrl
{
    public class CodeEditor : System.Windows.Forms.RichTextBox
    {
        private CodeColorisers.CodeLanguage _CodeLanguage;

        public CodeColorisers.CodeLanguage CodeLanguage
        {
            get { return _CodeLanguage; }
            set { _CodeLanguage = value; }
        }
    }
}

namespace CodeEditorCtrl.CodeColorisers
{
    public enum CodeLanguage
    {
        CSS
    }
}
