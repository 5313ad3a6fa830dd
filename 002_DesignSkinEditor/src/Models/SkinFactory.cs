/*
 * Builds, loads, previews, saves and deletes skins. Each skin is a folder under the SKINS
 * directory of the configured scripts path, holding a JavaScript definition, an optional CSS file
 * and the radio and checkbox state images. A skin has one item for single-choice controls and one
 * for multiple-choice controls, and each item holds Image, Class and Style options with on, off,
 * over and press states. Loading reads the .js and .css files, rewrites both into JSON text with
 * regular expressions, decodes them and merges the two tables per item; writing runs the other way
 * through ToJavaScript and ToCSS. Skins built by GetNewSkin or GetSkin also get a tmp_ working
 * folder that previews write into, while Save writes the same files into the real folder. Failures
 * are mostly recorded in LastException rather than thrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;
using DesignSkinEditor.Models.JSONLib;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace DesignSkinEditor.Models
{
    /// <summary>
    /// Callers reach skins only through this class. Skin, SkinItem and SkinItemOptions are private
    /// nested types, so outside code sees them as ISkin, ISkinItem and ISkinItemOptions, obtained
    /// from GetNewSkin, GetSkin or a copy.
    /// </summary>
    public sealed class SkinFactory
    {
        #region Constant

        /// <summary>
        /// State names. They build image file names such as RadioOn.png and CheckPress.png, and in
        /// lower case they form the CSS keys single-on, multiple-press and so on.
        /// </summary>
        public const string ON              = "On";
        public const string OFF             = "Off";
        public const string OVER            = "Over";
        public const string PRESS           = "Press";
        
        /// <summary>
        /// Item names. They are also the top-level keys that both decoded tables must contain and,
        /// in lower case, the middle part of each CSS class selector.
        /// </summary>
        public const string SINGLE          = "single";
        public const string MULTIPLE        = "multiple";

        /// <summary>
        /// Option names. SkinItemOptions prefixes them with "use" to get the flags useImage,
        /// useClass and useStyle that the JavaScript file stores.
        /// </summary>
        public const string IMAGE           = "Image";
        public const string CLASS           = "Class";
        public const string STYLE           = "Style";
        
        /// <summary>
        /// Image file names inside a skin folder: single items use Radio and multiple items use
        /// Check, followed by the state, for example RadioOver.png.
        /// </summary>
        private const string SINGLE_IMAGE_FORMAT = "Radio{0}.png";
        private const string MULTIPLE_IMAGE_FORMAT = "Check{0}.png";

        /// <summary>
        /// Key formats used while turning CSS into JSON, e.g. single-on. They must equal the keys
        /// the SkinItem constructor looks up, which are the item name, a hyphen and the lowercased
        /// state.
        /// </summary>
        private const string SINGLE_CLASS_SUFFIX_FORMAT = "single-{0}";
        private const string MULTIPLE_CLASS_SUFFIX_FORMAT = "multiple-{0}";

        #endregion

        /// <summary>
        /// Returns a skin named from New_Skin_ with default items. Its working folder is created at
        /// once, so this call already writes to disk.
        /// </summary>
        public static ISkin GetNewSkin()
        {
            return new Skin();            
        }

        /// <summary>
        /// Loads the named skin from its folder. If loading fails, the skin still comes back with
        /// default items, and the reason is in LastException.
        /// </summary>
        public static ISkin GetSkin(string Name)
        {
            return new Skin(Name);
        }

        /// <summary>
        /// Returns the path of SKINS\&lt;SkinName&gt;\Preview1.0.htm and writes the page only when
        /// that file is absent, so an existing page is reused as it stands. The page shows a
        /// single-choice group of three radio buttons and a multiple-choice group of four
        /// checkboxes, and it refers to the script folder and the skin name.
        /// </summary>
        public static string GeneratesPreview(string SkinName)
        {
            Settings oSetting = Settings.GetInstance();
            string ScriptPath = oSetting[Settings.SCRIPTS_PATH];
            // Backslashes are doubled because this path is placed inside JavaScript string
            // literals in the page, where a single backslash would start an escape. The file path
            // built on the next line uses the undoubled setting.
            ScriptPath = ScriptPath.Replace("\\", "\\\\");
            string FILE_FORMAT = oSetting[Settings.SCRIPTS_PATH] + "SKINS\\" + SkinName + "\\Preview{0}.htm";
            // The {0} slot gets "1.0", so the file is named Preview1.0.htm.
            string FilePath = string.Format(FILE_FORMAT, "1.0");

            if (!File.Exists(FilePath))
            {
                // The page is written as UTF-8, so non-ASCII characters in the path or skin name
                // are kept.
                StreamWriter oWriter = new StreamWriter(FilePath, false, System.Text.Encoding.UTF8);
                string BaseHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\"><html><head><style type=\"text/css\"></style><script language=\"javascript\" type=\"text/javascript\" src=\"file:///{0}SyvonixScript.js\"></script><script language=\"Javascript\" type=\"text/javascript\">try{SyvonixScript.pathOfScripts='file:///{0}';SyvonixScript.skinName=\"{1}\";SyvonixScript.languageId=2057;SyvonixScript.load(1.1);}catch(e){}</script></head><body><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td><span id=\"cpt0\">Single</span></td></tr><tr><td><input type=\"radio\" checked name=\"U0\" value=\"1\" iscustomctrl=\"1\" /><span id=\"cpt0 1\">Option 1</span></td></tr><tr><td><input type=\"radio\" name=\"U0\" value=\"2\" iscustomctrl=\"1\" /><span id=\"cpt0 2\">Option 2</span></td></tr><tr><td><input type=\"radio\" name=\"U0\" value=\"3\" iscustomctrl=\"1\"/><span id=\"cpt0 3\">Option 3</span></td></tr><tr style=\"padding-top:5px;padding-bottom:5px\"><td><hr /></td></tr><tr><td><span id=\"cpt1\">Multiple</span></td></tr><tr><td><input type=\"checkbox\" checked name=\"M1 11\" iscustomctrl=\"1\"><span id=\"cpt1 11\">Response A</span></td></tr><tr><td><input type=\"checkbox\" name=\"M1 12\" iscustomctrl=\"1\"><span id=\"cpt1 12\">Response B</span></td></tr><tr><td><input type=\"checkbox\" name=\"M1 13\" iscustomctrl=\"1\"><span id=\"cpt1 13\">Response C</span></td></tr><tr><td><input type=\"checkbox\" name=\"M1 14\" isexclu=\"1\" iscustomctrl=\"1\"><span id=\"cpt1 14\">Response D</span></td></tr></table><script language=\"Javascript\">try {ErrorStack.displayMode=eErrorDisplayMode.none;ValidatorSummary.mode=eValidatorSummaryMode.NONE;}catch(ex){}try {QuestionHandler.add(new Question(0,'Single','Single',eQuestionType.single,true)).init();QuestionHandler.add(new Question(1,'Multiple','Multiple',eQuestionType.multiple,true)).init();}catch (ex){}</script></body></html>";
                // Replace is used instead of string.Format because the page contains braces in its
                // script blocks, which string.Format would reject as bad format items.
                BaseHtml = BaseHtml.Replace("{0}", ScriptPath);
                BaseHtml = BaseHtml.Replace("{1}", SkinName);
                oWriter.Write(BaseHtml);
                oWriter.Close();
            }
            // The path is returned whether the page was written now or already existed.
            return FilePath;
        }

        /// <summary>
        /// Deletes the file that FILE_FORMAT names with an empty slot, and the same name with an
        /// "l" appended, ignoring delete errors. For a name ending in .htm this covers both the
        /// .htm and .html forms.
        /// </summary>
        private static void CleanPreview(string FILE_FORMAT)
        {
            if (File.Exists(string.Format(FILE_FORMAT,"")))
            {
                try
                {
                    File.Delete(string.Format(FILE_FORMAT,""));
                }
                catch {}
            }
            if (File.Exists(string.Format(FILE_FORMAT,"")+"l"))
            {
                  try
                  {
                      File.Delete(string.Format(FILE_FORMAT,"") + "l");
                  }
                  catch { }
            }
        }
        /// <summary>
        /// A skin backed by two folders under SKINS: the real one named after the skin and a tmp_
        /// working copy. GetDir and GetName choose between them through _UseTemp, so the same
        /// generators serve both previews and saves.
        /// </summary>
        private class Skin : ISkin, IJavaScriptSerializer, ICloneable<ISkin>
        {
            /// <summary>
            /// Skin name. It is also the real folder name and the base of the .js and .css file
            /// names.
            /// </summary>
            private string _Name                = string.Empty;
            /// <summary>
            /// Real folder path ending in a backslash, recomputed from _Name by LoadSkin,
            /// CreateTemporaryFiles and Save.
            /// </summary>
            private string _Dir                 = string.Empty;
            private ISkinItem _Single;
            private ISkinItem _Multiple;
            /// <summary>
            /// Last recorded error. Failing steps store it here and return early instead of
            /// throwing. No method here resets it to null, so it can still describe an earlier
            /// failure.
            /// </summary>
            private System.Exception _Exception = null;
            /// <summary>
            /// True only for skins from the parameterless constructor. It lets CreateTemporaryFiles
            /// rename the skin after the free tmp_ slot it found.
            /// </summary>
            private bool _isNew                 = false;

            /// <summary>
            /// True except while Save is writing, so generated files go to the working folder by
            /// default.
            /// </summary>
            private bool _UseTemp               = true;
            /// <summary>
            /// Working-copy name and folder, of the form tmp_&lt;name&gt; or
            /// tmp_&lt;name&gt;_&lt;n&gt;. CreateTemporaryFiles sets them and Delete removes the
            /// folder.
            /// </summary>
            private string _TempName            = string.Empty;
            private string _TempDir             = string.Empty;
            
            #region ct

            /// <summary>
            /// Default items start with every option disabled and every definition empty, so the
            /// first working JS file lists all flags as false and no CSS file is written.
            /// </summary>
            public Skin()
            {
                _isNew = true;
                _Name       = "New_Skin_1";
                _Single     = new SkinItem(SINGLE);
                _Multiple   = new SkinItem(MULTIPLE);
                CreateTemporaryFiles();
            }

            /// <summary>
            /// Loads first, then supplies default items for any that loading left null, then copies
            /// everything into a fresh working folder. The working copy is made even when loading
            /// failed.
            /// </summary>
            public Skin(string Name)
            {
                _Name = Name;
                LoadSkin();
                if (_Single == null)
                {
                    _Single     = new SkinItem(SINGLE);
                }
                if (_Multiple == null)
                {
                    _Multiple   = new SkinItem(MULTIPLE);
                }
                CreateTemporaryFiles();
            }

            /// <summary>
            /// Bare constructor for GetCopy. It skips loading and creates no working folder; the
            /// bool only selects this overload.
            /// </summary>
            private Skin(string Name, bool IsCopy)
            {
                _Name = Name;
            }

            #endregion

            #region Loading

            /// <summary>
            /// Checks the SKINS folder, the skin folder and &lt;name&gt;.js in that order, stopping
            /// at the first one missing with its message in _Exception; the CSS file is optional.
            /// After the items are built, each image definition is set to its expected path, e.g.
            /// SKINS\Blue\RadioOn.png, without checking that the file exists. CopyImageToDirectory
            /// later turns a missing file into an empty definition.
            /// </summary>
            private void LoadSkin()
            {
                Settings oSetting = Settings.GetInstance();
                string ParentDir = oSetting[Settings.SCRIPTS_PATH] + "SKINS\\";
                if (!Directory.Exists(ParentDir))
                {
                    _Exception = new Exception("Cannot found the SKINS folder. Please verify your settings.");
                    return;
                }
                _Dir = ParentDir + _Name + "\\";
                if (!Directory.Exists(_Dir))
                {
                    _Exception = new Exception("Path '" + _Dir + "' cannot be found.");
                    return;
                }
                // Format with one slot for the extension: SKINS\Blue\Blue.{0} gives Blue.js and
                // Blue.css.
                string FILE_FORMAT  = _Dir + _Name + ".{0}";
                string JS_FILE_PATH = string.Format(FILE_FORMAT, "js");
                if (!File.Exists(JS_FILE_PATH))
                {
                    _Exception = new Exception("The javascript of skin cannot be found");
                    return;
                }
                // When this fails, the items stay null and the image paths below are not set; the
                // constructor then supplies defaults.
                if (!LoadResourceFiles(FILE_FORMAT)) return;

                _Single.Image.DefinitionOn      = _Dir + String.Format(SINGLE_IMAGE_FORMAT, ON);
                _Single.Image.DefinitionOff     = _Dir + String.Format(SINGLE_IMAGE_FORMAT, OFF);
                _Single.Image.DefinitionOver    = _Dir + String.Format(SINGLE_IMAGE_FORMAT, OVER);
                _Single.Image.DefinitionPress   = _Dir + String.Format(SINGLE_IMAGE_FORMAT, PRESS);

                _Multiple.Image.DefinitionOn    = _Dir + String.Format(MULTIPLE_IMAGE_FORMAT, ON);
                _Multiple.Image.DefinitionOff   = _Dir + String.Format(MULTIPLE_IMAGE_FORMAT, OFF);
                _Multiple.Image.DefinitionOver  = _Dir + String.Format(MULTIPLE_IMAGE_FORMAT, OVER);
                _Multiple.Image.DefinitionPress = _Dir + String.Format(MULTIPLE_IMAGE_FORMAT, PRESS);
            }
            
            /// <summary>
            /// Builds both items from the JS table, adding CSS entries only for keys the JS table
            /// lacks. A CSS decode error leaves empty CSS tables and sets _Exception, but loading
            /// goes on. Only a failed or malformed JS file makes this return false.
            /// </summary>
            private bool LoadResourceFiles(string FileFormat)
            {
                Hashtable oHashJS = JavaScriptToHashtable(FileFormat);
                if (oHashJS == null) return false;
                Hashtable oHashCSS = CSSToHashtable(FileFormat);

                // JavaScriptToHashtable has already checked that both keys exist.
                Hashtable oHashSingle = (Hashtable)oHashJS[SINGLE];
                Hashtable oHashMultiple = (Hashtable)oHashJS[MULTIPLE];
                
                // CSSToHashtable always returns a table with single and multiple keys: either its
                // empty defaults or a decoded table it has checked.
                ConcatHashtable(ref oHashSingle, (Hashtable)oHashCSS[SINGLE]);
                ConcatHashtable(ref oHashMultiple, (Hashtable)oHashCSS[MULTIPLE]);
                
                _Single     = new SkinItem(SINGLE, oHashSingle);
                _Multiple   = new SkinItem(MULTIPLE, oHashMultiple);

                return true;
            }

            /// <summary>
            /// Reads &lt;name&gt;.js, reduces it to JSON text and decodes it. Returns null, with
            /// _Exception set, when decoding fails or the object lacks either the single or the
            /// multiple key.
            /// </summary>
            private Hashtable JavaScriptToHashtable(string FileFormat)
            {
                StreamReader Reader = new StreamReader(string.Format(FileFormat, "js"));
                string Result       = Reader.ReadToEnd();
                Reader.Close();
                
                Result = JavaScriptToJSON(Result);
                // The prefix removed here must match the assignment line that ToJavaScript writes,
                // with no spaces, because whitespace is already gone, in the name as well. It is
                // matched against _Name, so a script file written under a temporary name keeps its
                // prefix and fails to decode.
                Result = Result.Replace("SyvonixScript.skinsCollection['" + Regex.Replace(_Name, @"\s", string.Empty) + "']=", string.Empty);
                // The decoder signals failure with null. The error index and snippet it keeps are
                // copied into the exception message.
                object oResult = JSON.JsonDecode(Result);
                if (oResult == null)
                {
                    _Exception = new Exception("JSON decode error index: " + JSON.GetLastErrorIndex() + " Snippet: " + JSON.GetLastErrorSnippet());
                    return null;
                }
                Hashtable oHash = (Hashtable)oResult;
                if (!oHash.ContainsKey(SINGLE) || !oHash.ContainsKey(MULTIPLE))
                {
                    _Exception = new Exception("Incorrect format of JavaScript file");
                    return null;
                }
                return oHash;
            }
            
            /// <summary>
            /// Transforms the javascript code into a json format
            /// </summary>
            /// <param name="Text">Javascript code</param>
            /// <returns>JSON code</returns>
            private string JavaScriptToJSON(string Text)
            {
                string _Text = Text;

                // Drops each // comment up to the end of its line, together with the whitespace
                // before it. This also removes the ///<summary> lines that ToJavaScript writes.
                Regex Rx = new Regex(@"\s*/{2,}.*");
                _Text = Rx.Replace(_Text, string.Empty);

                // Then all whitespace is removed, including spaces inside values.
                Rx = new Regex(@"\s");
                _Text = Rx.Replace(_Text, string.Empty);

                // Quotes each bare key that follows { or , and runs up to a colon. Trace:
                // {single:{useImage:true,useImageOver:false becomes
                // {"single":{"useImage":true,"useImageOver":false.
                Rx = new Regex(@"([{|,])([^:,}{\[\]]+)([:])");
                _Text = Rx.Replace(_Text, @"$1""$2""$3");
                
                return _Text;
            }

            /// <summary>
            /// Reads &lt;name&gt;.css if it exists and turns it into a table shaped like the JS
            /// one: single and multiple, each mapping keys such as single-on to the declaration
            /// text. A missing file, a decode error or a wrong shape all return the empty default
            /// table, and the last two also set _Exception.
            /// </summary>
            private Hashtable CSSToHashtable(string FileFormat)
            {
                Hashtable oResult = new Hashtable();
                oResult.Add(SINGLE, new Hashtable());
                oResult.Add(MULTIPLE, new Hashtable());
                if (!File.Exists(string.Format(FileFormat, "css"))) return oResult;
                StreamReader Reader = new StreamReader(string.Format(FileFormat, "css"));
                string Result       = Reader.ReadToEnd();
                Reader.Close();

                Result = CSSToJSON(Result);
                object oResultObject = JSON.JsonDecode(Result);
                if (oResultObject == null)
                {
                    _Exception = new Exception("JSON decode error index: " + JSON.GetLastErrorIndex() + " Snippet: " + JSON.GetLastErrorSnippet());
                    return oResult;
                }
                Hashtable oHash = (Hashtable)oResultObject;
                if (!oHash.ContainsKey(SINGLE) || !oHash.ContainsKey(MULTIPLE))
                {
                    _Exception = new Exception("Incorrect format of CSS file");
                    return oResult;
                }
                return oHash;
            }

            /// <summary>
            /// Transforms the css code into a json format
            /// </summary>
            /// <param name="Text">Css code</param>
            /// <returns>Json code</returns>
            private string CSSToJSON(string Text)
            {
                string _Text = Text;

                Regex Rx = new Regex(@"/\*..*?\*/", RegexOptions.Singleline);
                _Text = Rx.Replace(_Text, string.Empty);

                Rx = new Regex(@"\s*/{2,}.*");
                _Text = Rx.Replace(_Text, string.Empty);

                // Removes tabs and line breaks but keeps spaces, so declaration text keeps its
                // inner spaces.
                Rx = new Regex(@"[\t|\r\n]");
                _Text = Rx.Replace(_Text, string.Empty);

                // Strips the leading .<skin name>- from each selector, whatever name the file was
                // written under. Trace: .tmp_Blue-single-on {color:red;} becomes single-on
                // {color:red;}.
                Rx = new Regex(@"(\..+?-)((?:single|multiple)-(?:on|off|over|press)\s*\{.*?\})");
                _Text = Rx.Replace(_Text, "$2");

                string[] Results         = new string[] { SINGLE, MULTIPLE };
                string[] Suffixs         = new string[] { SINGLE_CLASS_SUFFIX_FORMAT, MULTIPLE_CLASS_SUFFIX_FORMAT };
                string FinalResult = string.Empty;
                for (int i = 0; i < Results.Length; i++)
                {
                    // For each item, every state rule becomes a JSON pair: the key comes from the
                    // matching suffix format and the value is the rule body as a string.
                    Rx = new Regex(Results[i] + @"-(on|off|over|press)\s*\{(.*?)\}");
                    MatchCollection Mc = Rx.Matches(_Text);
                    string Result = string.Empty;
                    foreach (Match M in Mc)
                    {
                        if (Result.Length > 0) Result = Result + ",";
                        // Backslashes and double quotes in the body are escaped so the value stays
                        // a valid JSON string.
                        Result = Result + "\"" + string.Format(Suffixs[i], M.Groups[1].Value) + "\":\"" + M.Groups[2].Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                    }
                    Result = "\"" + Results[i] + "\":{" + Result + "}";
                    if (FinalResult.Length > 0) FinalResult = FinalResult + ",";
                    FinalResult = FinalResult + Result;
                }
                // Trace: a file holding only .Blue-single-on {color:red;} yields
                // {"single":{"single-on":"color:red;"},"multiple":{}}.
                FinalResult = "{" + FinalResult + "}";
                return FinalResult;
            }

            /// <summary>
            /// Concats two hashtables
            /// </summary>
            private void ConcatHashtable(ref Hashtable Hash1, Hashtable Hash2)
            {
                // Adds only keys that Hash1 lacks, so on a clash the JavaScript value wins over
                // the CSS one. Hash1 is changed in place.
                foreach (object Key in Hash2.Keys)
                {
                    if (!Hash1.ContainsKey(Key))
                    {
                        Hash1.Add(Key, Hash2[Key]);
                    }
                }
            }

            #endregion

            #region Create files

            /// <summary>
            /// Picks a free working folder and fills it with the current JS, CSS and images. Stops
            /// with _Exception set if SKINS is missing or the folder cannot be created. Trace for
            /// Blue: tmp_Blue is tried first; if it exists, tmp_Blue_1 is tried, then tmp_Blue_2,
            /// and so on.
            /// </summary>
            private void CreateTemporaryFiles()
            {
                Settings oSetting = Settings.GetInstance();
                string ParentDir = oSetting[Settings.SCRIPTS_PATH] + "SKINS\\";
                if (!Directory.Exists(ParentDir))
                {
                    _Exception = new Exception("Cannot found the SKINS folder. Please verify your settings.");
                    return;
                }

                _Dir                = ParentDir + _Name + "\\";
                _TempName           = "tmp_" + _Name;
                _TempDir            = ParentDir + _TempName + "\\";

                int c               = 1;

                while (Directory.Exists(_TempDir))
                {
                    _TempName       = "tmp_" + _Name + "_" + c.ToString();
                    _TempDir        = ParentDir + _TempName + "\\";
                    c++;
                }

                if (_isNew)
                {
                    // A new skin is named after the loop counter. If tmp_New_Skin_1 and
                    // tmp_New_Skin_1_1 both exist, the loop ends with c = 3, so the name becomes
                    // "New_Skin_3".
                    _Name = "New_Skin_" + c.ToString();
                    _Dir = ParentDir + _Name + "\\";
                }

                try
                {
                    Directory.CreateDirectory(_TempDir);
                }
                catch (Exception e)
                {
                    _Exception = e;
                    return;
                }
                
                // _UseTemp is true here, so these write into the working folder. The image step
                // also rewrites the image definitions to point at the copies there.
                GenerateJSFile();
                GenerateCSSFile();
                GenerateImageFiles();
            }

            /// <summary>
            /// Overwrites &lt;name&gt;.js in the folder GetDir selects. ASCII encoding turns any
            /// non-ASCII character, for example in the skin name, into '?'.
            /// </summary>
            private void GenerateJSFile()
            {
                StreamWriter JSWriter   = new StreamWriter(GetDir() + GetName() + ".js", false, System.Text.Encoding.ASCII);
                JSWriter.Write(ToJavaScript());
                JSWriter.Close();
            }

            /// <summary>
            /// Writes the CSS only when at least one item has its class option enabled. Otherwise
            /// an existing CSS file is renamed to .css.bak, replacing any older backup, so loading
            /// no longer finds it; rename errors are ignored.
            /// </summary>
            private void GenerateCSSFile()
            {
                string FilePath = GetDir() + GetName() + ".css";
                if(_Single.Class.Enable || _Multiple.Class.Enable)
                {
                    StreamWriter CSSWriter  = new StreamWriter(FilePath, false, System.Text.Encoding.UTF8);
                    CSSWriter.Write(ToCSS());
                    CSSWriter.Close();
                }
                else
                {
                    if (File.Exists(FilePath))
                    {
                        try
                        {
                            if (File.Exists(FilePath + ".bak")) File.Delete(FilePath + ".bak");
                            File.Move(FilePath, FilePath + ".bak");
                        }
                        catch { }
                    }
                }
            }

            /// <summary>
            /// Copies one state image into the target folder under its standard name, e.g.
            /// CheckOver.png, and returns the new path. An empty or missing source returns an empty
            /// string, which clears that definition.
            /// </summary>
            private string CopyImageToDirectory(string Source, string ImageNameFormat, string Suffix)
            {
                if (Source == System.String.Empty)
                {
                    return String.Empty;
                }
                if (!File.Exists(Source))
                {
                    return String.Empty;
                }
                
                string Destination = GetDir() + String.Format(ImageNameFormat, Suffix);
                // Overwrites an existing image of the same name. The returned destination path
                // replaces the source in the definition, so after a save the definitions point
                // into the folder that was written to, and a second save leaves them in place.
                if (Source != Destination) File.Copy(Source, Destination, true);
                return Destination;
            }
            
            /// <summary>
            /// Handles all eight states. Each one writes a distinct file, so their order does not
            /// matter.
            /// </summary>
            private void GenerateImageFiles()
            {
                _Single.Image.DefinitionOn      = CopyImageToDirectory(_Single.Image.DefinitionOn, SINGLE_IMAGE_FORMAT, ON);
                _Single.Image.DefinitionOff     = CopyImageToDirectory(_Single.Image.DefinitionOff, SINGLE_IMAGE_FORMAT, OFF);
                _Single.Image.DefinitionOver    = CopyImageToDirectory(_Single.Image.DefinitionOver, SINGLE_IMAGE_FORMAT, OVER);
                _Single.Image.DefinitionPress   = CopyImageToDirectory(_Single.Image.DefinitionPress, SINGLE_IMAGE_FORMAT, PRESS);

                _Multiple.Image.DefinitionOn    = CopyImageToDirectory(_Multiple.Image.DefinitionOn, MULTIPLE_IMAGE_FORMAT, ON);
                _Multiple.Image.DefinitionOff   = CopyImageToDirectory(_Multiple.Image.DefinitionOff, MULTIPLE_IMAGE_FORMAT, OFF);
                _Multiple.Image.DefinitionOver  = CopyImageToDirectory(_Multiple.Image.DefinitionOver, MULTIPLE_IMAGE_FORMAT, OVER);
                _Multiple.Image.DefinitionPress = CopyImageToDirectory(_Multiple.Image.DefinitionPress, MULTIPLE_IMAGE_FORMAT, PRESS);
            }

            #endregion Create files

            /// <summary>
            /// Both accessors follow _UseTemp, which Save turns off only while it writes.
            /// </summary>
            private string GetDir()
            {
                return (_UseTemp)? _TempDir : _Dir;
            }

            private string GetName()
            {
                return (_UseTemp)? _TempName : _Name;
            }
            
            /// <summary>
            /// Zips the real folder into SKINS under a name of the form
            /// yyyy-MM-dd_HH-mm-ss_&lt;name&gt;.zip. Success needs both a true result from the
            /// compressor and the zip file existing afterwards. On failure, the compressor's own
            /// exception is kept when it has one.
            /// </summary>
            private bool BackupSkin()
            {
                Settings oSetting = Settings.GetInstance();

                string CompressFilename  = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss_") + _Name + ".zip";
                string OutputCompressPath = oSetting[Settings.SCRIPTS_PATH] + "\\SKINS\\" + CompressFilename;

                IFileCompression oFileCompression = CompressionFactory.GetFileCompression();
                oFileCompression.CompressFilePath = OutputCompressPath;
                if (!oFileCompression.CompressDirectory(_Dir))
                {
                    _Exception = (oFileCompression.LastException != null)? oFileCompression.LastException : new Exception("Cannot compress the skin directory.");
                    return false;
                }

                if (!File.Exists(OutputCompressPath))
                {
                    _Exception = new Exception("The backup file seems not exist");
                    return false;
                }
                return true;
            }

            #region ISkin

            #region Properties

            /// <summary>
            /// Setting the name moves no folder. The next Save writes under the new name and leaves
            /// the old folder in place.
            /// </summary>
            public string Name
            {
                get
                {
                    return _Name;
                }
                set
                {
                    _Name = value;
                }
            }

            public ISkinItem Single
            {
                get
                {
                    return _Single;
                }
                set
                {
                    _Single = value;
                }
            }

            public ISkinItem Multiple
            {
                get
                {
                    return _Multiple;
                }
                set
                {
                    _Multiple = value;
                }
            }

            #endregion

            /// <summary>
            /// Error from the most recent failing step, as stored in _Exception.
            /// </summary>
            public Exception LastException
            {
                get 
                { 
                    return _Exception; 
                }
            }

            /// <summary>
            /// Transforms the object into a css code
            /// </summary>
            /// <returns>Css code</returns>
            public string ToCSS()
            {
                // Class names use GetName(), so working files carry the tmp_ prefix and saved
                // files carry the real name; CSSToJSON strips either one when loading.
                StringBuilder oSb = new StringBuilder();
                oSb.Append(_Single.ToCSS(GetName()));
                oSb.Append(_Multiple.ToCSS(GetName()));
                return oSb.ToString();
            }

            /// <summary>
            /// Saves the javascript file of the skin and the resources required
            /// </summary>
            public bool Save()
            {
                // The SKINS folder must exist; the skin's own folder is created if it is missing.
                Settings oSetting = Settings.GetInstance();
                string ParentDir = oSetting[Settings.SCRIPTS_PATH] + "SKINS\\";
                if (!Directory.Exists(ParentDir))
                {
                    _Exception = new Exception("Cannot found the SKINS folder. Please verify your settings.");
                    return false;
                }

                // Recomputed here so a rename made through Name takes effect on this save.
                _Dir = ParentDir + _Name + "\\";

                if (!Directory.Exists(_Dir)) Directory.CreateDirectory(_Dir);
                // Switches the generators to the real folder. The finally block restores working
                // mode even if a write throws, although the exception still propagates to the
                // caller.
                _UseTemp = false;
                try
                {
                    GenerateJSFile();
                    GenerateCSSFile();
                    // After CreateTemporaryFiles, the image definitions point into the working
                    // folder, so the images are copied from there into the real folder, and the
                    // definitions then point at the real files.
                    GenerateImageFiles();
                }
                finally
                {
                    _UseTemp = true;
                }

                // Creates the preview page in the real folder if it is missing; the returned path
                // is not used. Save returns true once the writes finish, so failures show up as
                // exceptions rather than as false.
                GeneratesPreview(_Name);
                return true;
            }

            
            /// <summary>
            /// Backs up first when the BACKUP_SKIN_BEFORE_DELETION setting equals "True"; a failed
            /// backup aborts and keeps the folder. The working folder is removed afterwards, with
            /// errors ignored. Returns true even when the real folder never existed.
            /// </summary>
            public bool Delete()
            {
                if (Directory.Exists(_Dir))
                {
                    Settings oSettings = Settings.GetInstance();
                    if (oSettings[Settings.BACKUP_SKIN_BEFORE_DELETION] == bool.TrueString && !BackupSkin())
                    {
                        return false;
                    }

                    try
                    {
                        Directory.Delete(_Dir, true);
                    }
                    catch (Exception e)
                    {
                        _Exception = e;
                        return false;
                    }
                }
                try
                {
                    Directory.Delete(_TempDir, true);
                }
                catch { }

                return true;
            }

            public string TempDirectory
            {
                get
                {
                    return _TempDir;
                }
            }

            /// <summary>
            /// Rewrites the working JS and CSS, but not the images, and returns the working
            /// folder's preview page. That page is written only once per folder and holds just the
            /// script path and skin name, so later previews reuse it.
            /// </summary>
            public string GeneratePreview()
            {
                GenerateJSFile();
                GenerateCSSFile();
                return GeneratesPreview(_TempName);
            }
            
            #endregion ISkin

            #region IJavaScriptSerializer

            /// <summary>
            /// Transforms the object into a javascript code
            /// </summary>
            /// <returns>Javascript code</returns>
            public string ToJavaScript()
            {
                // Output is a ///-comment header followed by an object literal, holding the single
                // and multiple items, assigned to the collection entry for GetName(), e.g.
                // ['tmp_Blue']={ ... }. The header and the spaces are what JavaScriptToJSON later
                // strips.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("///<summary>");
                sb.AppendLine("///Defines the properties of skin");
                sb.AppendLine("///</summary>");
                sb.AppendLine("SyvonixScript.skinsCollection['" + GetName() + "']={");
                // This comma separates the two items; each item's own text ends without one.
                sb.Append(_Single.ToJavaScript() + ",");
                sb.Append(_Multiple.ToJavaScript());
                sb.AppendLine("}");

                return sb.ToString();
            }
            #endregion

            #region ICloneable

            /// <summary>
            /// Items are deep-copied but folders are shared. Saving either object writes the same
            /// files, while item edits stay separate. The copy is not loaded, gets no new working
            /// folder, and keeps _isNew false.
            /// </summary>
            public ISkin GetCopy()
            {
                Skin oSk = new Skin(_Name, true);
                oSk._Dir    = _Dir;
                oSk._Single = _Single.GetCopy();
                oSk._Multiple = _Multiple.GetCopy();
                oSk._Exception = _Exception;

                oSk._TempDir = _TempDir;
                oSk._TempName = _TempName;

                oSk._UseTemp = this._UseTemp;
                return oSk;
            }
            #endregion
        }


        /// <summary>
        /// One control kind, single or multiple, with its Image, Class and Style options. It writes
        /// its flags to JS and its class definitions to CSS.
        /// </summary>
        private class SkinItem : ISkinItem, IJavaScriptSerializer, ICloneable<ISkinItem>
        {
            #region Attributes

            private string _Name = string.Empty;
            private ISkinItemOptions _Image;
            private ISkinItemOptions _Class;
            private ISkinItemOptions _Style;

            #endregion

            #region Constructors and properties
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="Name">Name of the skin item</param>
            public SkinItem(string Name)
            {
                _Name       = Name;
                _Image      = new SkinItemOptions(IMAGE);
                _Class      = new SkinItemOptions(CLASS);
                _Style      = new SkinItemOptions(STYLE);
            }

            /// <summary>
            /// Builds an item from the merged JS and CSS table. Flag keys such as useImage or
            /// useClassOver are cast straight to bool. Class definitions come from CSS keys made of
            /// the item name and lowercased state, e.g. single-over. Absent keys keep the defaults
            /// of false and empty. Image and style definitions are not read here.
            /// </summary>
            public SkinItem(string Name, Hashtable Keys)
            {
                _Name = Name;
                _Image = new SkinItemOptions(IMAGE);
                if (Keys.ContainsKey("useImage"))
                {
                    _Image.Enable = (bool)Keys["useImage"];
                }
                if (Keys.ContainsKey("useImageOver"))
                {
                    _Image.Over = (bool)Keys["useImageOver"];
                }
                if (Keys.ContainsKey("useImagePress"))
                {
                    _Image.Press = (bool)Keys["useImagePress"];
                }

                _Class = new SkinItemOptions(CLASS);
                if (Keys.ContainsKey("useClass"))
                {
                    _Class.Enable = (bool)Keys["useClass"];
                }
                if (Keys.ContainsKey(_Name + "-" + ON.ToLower()))
                {
                    _Class.DefinitionOn = Keys[_Name + "-" + ON.ToLower()].ToString();
                }
                if (Keys.ContainsKey(_Name + "-" + OFF.ToLower()))
                {
                    _Class.DefinitionOff = Keys[_Name + "-" + OFF.ToLower()].ToString();
                }
                if (Keys.ContainsKey("useClassOver"))
                {
                    _Class.Over = (bool)Keys["useClassOver"];
                }
                if (Keys.ContainsKey(_Name + "-" + OVER.ToLower()))
                {
                    _Class.DefinitionOver = Keys[_Name + "-" + OVER.ToLower()].ToString();
                }
                if (Keys.ContainsKey("useClassPress"))
                {
                    _Class.Press = (bool)Keys["useClassPress"];
                }
                if (Keys.ContainsKey(_Name + "-" + PRESS.ToLower()))
                {
                    _Class.DefinitionPress = Keys[_Name + "-" + PRESS.ToLower()].ToString();
                }
                _Style = new SkinItemOptions(STYLE);

                if (Keys.ContainsKey("useStyle"))
                {
                    _Style.Enable = (bool)Keys["useStyle"];
                }
                if (Keys.ContainsKey("useStyleOver"))
                {
                    _Style.Over = (bool)Keys["useStyleOver"];
                }
                if (Keys.ContainsKey("useStylePress"))
                {
                    _Style.Press = (bool)Keys["useStylePress"];
                }
            }

            /// <summary>
            /// Name of the skin item
            /// </summary>
            public string Name
            {
                get
                {
                    return _Name;
                }
            }

            /// <summary>
            /// Definition of the image skin item
            /// </summary>
            public ISkinItemOptions Image
            {
                get
                {
                    return _Image;
                }
                set
                {
                    _Image = value;
                }
            }
            
            /// <summary>
            /// Definition of the class skin item
            /// </summary>
            public ISkinItemOptions Class
            {
                get
                {
                    return _Class;
                }
                set
                {
                    _Class = value;
                }
            }

            /// <summary>
            /// Definition of the style skin item
            /// </summary>
            public ISkinItemOptions Style
            {
                get
                {
                    return _Style;
                }
                set
                {
                    _Style = value;
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Generates the css code
            /// </summary>
            /// <param name="SkinName">Name of the skin</param>
            public string ToCSS(string SkinName)
            {
                // An item whose class option is off contributes no rules, so a skin with one
                // enabled class item gets rules for that item only.
                if (!_Class.Enable) return string.Empty;

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("/*");
                sb.AppendLine("///<summary>");
                sb.AppendLine("///Class of " + _Name + " question");
                sb.AppendLine("///</summary>");
                sb.AppendLine("*/");

                // On and off rules are always written; over and press rules only when their flags
                // are set. Trace: skin Blue, item single, definition color:red; gives
                // .Blue-single-on {, then a tab-indented color:red; line, then }.
                sb.AppendLine("." + SkinName + "-" + _Name.ToLower() + "-on {");
                sb.Append(FormatCSS(_Class.DefinitionOn));
                sb.AppendLine("}");
                sb.AppendLine("." + SkinName + "-" + _Name.ToLower() + "-off {");
                sb.Append(FormatCSS(_Class.DefinitionOff));
                sb.AppendLine("}");
                if (_Class.Over)
                {
                    sb.AppendLine("." + SkinName + "-" + _Name.ToLower() + "-over {");
                    sb.Append(FormatCSS(_Class.DefinitionOver));
                    sb.AppendLine("}");
                }
                if (_Class.Press)
                {
                    sb.AppendLine("." + SkinName + "-" + _Name.ToLower() + "-press {");
                    sb.Append(FormatCSS(_Class.DefinitionPress));
                    sb.AppendLine("}");
                }

                return sb.ToString();
            }

            /// <summary>
            /// Format the css code
            /// </summary>
            private string FormatCSS(string CssCode)
            {
                // Flattens the definition, then puts each property:value pair on its own
                // tab-indented line. Trace: color:red;font-weight:bold; becomes
                // \tcolor:red;\r\n\tfont-weight:bold;\r\n. Because line breaks are removed first,
                // only ';' ends a pair, so a final pair without ';' stays as it was.
                string Result = CssCode.Replace("\r", string.Empty);
                Result = Result.Replace("\n", string.Empty);
                Result = Result.Replace("\t", string.Empty);
                Regex Rx = new Regex(@"([^;:]+):(.*?)[;\r\n]");
                Result = Rx.Replace(Result, "\t$1:$2;\r\n");
                return Result;
            }
            
            /// <summary>
            /// Generates the javascript code
            /// </summary>
            public string ToJavaScript()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("\t\t///<summary>");
                sb.AppendLine("\t\t///Returns the properties for the " + _Name + " questions ");
                sb.AppendLine("\t\t///</summary>");
                // The item opens with name : { and is followed by the Image, Class and Style flag
                // lines. Every flag line ends with a comma, so the last one's comma must be
                // removed.
                sb.AppendLine("\t\t" + _Name + " : {");
                sb.Append(_Image.ToJavaScript());
                sb.Append(_Class.ToJavaScript());

                string _Style_ToJavaScript = _Style.ToJavaScript();
                bool _Stop = false;
                // Removes characters from the end until the one removed was a comma. Trace with a
                // \r\n line ending: ...useStylePress : false,\r\n loses \n, then \r, then the
                // comma, leaving ...false. A line break is appended again afterwards.
                while (!_Stop)
                {
                    if (_Style_ToJavaScript.Substring(_Style_ToJavaScript.Length - 1, 1) == ",") _Stop = true;
                    _Style_ToJavaScript = _Style_ToJavaScript.Remove(_Style_ToJavaScript.Length - 1, 1);
                }
                sb.Append(_Style_ToJavaScript + "\r\n");
                sb.AppendLine("\t\t}");
                return sb.ToString();
            }
            #endregion

            #region ICloneable

            /// <summary>
            /// Creates a fresh item only to carry the name, then replaces all three options with
            /// copies, so edits to the copy do not reach this item. Each option must also implement
            /// ICloneable&lt;ISkinItemOptions&gt; for the casts.
            /// </summary>
            public ISkinItem GetCopy()
            {
                SkinItem oSkIt = new SkinItem(_Name);
                oSkIt._Image = ((ICloneable<ISkinItemOptions>)_Image).GetCopy();
                oSkIt._Class = ((ICloneable<ISkinItemOptions>)_Class).GetCopy();
                oSkIt._Style = ((ICloneable<ISkinItemOptions>)_Style).GetCopy();
                return oSkIt;
            }
            #endregion
        }

        /// <summary>
        /// Flags and four state definitions for one option kind. ToJavaScript writes only the
        /// flags; class definitions reach disk through SkinItem.ToCSS, and image definitions become
        /// copied files.
        /// </summary>
        private class SkinItemOptions : ISkinItemOptions, IJavaScriptSerializer, ICloneable<ISkinItemOptions>
        {
            #region Attributes

            /// <summary>
            /// Image, Class or Style as used in this file; it forms the use&lt;Name&gt; flag keys.
            /// </summary>
            private string _Name            = string.Empty;
            /// <summary>
            /// Enable turns the option on; Over and Press add the roll-over and mouse-down states.
            /// </summary>
            private bool _Enable            = false;
            private bool _Over              = false;
            private bool _Press             = false;
            /// <summary>
            /// For images these hold file paths; for classes they hold CSS declaration text.
            /// </summary>
            private string _DefinitionOn    = string.Empty;
            private string _DefinitionOff   = string.Empty;
            private string _DefinitionOver  = string.Empty;
            private string _DefinitionPress = string.Empty;
            
            #endregion

            #region Constructors and properties

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="Name">Name of the skin item option</param>
            public SkinItemOptions(string Name)
            {
                _Name       = Name;
            }

            /// <summary>
            /// Name of the skin item option
            /// </summary>
            public string Name
            {
                get
                {
                    return _Name;
                }
            }

            /// <summary>
            /// Status of the skin item option
            /// </summary>
            public bool Enable
            {
                get
                {
                    return _Enable;
                }
                set
                {
                    _Enable = value;
                }
            }

            /// <summary>
            /// Status of the skin item option 'over'
            /// </summary>
            public bool Over
            {
                get
                {
                    return _Over;
                }
                set
                {
                    _Over = value;
                }
            }

            /// <summary>
            /// Status of the skin item option 'press'
            /// </summary>
            public bool Press
            {
                get
                {
                    return _Press;
                }
                set
                {
                    _Press = value;
                }
            }

            /// <summary>
            /// Definition of the class 'on' of the skin item option
            /// </summary>
            public string DefinitionOn
            {
                get
                {
                    return _DefinitionOn;
                }
                set
                {
                    _DefinitionOn = value;
                }
            }

            /// <summary>
            /// Definition of the class 'off' of the skin item option
            /// </summary>
            public string DefinitionOff
            {
                get
                {
                    return _DefinitionOff;
                }
                set
                {
                    _DefinitionOff = value;
                }
            }

            /// <summary>
            /// Definition of the class 'over' of the skin item option
            /// </summary>
            public string DefinitionOver
            {
                get
                {
                    return _DefinitionOver;
                }
                set
                {
                    _DefinitionOver = value;
                }
            }

            /// <summary>
            /// Definition of the class 'press' of the skin item option
            /// </summary>
            public string DefinitionPress
            {
                get
                {
                    return _DefinitionPress;
                }
                set
                {
                    _DefinitionPress = value;
                }
            }
            #endregion

            public ISkinItemOptions GetCopy(string Name)
            {
                // Copies every flag and definition under a new name. The object initializer can
                // set private fields because it runs inside the same class.
                return new SkinItemOptions(Name) { _Enable = _Enable, _Over = _Over, _Press = _Press, _DefinitionOn = _DefinitionOn, _DefinitionOff = _DefinitionOff, _DefinitionOver = _DefinitionOver, _DefinitionPress = _DefinitionPress };
            }
            #region IJavaScriptSerializer Members

            /// <summary>
            /// Generates the javascript code
            /// </summary>
            public string ToJavaScript()
            {
                StringBuilder sb = new StringBuilder();

                // Writes three commented flag lines. Trace for Image with only Enable set:
                // useImage : true, useImageOver : false, useImagePress : false, each ending in a
                // comma. Booleans are lowercased to JavaScript literals, and the key names match
                // those the SkinItem constructor reads.
                string sName = "use" + _Name;
                string[] suffix = new string[] { "", OVER, PRESS };
                string[] values = new string[] { _Enable.ToString().ToLower(), _Over.ToString().ToLower(), _Press.ToString().ToLower() };
                string[] comments = new string[] { "Use {0}", "Use {0} for roll-over", "Use {0} when the mouse-down" };
                for (int i = 0; i < values.Length; i++)
                {
                    sb.AppendLine("\t\t\t///<summary>");
                    sb.AppendLine("\t\t\t///" + String.Format(comments[i], _Name));
                    sb.AppendLine("\t\t\t///</summary>");
                    sb.AppendLine("\t\t\t" + sName + suffix[i] + " : " + values[i] + ",");
                }

                return sb.ToString();
            }
            #endregion

            public ISkinItemOptions GetCopy()
            {
                // Copy under the same name, used by SkinItem.GetCopy.
                return this.GetCopy(_Name);
            }
        }
    }
}
