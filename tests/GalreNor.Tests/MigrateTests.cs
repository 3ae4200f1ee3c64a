using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using Xunit;

namespace GalreNor.Tests
{
    /// <summary>Migration against the IMAP stand-in (stubs/imap/dovecot.sh start).</summary>
    public class MigrateTests
    {
        /// <summary>
        /// Each value comes from an environment variable or falls back to the default shown;
        /// Mailbox parses Port, so it must be a whole number.
        /// </summary>
        static readonly string Port = Environment.GetEnvironmentVariable("IMAP_STANDIN_PORT") ?? "10143";
        static readonly string User = Environment.GetEnvironmentVariable("IMAP_STANDIN_USER") ?? "testuser";
        static readonly string Password = Environment.GetEnvironmentVariable("IMAP_STANDIN_PASSWORD") ?? "testpass";

        /// <summary>The upload's .eml files left in the migrator's temp folder by the last Migrate.</summary>
        static string[] TempEml;

        /// <summary>
        /// Pass completes as false when the run stops early, as on a refused login; the status is
        /// then read at once without waiting. user replaces only the account name, and the password
        /// is passed separately.
        /// </summary>
        static string Migrate(string olm, string password, bool completes = true, string user = null)
        {
            string status = null;
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);
                GMailMigrator migrator = null;
                Ui.OnForm<GMailMigrator>(m =>
                {
                    migrator = m;
                    ((TextBox)Ui.Field(m, "txtUserName")).Text = user ?? User;
                    ((TextBox)Ui.Field(m, "txtPassword")).Text = password;
                    ((TextBox)Ui.Field(m, "txtImapServer")).Text = "127.0.0.1";
                    ((ComboBox)Ui.Field(m, "cmbEncryption")).SelectedItem = "Nothing";
                    ((TextBox)Ui.Field(m, "txtImapPort")).Text = Port;
                    ((Button)Ui.Field(m, "btnStart")).PerformClick();
                    Label label = (Label)Ui.Field(m, "lblStatus");
                    // "Completed..." is a prefix, so this also ends the wait when the status adds
                    // a count of mails not uploaded.
                    if (completes)
                        Ui.Pump(() => label.Text.StartsWith("Completed..."), 120);
                    status = label.Text;
                    // all but the converter's own scratch file
                    TempEml = Directory.GetFiles((string)Ui.Field(m, "tempPath"), "*.eml").Where(f => Path.GetFileName(f) != "outputmsg.eml").ToArray();
                    m.Close();
                });
                ((ToolStrip)Ui.Field(form, "toolbar")).Items.Cast<ToolStripItem>().First(i => i.Text == "Details").PerformClick();
                // The Details toolbar item opens the migrator that the handler fills and closes,
                // so the migrator must be disposed once the click returns.
                Assert.True(migrator.IsDisposed);
            }));
            return status;
        }

        static List<MimeMessage> Mailbox(string folderName)
        {
            using (var imap = new ImapClient())
            {
                // No TLS, to match the "Nothing" encryption chosen in the dialog. The folder is
                // opened read-only so checking changes nothing on the server.
                imap.Connect("127.0.0.1", int.Parse(Port), SecureSocketOptions.None);
                imap.Authenticate(User, Password);
                IMailFolder folder = imap.GetFolder(folderName);
                folder.Open(FolderAccess.ReadOnly);
                // ToList fetches every message, indexes 0 to Count-1, before the using block
                // disposes the client.
                return Enumerable.Range(0, folder.Count).Select(i => folder.GetMessage(i)).ToList();
            }
        }

        static string MailFolder(string name, int mails, string attachmentOf = null)
        {
            // Zip entry names use "/". Mail i is stored as message_ plus five digits, so i = 1
            // gives message_00001.xml.
            string dir = "Local/com.microsoft.__Messages/" + name;
            var entries = new List<string>(Olm.Dirs(dir));
            for (int i = 1; i <= mails; i++)
            {
                // Only the first mail refers to the attachment, and only when attachmentOf, the
                // attachment's text, is given.
                string attachment = i == 1 && attachmentOf != null ? "Local/com.microsoft.__Attachments/report.txt" : null;
                entries.Add(dir + "/message_" + i.ToString("00000") + ".xml");
                entries.Add(Olm.MailXml("Mail " + i, "Sender " + i, "sender" + i + "@example.org", "Body " + i, attachment));
            }
            if (attachmentOf != null)
            {
                // Adds the attachments folder, then the attachment's name followed by its text,
                // the same name-then-content order used for the mails.
                entries.AddRange(new[] { "Local/com.microsoft.__Attachments/", "Local/com.microsoft.__Attachments/report.txt", attachmentOf });
            }
            return Olm.Make(entries.ToArray());
        }

        [Fact]
        public void CheckedFolderMailsAreAppendedToAnImapFolderUnderInbox()
        {
            string name = "Run" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A random suffix keeps this run's server folder apart from earlier runs on the same
            // server.
            Assert.Equal("Completed...", Migrate(MailFolder(name, 2, "hello"), Password));

            // The checked folder's archive path is rebuilt under INBOX with "/" between its parts.
            List<MimeMessage> mails = Mailbox("INBOX/Local/com.microsoft.__Messages/" + name);
            // Sorting the subjects means the order in which mails were appended is not checked.
            Assert.Equal(new[] { "Mail 1", "Mail 2" }, mails.Select(m => m.Subject).OrderBy(s => s));
            MimeMessage first = mails.Single(m => m.Subject == "Mail 1");
            Assert.Equal("sender1@example.org", first.From.Mailboxes.Single().Address);
            Assert.Equal("report.txt", first.Attachments.OfType<MimePart>().Single().FileName);
        }

        [Fact]
        public void AnUnregisteredCopyMigratesThirtyMailsAFolder()
        {
            string name = "Demo" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Migrate(MailFolder(name, 31), Password);
            // Of 31 mails in one folder, an unregistered copy uploads 30.
            Assert.Equal(30, Mailbox("INBOX/Local/com.microsoft.__Messages/" + name).Count);
        }

        [Fact]
        public void MailsTheServerRefusesAreReportedAndTheirTempFilesRemoved()
        {
            // the stand-in's "fulluser" has a full mailbox: the server refuses each append
            string name = "Full" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The status counts both refused mails, and TempEml must be empty, so the .eml files
            // made for them were deleted.
            Assert.Equal("Completed... mails not uploaded: 2", Migrate(MailFolder(name, 2), Password, user: "fulluser"));
            Assert.Equal(new string[0], TempEml);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedAndAWrongOneFailsToLogIn()
        {
            string olm = MailFolder("Refused", 1);
            // An empty password stops the run before it connects: a box asks for the password and
            // the label keeps its in-progress text.
            string status = Migrate(olm, "", false);
            Assert.Contains("Password missing!", Ui.BoxTexts());
            Assert.Equal("Migration in progress...", status);

            status = Migrate(olm, "wrong", false);
            Assert.Contains(Ui.BoxTexts(), t => t.StartsWith("Error logging into IMAP server"));
            // A wrong password does reach the server, and the failed login's message ends up in
            // both a box and the status.
            Assert.Contains("Authentication failed", status);
        }
    }
}
