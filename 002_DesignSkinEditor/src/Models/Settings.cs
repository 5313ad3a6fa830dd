using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;

namespace DesignSkinEditor.Models
{
	/// <summary>
	/// This class is used to read and write the settings of the application.
    /// This class will load all of the settings one time, and will save it
    /// only when they are changed, you can see this implementation because 
    /// is a Singleton class.
	/// </summary>
    public class Settings
    {
        /// <summary>
        /// Created lazily by GetInstance and shared by every caller afterwards.
        /// </summary>
        private static Settings _SingleSettings;
        private const string SETTINGS_FILE_NAME = "DesignSkinSettings.xml";
        private const string XML_ROOT = "DesignSkinSettings";
        private const string XML_ITEM = "Item";
        private const string XML_ITEM_KEY = "key";
        private string _strSettingsFilePath = string.Empty;
        private Hashtable _SettingsValues = new Hashtable();
        private Hashtable _BackupValues = new Hashtable();
        private bool _IsTransaction;
        private Exception _Exception;
        //Settings items names
        public const string SCRIPTS_PATH = "ScriptsPath";
        public const string SAME_CSS_CLASSES = "SameCssClasses";
        public const string BACKUP_SKIN_BEFORE_DELETION = "BackupSkinBeforeDeletion";
        //Directory names
        public const string SKINS_DIRECTORY_NAME = "SKINS";

        /// <summary>
        /// Gets the settings values.
        /// </summary>
        public static Settings GetInstance()
        {
            if (_SingleSettings == null)
                _SingleSettings = new Settings();
            return _SingleSettings;
        }
        /// <summary>
        /// Base the construct, and here loaded the settings.
        /// </summary>
        private Settings()
        {
            // GetCurrentDirectory always ends in a backslash, so the file name can be appended
            // directly.
            _strSettingsFilePath = GetCurrentDirectory() + SETTINGS_FILE_NAME;
            if (File.Exists(_strSettingsFilePath))
                LoadFromFile();
            // Runs even when the file is missing or failed to load, so the three known keys are
            // always present with defaults.
            Verify();
        }
        /// <summary>
        /// Loads the settings from the file.
        /// </summary>
        private void LoadFromFile()
        {
            // Reset first, so a failed load leaves an empty table and Verify fills in every
            // default.
            _SettingsValues = new Hashtable();
            //Initializes the xml document and load the xml values
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(_strSettingsFilePath);
            }
            catch (Exception err)
            {
                // Load errors are not thrown. They are kept in LastException and the defaults take
                // over.
                _Exception = err;
                return;
            }
            //Checkts the xml root item
            if (xmlDoc.DocumentElement.Name != XML_ROOT)
            {
                _Exception = new Exception("The root node of the settings xml file is not correct");
                return;
            }
            for (int i = 0; i < xmlDoc.DocumentElement.ChildNodes.Count; i++)
            {
                XmlNode xmlItem = xmlDoc.DocumentElement.ChildNodes[i];
                // Only Item children of the root that have a key attribute are read. When a key
                // repeats, the first occurrence wins.
                if (xmlItem.Name == XML_ITEM)
                    if (xmlItem.Attributes[XML_ITEM_KEY] != null)
                        if (!_SettingsValues.ContainsKey(xmlItem.Attributes[XML_ITEM_KEY].Value))
                            _SettingsValues.Add(xmlItem.Attributes[XML_ITEM_KEY].Value, xmlItem.InnerText);
            }
        }
        /// <summary>
        /// Procedure for verify that the settings values are correct.
        /// </summary>
        private void Verify()
        {
            if (!_SettingsValues.ContainsKey(SCRIPTS_PATH))
                _SettingsValues.Add(SCRIPTS_PATH, GetCurrentDirectory() + "Scripts\\");
            if (!_SettingsValues.ContainsKey(SAME_CSS_CLASSES))
                _SettingsValues.Add(SAME_CSS_CLASSES, bool.FalseString);
            if (!_SettingsValues.ContainsKey(BACKUP_SKIN_BEFORE_DELETION))
                _SettingsValues.Add(BACKUP_SKIN_BEFORE_DELETION, bool.TrueString);
        }
        /// <summary>
        /// Gets the current directory.
        /// </summary>
        private string GetCurrentDirectory()
        {
            string strDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // "C:\App" becomes "C:\App\".
            if(strDirectory.Substring(strDirectory.Length-1, 1) != "\\")
                strDirectory = strDirectory + "\\";
            return strDirectory;
        }
        /// <summary>
        /// Gives the access to a value of setting.
        /// </summary>
        public string this[string Key]
        {
            get
            {
                // Unknown keys read as null instead of throwing.
                if(!_SettingsValues.ContainsKey(Key))
                    return null;
                return _SettingsValues[Key].ToString();
            }
            set
            {
                if (!_SettingsValues.ContainsKey(Key))
                    _SettingsValues.Add(Key, value);
                else
                    _SettingsValues[Key] = value;
            }
        }
        /// <summary>
        /// Returns the last exception produces.
        /// </summary>
        /// <value>The last exception.</value>
        public Exception LastException
        {
            get { return _Exception; }
        }

