/*
 * Drives the class editor form without showing it, to check that its controller turns a CSS class
 * into properties and writes edits back as text. A modal hook then checks that only the OK handler
 * clears the cancelled flag.
 */
using System.Drawing;
using DesignSkinEditor.Controllers;
using DesignSkinEditor.Views;
using Tests;
using Xunit;

namespace DesignSkinEditor.Tests
{
    public class ClassEditorTests
    {
        [Fact]
        public void PropertyChangesRewriteTheCss()
        {
            frmClassEditor Editor = new frmClassEditor("background-color:#ffffff;color:#000000;direction:rtl;font-size:10px;");
            // The controller is read from the form's CSSController member, so its setters act on
            // the same editor whose GetCSSCode is checked below.
            ClassEditorController Controller = Forms.Get<ClassEditorController>(Editor, "CSSController");
            Assert.Equal(ColorTranslator.FromHtml("#000000"), Controller.ForeColor);
            Assert.Equal(System.Windows.Forms.RightToLeft.Yes, Controller.RightToLeft);

            Controller.ForeColor = Color.Red;
            Controller.Cursor = ClassEditorController.CSSCusors.Pointer;
            Controller.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            Controller.Font = new Font(Controller.Font.FontFamily, 12.5f, GraphicsUnit.Pixel);

            // Kept declarations stay in place. direction:rtl is dropped once RightToLeft is
            // Inherit. Red is written by name, not as hex. 12.5 keeps its fraction with a px
            // suffix. The new cursor is appended last, and every declaration ends with ;\r\n.
            Assert.Equal("background-color:#ffffff;\r\ncolor:Red;\r\nfont-size:12.5px;\r\ncursor:pointer;\r\n", Editor.GetCSSCode());
            // Reparsing the generated text must give back the same size and the pixel unit.
            Controller = Forms.Get<ClassEditorController>(new frmClassEditor(Editor.GetCSSCode()), "CSSController");
            Assert.Equal(12.5f, Controller.Font.Size);
            Assert.Equal(GraphicsUnit.Pixel, Controller.Font.Unit);

            // A size keyword without digits keeps the current size.
            Controller = Forms.Get<ClassEditorController>(new frmClassEditor("font-size:large;"), "CSSController");
            Assert.Equal(10f, Controller.Font.Size);
        }

        [Fact]
        public void CancelKeepsTheClass()
        {
            frmClassEditor Editor = new frmClassEditor("color:#000000;");
            // The hook does nothing with the dialog, so btnOk_Click never runs and WasCancelled
            // stays true.
            Forms.OnNextModal(delegate { });
            Editor.ShowDialog();
            Assert.True(Editor.WasCancelled);

            Editor = new frmClassEditor("color:#000000;");
            Forms.OnNextModal(delegate(System.Windows.Forms.Form f) { Forms.Call(f, "btnOk_Click", null, null); });
            Editor.ShowDialog();
            Assert.False(Editor.WasCancelled);
        }
    }
}
