/*
 * Holds the CSS properties of one style class as typed values that a property grid can show, and
 * turns edits back into CSS text. InitializeProperties reads a block of CSS text with one regular
 * expression per supported property and writes the fields directly, so loading raises no change
 * notification. After that, each property setter stores its value and calls the PropertyChanged
 * delegate with the CSS property name and its new text, and subscribers of OnPropertyChanged use
 * this to update the style. Cursor names are mapped both ways through CSSCusorsString, and
 * font-size text is split into a number and a unit by ExtractNumber and GetUnit.
 */
using System;
using System.ComponentModel;

namespace DesignSkinEditor.Controllers {
    public class ClassEditorController : Component {
        /// <summary>
        /// Category name shared by the attributes of all five properties below, so the grid shows
        /// them in one group.
        /// </summary>
        private const string APPEARENCE = "Appearence";
        private System.Drawing.Color _BackColor = System.Drawing.Color.White;
        /// <summary>
        /// Has no initializer, so it starts at the enum's first member, None, which is written out
        /// as an empty string.
        /// </summary>
        private CSSCusors _Cursor;
        private System.Drawing.Color _ForeColor = System.Drawing.Color.Black;
        /// <summary>
        /// Default font. InitializeProperties starts from its family, size and unit when the CSS
        /// text leaves them out.
        /// </summary>
        private System.Drawing.Font _Font = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        private System.Windows.Forms.RightToLeft _RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
        private System.ComponentModel.IContainer components;

        // A list of css selector names that are handled by this calls.
        // Use this const strings to avoid parsing problems

        private sealed class CSSSelector {
            /// <summary>
            /// These names are both the keys searched for in InitializeProperties and the names
            /// passed to PropertyChanged, so changing one changes both parsing and output.
            /// </summary>
            public const string BACK_COLOR = "background-color";
            public const string CURSOR = "cursor";
            public const string FORE_COLOR = "color";
            public const string FONT_FAMILY = "font-family";
            public const string FONT_SIZE = "font-size";
            public const string FONT_WEIGHT = "font-weight";
            public const string FONT_STYLE = "font-style";
            public const string TEXT_DECORATION = "text-decoration";
            public const string DIRECTION = "direction";
        }

        /// <summary>
        /// Every member except None has one CSS keyword in CSSCusorsString. None stands for no
        /// cursor declaration.
        /// </summary>
        public enum CSSCusors {
            None,
            Auto,
            Crosshair,
            Default,
            EastResize,
            Help,
            Move,
            NorthResize,
            NorthEastResize,
            NorthWestResize,
            Pointer,
            Progress,
            SouthResize,
            SouthEastResize,
            SouthWestResize,
            Text,
            WestResize,
            Wait
        }

        private sealed class CSSCusorsString {
            public const string NONE = "";
            public const string AUTO = "auto";
            public const string CROSSHAIR = "crosshair";
            public const string DEFAULT = "default";
            public const string E_RESIZE = "e-resize";
            public const string HELP = "help";
            public const string MOVE = "move";
            public const string N_RESIZE = "n-resize";
            public const string NE_RESIZE = "ne-resize";
            public const string NW_RESIZE = "nw-resize";
            public const string POINTER = "pointer";
            public const string PROGRESS = "progress";
            public const string S_RESIZE = "s-resize";
            public const string SE_RESIZE = "se-resize";
            public const string SW_RESIZE = "sw-resize";
            public const string TEXT = "text";
            public const string W_RESIZE = "w-resize";
            public const string WAIT = "wait";

