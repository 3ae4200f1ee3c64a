using System.Collections.Generic;
using System.Net;

namespace GalreNor
{
    internal static class TextUtils
    {
        /// <summary>The addresses as "Name &lt;address&gt;" (or whichever part there is), joined by "; "; "" for none.</summary>
        internal static string SafeStr(List<OLMEmailAddress> addresses)
        {
            if (addresses == null) return "";
            var parts = new List<string>();
            // Null entries and entries with neither part are skipped: {Ann, a@x} and {"", b@y}
            // give "Ann <a@x>; b@y".
            foreach (OLMEmailAddress a in addresses)
            {
                if (a == null) continue;
                bool hasName = !string.IsNullOrEmpty(a.Name), hasAddress = !string.IsNullOrEmpty(a.Address);
                if (hasName && hasAddress) parts.Add(a.Name + " <" + a.Address + ">");
                else if (hasName) parts.Add(a.Name);
                else if (hasAddress) parts.Add(a.Address);
            }
            return string.Join("; ", parts);
        }

        /// <summary>HTML-encodes the text and turns its line breaks into &lt;br/&gt;.</summary>
        internal static string HtmlEncode(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            // Encoding comes first so the added <br/> stays markup; \r\n is folded first so it
            // gives one <br/>, not two.
            return WebUtility.HtmlEncode(text).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br/>");
        }
    }
}