        public bool Save()
        {
            // Validate may also append a trailing backslash to the stored Scripts path, so the
            // saved value can differ from what was set.
            if (!Validate())
                return false;
            //Create the xml code
            StringBuilder sbCode = new StringBuilder();
            sbCode.Append("<" + XML_ROOT + ">");
            foreach(object key in _SettingsValues.Keys)
                sbCode.Append("<" + XML_ITEM + " key=\"" + key.ToString() + "\">" + HTMLEncode(_SettingsValues[key].ToString()) + "</" + XML_ITEM + ">");
            sbCode.Append("</" + XML_ROOT + ">");
            //Save the code in the file
            try
            {
                // The file is fully overwritten each time, in UTF-8.
                StreamWriter writer = new StreamWriter(_strSettingsFilePath, false, Encoding.UTF8);
                writer.Write(sbCode.ToString());
                writer.Close();
            }
            catch (Exception err)
            {
                _Exception = err;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        private bool Validate()
        {
            // Verify guarantees this key exists after construction.
            string strScriptsPath = this[SCRIPTS_PATH];
            if (strScriptsPath.Length == 0)
            {
                _Exception = new Exception("The path to the 'Scripts' folder cannot be empty");
                return false;
            }
            else if (!Directory.Exists(strScriptsPath))
            {
                _Exception = new Exception("Cannot found the folder '" + strScriptsPath + "'");
                return false;
            }
            // Keeps a trailing backslash so that file names can be appended to the path.
            if (strScriptsPath.Substring(strScriptsPath.Length-1, 1) != "\\")
                this[SCRIPTS_PATH] = this[SCRIPTS_PATH] + "\\";
            return true;
        }
        /// <summary>
        /// Begins the transaction.
        /// </summary>
        public void BeginTransaction()
        {
            _IsTransaction = true;
            // A shallow clone is enough because the stored values are strings and are replaced
            // rather than changed.
            _BackupValues = (Hashtable)_SettingsValues.Clone();
        }
        /// <summary>
        /// Commits this instance.
        /// </summary>
        public bool Commit()
        {
            if (!_IsTransaction)
            {
                _Exception = new Exception("You must call the method BeginTransaction() before to call the Commit() method");
                return false;
            }
            // A failed save restores the snapshot from BeginTransaction, so every change made
            // since then is discarded.
            bool blnSave = this.Save();
            if (!blnSave)
                _SettingsValues = _BackupValues;
            _BackupValues = new Hashtable();
            _IsTransaction = false;
            return blnSave;
        }

        private string HTMLEncode(string Text)
        {
            string strTemp = Text;
            // '&' is moved out of the way first so that the '&' in "&lt;" and "&gt;" is not
            // encoded again. "a<b&c" becomes "a&lt;b&amp;c".
            strTemp = strTemp.Replace("&", "[+espe+]");
            strTemp = strTemp.Replace("<", "&lt;");
            strTemp = strTemp.Replace(">", "&gt;");
            strTemp = strTemp.Replace("[+espe+]", "&amp;");
            return strTemp;
        }
    }
}
