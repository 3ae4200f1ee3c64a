/*
 * Runs the Save As export on generated .olm files and reads the result back with MimeKit. One .eml
 * per mail of each checked folder must appear under destination, in a folder named after the
 * archive, with subject, sender, date, body and attachment intact. SaveAs drives the
 * OLMExportOptions dialog opened from saveAsMenuItem. It returns the status label and the cancel
 * button's caption joined by "|", so one string shows both the outcome and whether the run ended.
 * Other tests cover an empty destination, an unwritable one and the 30-mail-per-folder limit of an
 * unregistered copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace GalreNor.Tests
{
    /// <summary>File ▸ "Save As VartikaOLM": the checked folders' mails saved as .eml files.</summary>
    public class SaveAsTests
    {
        /// <summary>Opens the dialog from the File menu, types the destination, clicks Start, waits for the end; returns the status text.</summary>
        static string SaveAs(Form1 form, string destination)
        {
            string status = null;
            OLMExportOptions dialog = null;
            Ui.OnForm<OLMExportOptions>(d =>
            {
                dialog = d;
                ((TextBox)Ui.Field(d, "txtDestination")).Text = destination;
                ((Button)Ui.Field(d, "btnStart")).PerformClick();
                Label label = (Label)Ui.Field(d, "lblStatus");
                Button cancel = (Button)Ui.Field(d, "btnCancel");
                // An empty destination is refused at once, so there is nothing to wait for.
                // Otherwise the run has ended when the cancel button's text becomes Close.
                if (destination != "")
                    Ui.Pump(() => cancel.Text == "Close");
                // For example, a finished run gives "Completed...|Close" and a refused one "Click
                // start >>>|Cancel".
                status = label.Text + "|" + cancel.Text;
                d.Close();
            });
            ((ToolStripMenuItem)Ui.Field(form, "saveAsMenuItem")).PerformClick();
            Assert.True(dialog.IsDisposed);
            return status;
        }

        /// <summary>
        /// The export root is named after the archive file without its extension; for example,
        /// test.olm gives test.
        /// </summary>
        static string StoreName(string olm) => Path.GetFileNameWithoutExtension(olm);

        [Fact]
        public void SavesTheCheckedFoldersMailsAsEml()
        {
            const string inbox = "Inbox", sent = "Sent", drafts = "Drafts";
            // The attachment path uses "\" as the mail XML refers to it, while its zip entry below
            // uses the same path with "/".
            string att = Olm.Mail + inbox + "\\com.microsoft.__Attachments\\note.txt";
            var entries = new List<string>(Olm.Dirs("Local/com.microsoft.__Messages/" + inbox + "/com.microsoft.__Attachments",
                "Local/com.microsoft.__Messages/" + sent, "Local/com.microsoft.__Messages/" + drafts));
            // The first body holds encoded CR and LF, and the second subject an encoded ampersand,
            // so the export must decode the XML text. Drafts exists only to be unchecked.
            entries.AddRange(new[]
            {
                att.Replace('\\', '/'), "hello",
                "Local/com.microsoft.__Messages/" + inbox + "/message_00001.xml", Olm.MailXml("First", "Alice A", "alice@example.org", "Body one&#13;&#10;second line", att),
                "Local/com.microsoft.__Messages/" + inbox + "/message_00002.xml", Olm.MailXml("Second &-%amp; more", "Bob B", "bob@example.org", "Body two"),
                "Local/com.microsoft.__Messages/" + sent + "/message_00001.xml", Olm.MailXml("Third", "Carol C", "carol@example.org", "Body three"),
                "Local/com.microsoft.__Messages/" + drafts + "/message_00001.xml", Olm.MailXml("Unchecked", "Dan D", "dan@example.org", "Body four"),
            });
            string olm = Olm.Make(entries.ToArray());
            string destination = Path.Combine(Path.GetTempPath(), "saveas-" + Guid.NewGuid().ToString("N"));

            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);
                // Unchecking Drafts must keep its mail out of the export.
                Ui.Node(form, "Local\\com.microsoft.__Messages\\" + drafts).Checked = false;
                Assert.Equal("Completed...|Close", SaveAs(form, destination));
            }));

            string root = Path.Combine(destination, StoreName(olm));
            string[] files = Directory.GetFiles(root, "*.eml", SearchOption.AllDirectories);
            // Three files: two from Inbox and one from Sent.
            Assert.Equal(3, files.Length);
            // Each file's parent folder name shows which source folder it came from.
            Assert.Equal(new[] { inbox, sent }, files.Select(f => Path.GetFileName(Path.GetDirectoryName(f))).Distinct().OrderBy(x => x));
            // The folder path inside the archive is rebuilt under the store folder.
            Assert.True(Directory.Exists(Path.Combine(root, "Local", "com.microsoft.__Messages", inbox)));

            // ToDictionary throws on a repeated subject, so this also rules out a mail saved
            // twice.
            var saved = files.Select(f => MimeMessage.Load(f)).ToDictionary(m => m.Subject);
            // "Second & more" shows the subject text was decoded from the XML.
            Assert.Equal(new[] { "First", "Second & more", "Third" }, saved.Keys.OrderBy(x => x));
            Assert.Equal("alice@example.org", saved["First"].From.Mailboxes.Single().Address);
            Assert.Equal("Alice A", saved["First"].From.Mailboxes.Single().Name);
            Assert.Equal("carol@example.org", saved["Third"].From.Mailboxes.Single().Address);
            // DateTimeOffset.DateTime drops the offset, so this compares the written clock time in
            // any zone.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), saved["First"].Date.DateTime);
            // \r? accepts the line break as CRLF or LF.
            Assert.Matches("Body one\r?\nsecond line", saved["First"].TextBody);
            Assert.Equal("note.txt", saved["First"].Attachments.OfType<MimePart>().Single().FileName);
        }

        [Fact]
        public void StartWithoutDestinationIsRefused()
        {
            string olm = Olm.Make(Olm.Dirs("Local/com.microsoft.__Messages/Inbox").Concat(new[]
            {
                "Local/com.microsoft.__Messages/Inbox" + "/message_00001.xml", Olm.MailXml("One", "Alice A", "alice@example.org", "Body"),
            }).ToArray());

            string status = null;
            List<string> boxes = null;
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);
                int before = Ui.BoxTexts().Count;
                // With an empty destination SaveAs does not wait, so status is the dialog as the
                // refusal left it.
                status = SaveAs(form, "");
                boxes = Ui.BoxTexts().Skip(before).ToList();
            }));

            // Exactly one new box.
            Assert.Equal(new[] { "Destination folder missing!" }, boxes);
            Assert.Equal("Click start >>>|Cancel", status);
        }

        [Fact]
        public void MailsThatCannotBeWrittenAreReported()
        {
            string olm = Olm.Make(Olm.Dirs("Local/com.microsoft.__Messages/Inbox").Concat(new[]
            {
                "Local/com.microsoft.__Messages/Inbox" + "/message_00001.xml", Olm.MailXml("One", "Alice A", "alice@example.org", "Body"),
            }).ToArray());
            // a file where the store's folder would go
            string destination = Path.Combine(Path.GetTempPath(), "saveas-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(destination);
            // A plain file with the store folder's name blocks creating that folder, so the one
            // mail cannot be written and the status counts it.
            File.WriteAllText(Path.Combine(destination, StoreName(olm)), "");

            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);
                Assert.Equal("Completed... mails not saved: 1|Close", SaveAs(form, destination));
            }));
        }

        [Fact]
        public void UnregisteredCopySavesThirtyMailsAFolder()
        {
            string folder = "Local/com.microsoft.__Messages/Inbox";
            var entries = new List<string>(Olm.Dirs(folder));
            for (int i = 1; i <= 31; i++)
                entries.AddRange(new[] { folder + "/message_" + i.ToString("00000") + ".xml", Olm.MailXml("Mail " + i, "Alice A", "alice@example.org", "Body " + i) });
            string olm = Olm.Make(entries.ToArray());
            string destination = Path.Combine(Path.GetTempPath(), "saveas-" + Guid.NewGuid().ToString("N"));

            Ui.Run(() => Ui.WithMainForm(form =>
            {
                // activationStatus must be "Demo" for the limit to apply.
                Assert.Equal("Demo", Ui.Field(form, "activationStatus"));
                Ui.OpenOlm(form, olm);
                Assert.Equal("Completed...|Close", SaveAs(form, destination));
            }));

            // 31 mails in one folder, 30 files out.
            Assert.Equal(30, Directory.GetFiles(Path.Combine(destination, StoreName(olm)), "*.eml", SearchOption.AllDirectories).Length);
        }
    }
}