            /// <summary>
            /// A value outside the enum, for example from a cast, falls through the switch and
            /// gives an empty string, the same as None.
            /// </summary>
            public static string ToString(CSSCusors Cusor) {
                switch (Cusor) {
                    case CSSCusors.None: return CSSCusorsString.NONE;
                    case CSSCusors.Auto: return CSSCusorsString.AUTO;
                    case CSSCusors.Crosshair: return CSSCusorsString.CROSSHAIR;
                    case CSSCusors.Default: return CSSCusorsString.DEFAULT;
                    case CSSCusors.EastResize: return CSSCusorsString.E_RESIZE;
                    case CSSCusors.Help: return CSSCusorsString.HELP;
                    case CSSCusors.Move: return CSSCusorsString.MOVE;
                    case CSSCusors.NorthResize: return CSSCusorsString.N_RESIZE;
                    case CSSCusors.NorthEastResize: return CSSCusorsString.NE_RESIZE;
                    case CSSCusors.NorthWestResize: return CSSCusorsString.NW_RESIZE;
                    case CSSCusors.Pointer: return CSSCusorsString.POINTER;
                    case CSSCusors.Progress: return CSSCusorsString.PROGRESS;
                    case CSSCusors.SouthResize: return CSSCusorsString.S_RESIZE;
                    case CSSCusors.SouthEastResize: return CSSCusorsString.SE_RESIZE;
                    case CSSCusors.SouthWestResize: return CSSCusorsString.SW_RESIZE;
                    case CSSCusors.Text: return CSSCusorsString.TEXT;
                    case CSSCusors.WestResize: return CSSCusorsString.W_RESIZE;
                    case CSSCusors.Wait: return CSSCusorsString.WAIT;
                }
                return string.Empty;
            }

            /// <summary>
            /// The match is exact and case-sensitive, so InitializeProperties lowercases first. Any
            /// unlisted keyword such as "grab", and also an empty or null string, gives None.
            /// </summary>
            public static CSSCusors FromString(string Cusor) {
                switch (Cusor) {
                    case  CSSCusorsString.NONE : return CSSCusors.None;
                    case  CSSCusorsString.AUTO : return CSSCusors.Auto ;
                    case  CSSCusorsString.CROSSHAIR : return CSSCusors.Crosshair ;
                    case  CSSCusorsString.DEFAULT : return CSSCusors.Default ;
                    case  CSSCusorsString.E_RESIZE : return CSSCusors.EastResize ;
                    case  CSSCusorsString.HELP : return CSSCusors.Help ;
                    case  CSSCusorsString.MOVE : return CSSCusors.Move ;
                    case  CSSCusorsString.N_RESIZE : return CSSCusors.NorthResize ;
                    case  CSSCusorsString.NE_RESIZE : return CSSCusors.NorthEastResize ;
                    case  CSSCusorsString.NW_RESIZE : return CSSCusors.NorthWestResize ;
                    case  CSSCusorsString.POINTER : return CSSCusors.Pointer ;
                    case  CSSCusorsString.PROGRESS : return CSSCusors.Progress ;
                    case  CSSCusorsString.S_RESIZE : return CSSCusors.SouthResize ;
                    case  CSSCusorsString.SE_RESIZE : return CSSCusors.SouthEastResize ;
                    case  CSSCusorsString.SW_RESIZE : return CSSCusors.SouthWestResize ;
                    case  CSSCusorsString.TEXT : return CSSCusors.Text ;
                    case  CSSCusorsString.W_RESIZE : return CSSCusors.WestResize ;
                    case  CSSCusorsString.WAIT: return CSSCusors.Wait;
                }
                return CSSCusors.None;
            }
        }

        /// <summary>
        /// The value can be empty, for example when bold is turned off or the cursor is None.
        /// </summary>
        public delegate void PropertyChanged(string CSSPropertyName, string CSSPropertyValue);
        /// <summary>
        /// Starts as an empty anonymous method so the setters can invoke it without a null check
        /// when nothing has subscribed.
        /// </summary>
        private PropertyChanged _PropertyChanged = delegate(string c, string e) { };

