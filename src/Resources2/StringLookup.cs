/*
 * Maps fixed integer ids to text: names, registry paths, XML tag names, query text and UI
 * captions. A caller asks for an id and gets the matching string, with no fallback for ids that
 * are not in the table.
 */
using System.Collections.Generic;

namespace Resources2
{
    internal static class StringLookup
    {
        /// <summary>
        /// The ids are arbitrary keys, not positions, and are neither sequential nor sorted. The
        /// same text can sit under more than one id, as "product" does. A repeated key would make
        /// the initializer's Add throw, so the class could not be loaded at all. The table is only
        /// read after it is built, so lookups from several threads at once are fine.
        /// </summary>
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            { 866, "GalreNorOlmViewer" },
            { 1054, " " },
            { 12230, "+" },
            { 10528, "mail" },
            { 10542, "IPM.Schedule" },
            { 23528, "Calendar" },
            { 23554, "IPM.Appointment" },
            { 10586, "Contacts" },
            { 23590, "IPM.Task" },
            { 23624, "IPM.TaskRequest" },
            { 23658, "Tasks" },
            { 23668, "IPM.Contact" },
            { 23688, "IPM.DistList" },
            { 23460, "paperclip.ico" },
            { 23484, "po.ico" },
            { 23500, "mailread.ico" },
            { 23512, "maillight.ico" },
            { 23580, "calendar.ico" },
            { 11116, "GALRENOR-OLM" },
            { 11154, "Software\\Vartika\\GalreNor" },
            { 11210, "License" },
            { 21064, "ProductInfo" },
            { 11226, "x2" },
            { 11234, "SELECT UUID FROM Win32_ComputerSystemProduct" },
            { 11296, "UUID" },
            { 11510, "utf-8" },
            { 20936, "http://products.vartika.invalid/productinfo?code=" },
            { 21090, "<product><title>GalreNor OLM Viewer</title><version>1.0</version>"
                + "<buyurl>https://www.vartika.invalid/buy/galrenor</buyurl><sales>sales@vartika.invalid</sales>"
                + "<support>support@vartika.invalid</support><helpurl>https://www.vartika.invalid/help/galrenor</helpurl>"
                + "<supporturl>https://www.vartika.invalid/support</supporturl><abouturl>https://www.vartika.invalid/about</abouturl>"
                + "<contacturl>https://www.vartika.invalid/contact</contacturl><demourl>https://www.vartika.invalid/demo/galrenor</demourl></product>" },
            { 23190, "product" },
            { 23208, "title" },
            { 23228, "version" },
            { 23252, "buyurl" },
            { 23274, "sales" },
            { 23294, "support" },
            { 23318, "helpurl" },
            { 23342, "supporturl" },
            { 23374, "abouturl" },
            { 23402, "contacturl" },
            { 23434, "demourl" },
            { 11618, "license" },
            { 11636, "product" },
            { 11654, "plan" },
            { 11666, "email" },
            { 11686, "machineid" },
            { 11710, "serialno" },
            { 11732, "startdate" },
            { 11756, "expirydate" },
            { 11782, "signature" },
            { 11804, "status" },
            { 11820, "Active" },
            { 12174, "GalreNor licence pass phrase" },
            { 20612, "Demo" },
            { 20816, " - Unregistered Demo" },
            { 20868, "Free" },
            { 20880, " - Registered" },
            { 20624, "The server's certificate could not be validated. Do you want to trust it?" },
            { 20716, "Certificate" },
            { 20764, "kernel32" },
            { 20784, "IsWow64Process" },
            { 33840, "imap.gmail.com" },
            { 34222, "migrateToolStripMenuItem.Image" },
            { 34306, "migrateToolStripMenuItem" },
            { 34378, "Migrate to Gmail" },
        };

        /// <summary>
        /// The indexer throws KeyNotFoundException for an id that is not in the table. It never
        /// returns null or an empty string, so a wrong id shows up as an exception at the call
        /// site.
        /// </summary>
        public static string GetString(int id)
        {
            return table[id];
        }
    }
}
