/*
 * Reads a per-culture string table from an XML file on first use and uses it to look up texts and
 * set them on form controls. GetTranslation fills a static dictionary through InitTranslations on
 * first use, and GetLabel, t and TranslateForm all read through it. The dictionary is created
 * before loading starts, so a missing file or language leaves it empty, and lookups then return an
 * empty string.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ElneFen.Controller
{
    public sealed class Translations
    {
        #region Variables

        /// <summary>
        /// Null means not loaded yet; once assigned it is kept for the life of the process, even
        /// when empty.
        /// </summary>
        private static IDictionary<string, string> _arrLanguageList;


        #endregion

        private static IDictionary<string, string> GetTranslation()
        {
            // A failed load is never retried, because InitTranslations assigns the dictionary
            // before any early return.
            if (_arrLanguageList == null)
            {
                InitTranslations();
            }
            return _arrLanguageList;
        }


        private static void InitTranslations()
        {

            _arrLanguageList = new Dictionary<string, string>();

            string sFilename = "LanguageTable.xml";

            XmlDocument doc = new XmlDocument();
            // Stops the document from fetching external resources such as DTDs while loading.
            doc.XmlResolver = null;
            try
            {
                // A relative name resolves against the current working directory; any load or
                // parse error leaves the table empty.
                doc.Load(sFilename);
            }
            catch
            {
                return;
            }
            if (doc.DocumentElement.ChildNodes.Count == 0)
            {
                return;
            }

            XmlNode xnDefaultLanguage = null;
            XmlNode xnCurrentLanguage = null;
            // Ids are compared with the current culture's LCID as a decimal string. With culture
            // 1036 and nodes 1033 and 1036, node 1036 wins and ends the scan; with only 1033, it
            // becomes the fallback.
            foreach (XmlNode child in doc.DocumentElement.ChildNodes)
            {
                if (child.Attributes != null && child.Attributes["id"] != null)
                {
                    if (child.Attributes["id"].Value == System.Globalization.CultureInfo.CurrentCulture.LCID.ToString())
                    {
                        xnCurrentLanguage = child;
                        break;
                    }
                    else if (child.Attributes["id"].Value == "1033")
                    {
                        xnDefaultLanguage = child;
                    }
                }
            }

            if (xnDefaultLanguage == null && xnCurrentLanguage == null)
            {
                return;
            }

            if (xnCurrentLanguage == null && xnDefaultLanguage != null)
            {
                xnCurrentLanguage = xnDefaultLanguage;
            }

            foreach (XmlNode item in xnCurrentLanguage)
            {
                // Entries without an id are skipped, and for a repeated id the first one is kept.
                if (item.Attributes != null && item.Attributes["id"] != null && !_arrLanguageList.ContainsKey(item.Attributes["id"].Value))
                {
                    _arrLanguageList.Add(item.Attributes["id"].Value, item.InnerText);
                }
            }
        }

        /// <summary>
        /// Translate the texts in a form according to the current language table. A component has got its label taken from the component name.
        /// </summary>
        /// <param name="MyForm"></param>
        public static void TranslateForm(Form MyForm)
        {

            // Only direct children of the form are visited, so controls nested in panels are not
            // translated.
            foreach (Control ctrl in MyForm.Controls)
            {
                if (!string.IsNullOrEmpty(GetLabel(ctrl.Name)))
                {
                    ctrl.Text = GetLabel(ctrl.Name);
                }
            }
        }

        /// <summary>
        /// Returns the translation of a component.
        /// </summary>
        /// <param name="Key">Key which identify the text to be translated. Used to be the component name.</param>
        /// <returns></returns>
        public static string GetLabel(string Key)
        {
            IDictionary<string, string> dict = GetTranslation();
            // A null key throws from ContainsKey, and a missing key looks the same as an empty
            // translation.
            if (!dict.ContainsKey(Key))
            {
                return string.Empty;
            }
            return dict[Key];
        }

        /// <summary>
        /// Returns the translation of a key; the same lookup as GetLabel.
        /// </summary>
        public static string t(string Key)
        {
            return GetLabel(Key);
        }

    }
}