        public ClassEditorController() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adding to the container ties this component's disposal to the container's.
        /// </summary>
        public ClassEditorController(IContainer container) {
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Reads the supported declarations out of CSSCode into the fields. Properties missing from
        /// the text keep their current values, except for the font style flags.
        /// </summary>
        public void InitializeProperties(string CSSCode) {
            // Each name is searched on its own, so the order of this array does not matter. Only
            // the first declaration of each name in the text is used.
            string[] cssProps = new string[] { ClassEditorController.CSSSelector.BACK_COLOR, ClassEditorController.CSSSelector.CURSOR, ClassEditorController.CSSSelector.DIRECTION, ClassEditorController.CSSSelector.FONT_FAMILY, ClassEditorController.CSSSelector.FONT_SIZE, ClassEditorController.CSSSelector.FONT_STYLE, ClassEditorController.CSSSelector.FONT_WEIGHT, ClassEditorController.CSSSelector.FORE_COLOR, ClassEditorController.CSSSelector.TEXT_DECORATION };

            // Family, size and unit start from the current font, but all four style flags start
            // false, so any style that the text does not state is cleared on the rebuilt font.
            string FontFamily = this._Font.FontFamily.Name;
            float FontSize = this._Font.Size;
            System.Drawing.GraphicsUnit FontUnit = this._Font.Unit;
            bool FontUnderline = false;
            bool FontBold = false;
            bool FontItalic = false;
            bool FontStrikeout = false;

            foreach (string cssProp in cssProps) {
                // The lookbehind stops "color" from matching inside "background-color". The lazy
                // group captures up to the first ';' or line break. For example, "color: Red;"
                // captures " Red", which becomes "red" below. A declaration that ends the text
                // with neither character is not found, and the match is case-sensitive, so
                // "COLOR:" is skipped.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(string.Format("(?<!-){0}\\s*:(.*?)[;\\r\\n]", cssProp));
                System.Text.RegularExpressions.Match m = r.Match(CSSCode);
                if (m.Success) {
                    // Lowercasing lets the keyword comparisons below ignore case.
                    string cssValue = m.Groups[1].Value.Trim().ToLower();

                    switch (cssProp) {
                        case ClassEditorController.CSSSelector.BACK_COLOR:
                            try {
                                // A value that FromHtml rejects throws, and the empty catch keeps
                                // the previous color.
                                this._BackColor = System.Drawing.ColorTranslator.FromHtml(cssValue);
                            }
                            catch { }
                            break;
                        case ClassEditorController.CSSSelector.CURSOR: {
                            this._Cursor = ClassEditorController.CSSCusorsString.FromString(cssValue);
                            break;
                        }
                        case ClassEditorController.CSSSelector.DIRECTION: {
                            // Any other value, such as "inherit", leaves _RightToLeft unchanged.
                            if (cssValue == "ltr") {
                                this._RightToLeft = System.Windows.Forms.RightToLeft.No;
                            }
                            else if (cssValue == "rtl") {
                                this._RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                            }
                            break;
                        }
                        case ClassEditorController.CSSSelector.FONT_FAMILY: {
                            // Stored as the lowercased text and given to the Font constructor
                            // below.
                            FontFamily = cssValue;
                            break;
                        }
                        case ClassEditorController.CSSSelector.FONT_SIZE: {
                            // "12px" gives 12 and Pixel. "10.5pt" gives 10.5 and Point. A value
                            // without digits, such as "large", keeps the current size and unit.
                            float size = ExtractNumber(cssValue);
                            // "0px" and "0" also give 0 and so keep the previous size and unit.
                            if (size == 0) break;
                            FontSize = size;
                            FontUnit = GetUnit(cssValue);
                            break;
                        }
                        case ClassEditorController.CSSSelector.FONT_STYLE: {
                            // Any other value, such as "normal" or "oblique", clears italic.
                            FontItalic = (cssValue == "italic");
                            break;
                        }
                        case ClassEditorController.CSSSelector.FONT_WEIGHT: {
                            // Only the keyword "bold" counts. Numeric weights such as "700" leave
                            // bold off.
                            FontBold = (cssValue == "bold");
                            break;
                        }
                        case ClassEditorController.CSSSelector.TEXT_DECORATION: {
                            // Uses a substring search, so a value such as "underline line-through"
                            // sets both flags.
                            FontUnderline = (cssValue.IndexOf("underline") != -1);
                            FontStrikeout = (cssValue.IndexOf("line-through") != -1);

                            break;
                        }
                        case ClassEditorController.CSSSelector.FORE_COLOR:
                            try {
                                this._ForeColor = System.Drawing.ColorTranslator.FromHtml(cssValue);
                            }
                            catch { }
                            break;
                    }
                }
            }

            // Initialize font
            System.Drawing.Font f = new System.Drawing.Font(FontFamily, FontSize, System.Drawing.FontStyle.Regular, FontUnit);
            // Each Font(Font, FontStyle) call adds one flag to the previous style. For example,
            // with bold and italic set, Regular becomes Bold, then Bold|Italic.
            if (FontBold) f = new System.Drawing.Font(f, f.Style | System.Drawing.FontStyle.Bold);
            if (FontItalic) f = new System.Drawing.Font(f, f.Style | System.Drawing.FontStyle.Italic);
            if (FontUnderline) f = new System.Drawing.Font(f, f.Style | System.Drawing.FontStyle.Underline);
            if (FontStrikeout) f = new System.Drawing.Font(f, f.Style | System.Drawing.FontStyle.Strikeout);
            // Replaces the font without calling PropertyChanged, like the other fields set above.
            this._Font = f;
        }

        /// <summary>
        /// Returns the first number, with its decimal part, e.g. "10.5px" gives 10.5, and text
        /// without digits gives 0.
        /// </summary>
        private float ExtractNumber(string Text) {
            // Stays 0 when the text has no digits or the parse fails.
            float r = 0f;
            // A sign is not part of the pattern, so "-2px" gives 2.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"([0-9]+(\.[0-9]+)?)");
            System.Text.RegularExpressions.Match m = reg.Match(Text);
            if (m.Success) {
                // The invariant culture makes '.' the decimal separator whatever the machine's
                // culture is.
                if (float.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r)) return r;
            }
            return r;
        }

