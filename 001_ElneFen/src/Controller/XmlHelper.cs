using System;
using System.Web;

namespace ElneFen.Controller
{
    public sealed class XmlHelper
    {
        /// <summary>
        /// Clean the XMl key to avoid errors wiwh the windows shell
        /// </summary>
        public static string CleanAttribute(string Value)
        {
            string sDecodedValue = Value;

            // Ampersands are hidden from HtmlEncode and put back as &amp; afterwards. The marker
            // text itself is also turned into &amp; if it is already in the input.
            sDecodedValue = sDecodedValue.Replace("&", "[+espe+]");
            sDecodedValue = HttpUtility.HtmlEncode(sDecodedValue);
            sDecodedValue = sDecodedValue.Replace("[+espe+]", "&amp;");

            return sDecodedValue;
        }
    }
}
