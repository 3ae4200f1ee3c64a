// SHELL: to be written (issue 4)
using System.Collections.Generic;

namespace GalreNor
{
    internal static class TextUtils
    {
        internal static string SafeStr(List<OLMEmailAddress> addresses) { return ""; }
        internal static string HtmlEncode(string text) { return text; }
    }
}