        /// <summary>
        /// Skips the leading number and compares the rest. "12px" and "10.5px" leave "px" and give
        /// Pixel. "12 px", "em" and "%" leave text that is not listed and fall back to Point.
        /// </summary>
        private System.Drawing.GraphicsUnit GetUnit(string Text) {
            // The pattern can match an empty string at position 0, so it always succeeds. Leading
            // digits and dots are skipped and the rest is taken as the unit, so "1.5in" leaves
            // "in" and gives Inch.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[0-9.]*(.*)");
            System.Text.RegularExpressions.Match m = reg.Match(Text);
            if (m.Success) {
                switch (m.Groups[1].Value.ToLower()) {
                    case "px": return System.Drawing.GraphicsUnit.Pixel;
                    case "pt": return System.Drawing.GraphicsUnit.Point;
                    case "mm": return System.Drawing.GraphicsUnit.Millimeter;
                    case "in": return System.Drawing.GraphicsUnit.Inch;
                }
            }

            // Default
            return System.Drawing.GraphicsUnit.Point;
        }

        [Category(APPEARENCE), DisplayName("Background-color"), Description("The background color used by the css class")]
        public System.Drawing.Color BackColor {
            get { return this._BackColor; }
            // The setter notifies on every set, even when the color is unchanged. ToHtml writes
            // named colors by name, so Color.White is sent as "White".
            set {
                this._BackColor = value;

                // Update the style class
                _PropertyChanged(ClassEditorController.CSSSelector.BACK_COLOR, System.Drawing.ColorTranslator.ToHtml(this._BackColor));
            }
        }

        [Category(APPEARENCE), Description("The cursor that appears when the pointer moves over the text")]
        public CSSCusors Cursor {
            get { return this._Cursor; }
            // None is sent as an empty value.
            set {
                this._Cursor = value;

                // Update the style class
                _PropertyChanged(ClassEditorController.CSSSelector.CURSOR, ClassEditorController.CSSCusorsString.ToString(this._Cursor));
            }
        }

        [Category(APPEARENCE), Description("The foreground color of the text")]
        public System.Drawing.Color ForeColor {
            get { return this._ForeColor; }
            set {
                this._ForeColor = value;

                // Update the style class
                _PropertyChanged(ClassEditorController.CSSSelector.FORE_COLOR, System.Drawing.ColorTranslator.ToHtml(this._ForeColor));
            }
        }

        [Category(APPEARENCE), Description("The font used by the css class")]
        public System.Drawing.Font Font {
            get { return this._Font; }
            set {
                // Keeps the old font so that only the parts that differ are reported, each as its
                // own call, in this order: family, weight, style, size, decoration.
                System.Drawing.Font oldFont = this._Font;
                this._Font = value;

                // Update the style class
                if (oldFont.FontFamily.Name != this._Font.FontFamily.Name) {
                    _PropertyChanged(ClassEditorController.CSSSelector.FONT_FAMILY, this._Font.FontFamily.Name);
                }
                if (oldFont.Bold != this._Font.Bold) {
                    _PropertyChanged(ClassEditorController.CSSSelector.FONT_WEIGHT, this._Font.Bold ? "bold" : string.Empty);
                }
                if (oldFont.Italic != this._Font.Italic) {
                    _PropertyChanged(ClassEditorController.CSSSelector.FONT_STYLE, this._Font.Italic ? "italic" : string.Empty);
                }
                if (oldFont.Size != this._Font.Size) {
                    // Units other than the four listed fall back to "pt".
                    string sizeEnd = @"pt";
                    if (this._Font.Unit == System.Drawing.GraphicsUnit.Millimeter) sizeEnd = @"mm";
                    if (this._Font.Unit == System.Drawing.GraphicsUnit.Pixel) sizeEnd = @"px";
                    if (this._Font.Unit == System.Drawing.GraphicsUnit.Point) sizeEnd = @"pt";
                    if (this._Font.Unit == System.Drawing.GraphicsUnit.Inch) sizeEnd = @"in";
                    // Size.ToString uses the current culture. Under a decimal-comma culture, 10.5
                    // gives "10,5", and Replace turns it into "10.5pt".
                    _PropertyChanged(ClassEditorController.CSSSelector.FONT_SIZE, this._Font.Size.ToString().Replace(",", ".") + sizeEnd);
                }
                // Both flags go into one text-decoration value. When neither is set, an empty
                // value is sent.
                if (oldFont.Strikeout != this._Font.Strikeout || oldFont.Underline != this._Font.Underline) {
                    string textDec = string.Empty;
                    if (this._Font.Strikeout) textDec += "line-through";
                    if (this._Font.Underline) textDec += " underline";
                    _PropertyChanged(ClassEditorController.CSSSelector.TEXT_DECORATION, textDec);
                }
            }
        }

        [Category(APPEARENCE), DisplayName("Right-To-Left"), Description("Indicates whether the text should draw right-to-left for RTL languages")]
        public System.Windows.Forms.RightToLeft RightToLeft {
            get { return this._RightToLeft; }
            set {
                this._RightToLeft = value;

                // Update the style class
                string dir = string.Empty;
                // Inherit leaves dir empty, so an empty direction value is sent.
                if (this._RightToLeft == System.Windows.Forms.RightToLeft.Yes) dir = "rtl";
                if (this._RightToLeft == System.Windows.Forms.RightToLeft.No) dir = "ltr";

                _PropertyChanged(ClassEditorController.CSSSelector.DIRECTION, dir);
            }
        }

        /// <summary>
        /// The custom accessors combine handlers with the private delegate, so the empty default
        /// handler stays in the chain.
        /// </summary>
        public event PropertyChanged OnPropertyChanged {
            add { this._PropertyChanged += value; }
            remove { this._PropertyChanged -= value; }
        }

        /// <summary>
        /// Disposes the container built in InitializeComponent only on an explicit Dispose, not
        /// during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
