using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vartika;
using Xunit;

namespace GalreNor.Tests
{
    /// <summary>Selecting a folder lists its items; selecting an item shows it or writes its report; folder check boxes.</summary>
    public class SelectionTests
    {
        const string Inbox = "Local/com.microsoft.__Messages/Inbox";
        const string Attachment = Inbox + "/com.microsoft.__Attachments/report.pdf";

        const string OldArchive = "Local/com.microsoft.__Messages/Archive/Old";

        static readonly string Archive = Olm.Make(Olm.Dirs(Inbox + "/com.microsoft.__Attachments", Inbox + "/Sub",
            "Local/Address Book", "Local/Events", "Local/Tasks", "Local/Notes", OldArchive).Concat(new[]
        {
            OldArchive + "/message_00001.xml", Olm.MailXml("Old times", "Dan", "dan@example.com", "old"),
            Inbox + "/message_00001.xml", Olm.MailXml("Quarterly report", "Alice Smith", "alice@example.com", "<p>Hello <b>Bob</b></p>", Attachment, html: true),
            Attachment, "%PDF fake",
            Inbox + "/message_00002.xml", Olm.MailXml("Lunch?", "Bob Jones", "bob@example.com", "Noon"),
            Inbox + "/Sub/message_00003.xml", Olm.MailXml("In sub", "Carol", "carol@example.com", "sub"),
            Inbox + "/Sub/message_00004.xml", "<?xml version=\"1.0\"?><emails><email><OPFMessageCopySubject>Cut off",
            "Local/Address Book/Contacts.xml", "<contacts><contact><OPFContactCopyFirstName>Dana</OPFContactCopyFirstName>" +
                "<OPFContactCopyLastName>Scully</OPFContactCopyLastName><OPFContactCopyCellPhone>555-0100</OPFContactCopyCellPhone>" +
                "<OPFContactCopyDefaultEmailAddress><EmailAddress OPFContactEmailAddress=\"dana@fbi.gov\" OPFContactEmailDisplayName=\"Dana Scully\"/>" +
                "</OPFContactCopyDefaultEmailAddress></contact></contacts>",
            "Local/Events/Calendar.xml", "<appointments><appointment><OPFCalendarEventCopySummary>Team meeting</OPFCalendarEventCopySummary>" +
                "<OPFCalendarEventCopyLocation>Room 4</OPFCalendarEventCopyLocation><OPFCalendarEventCopyStartTime>2024-03-06T09:00:00</OPFCalendarEventCopyStartTime>" +
                "</appointment></appointments>",
            "Local/Tasks/Tasks.xml", "<tasks><task><OPFTaskCopyName>File taxes</OPFTaskCopyName><OPFTaskCopyDueDateTime>2024-04-15T00:00:00</OPFTaskCopyDueDateTime></task></tasks>",
            "Local/Notes/Notes.xml", "<notes><note><OPFNoteCopyTitle>Groceries</OPFNoteCopyTitle><OPFNoteCopyText>Milk &amp; eggs &lt;2 dozen&gt;</OPFNoteCopyText></note></notes>",
        }).ToArray());

        /// <summary>Opens the archive, selects the folder's tree node and returns the list's rows as "cell|cell|...".</summary>
        static string[] SelectFolder(Form1 form, string folder)
        {
            Ui.OpenOlm(form, Archive);
            ((TreeView)Ui.Field(form, "folderTree")).SelectedNode = Ui.Node(form, folder.Replace('/', '\\'));
            Ui.Pump(() => !((Form)Ui.Field(form, "progressForm")).Visible);
            var list = (FastObjectListView)Ui.Field(form, "MessageList");
            return Enumerable.Range(0, list.VirtualListSize)
                .Select(i => string.Join("|", list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(3).Select(s => s.Text))).ToArray();
        }

        /// <summary>Selects the list row and returns the text of the report file the handler writes.</summary>
        static string SelectRow(Form1 form, int row, string reportFile)
        {
            string report = Path.Combine((string)Ui.Field(form, "ExtractFolder"), reportFile);
            File.Delete(report);
            ((FastObjectListView)Ui.Field(form, "MessageList")).SelectedIndices.Add(row);
            Ui.Pump(() => File.Exists(report), 10);
            return File.ReadAllText(report);
        }

        /// <summary>A report of rows in one table.</summary>
        const string OneTable = @"^<table>\s*(<tr>((?!</?table>).)*</tr>\s*){2,}</table>\s*$";

        static string Text(Form1 form, string control) => ((Control)Ui.Field(form, control)).Text;

        /// <summary>The caption on the left of a value label, on its line.</summary>
        static string Caption(Form1 form, string label)
        {
            var value = (Control)Ui.Field(form, label);
            return value.Parent.Controls.Cast<Control>().Single(c => c.Top == value.Top && c.Left < value.Left).Text;
        }

        [Fact]
        public void MailWithAttachmentIsListedAndShown()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                string date = new DateTime(2024, 3, 5, 10, 20, 30).ToString();
                Assert.Equal(new[] { "Alice Smith(alice@example.com)|Quarterly report|" + date, "Bob Jones(bob@example.com)|Lunch?|" + date },
                    SelectFolder(form, Inbox));
                Assert.Equal("paperclip.ico", ((FastObjectListView)Ui.Field(form, "MessageList")).Items[0].ImageKey);

                string body = SelectRow(form, 0, "test.html");
                Assert.Equal("<p>Hello <b>Bob</b></p>", body);
                Assert.Equal("Alice Smith(alice@example.com)", Text(form, "FromLabel"));
                Assert.Equal("Me(me@example.org)", Text(form, "ToLabel"));
                Assert.Equal("Quarterly report", Text(form, "SubjectLabel"));
                Assert.Equal(date, Text(form, "DateLabel"));
                Assert.Equal(new[] { "From:", "To:", "Subject:" }, new[] { "FromLabel", "ToLabel", "SubjectLabel" }.Select(l => Caption(form, l)));
                ListViewItem attachment = ((ListView)Ui.Field(form, "AttachmentList")).Items.Cast<ListViewItem>().Single();
                Assert.Equal("report.pdf", attachment.Text);
                Assert.True(attachment.ImageIndex >= 0);
                Assert.Equal("%PDF fake", File.ReadAllText(Path.Combine((string)Ui.Field(form, "ExtractFolder"), "report.pdf")));
            }));
        }

        [Fact]
        public void AFolderUnderAnArchiveSegmentIsListed()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                string date = new DateTime(2024, 3, 5, 10, 20, 30).ToString();
                Assert.Equal(new[] { "Dan(dan@example.com)|Old times|" + date }, SelectFolder(form, OldArchive));
            }));
        }

        [Fact]
        public void ADamagedMailIsReportedAndTheOthersListed()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Assert.Equal(new[] { "Carol(carol@example.com)|In sub|" + new DateTime(2024, 3, 5, 10, 20, 30) }, SelectFolder(form, Inbox + "/Sub"));
                Assert.Contains(Ui.BoxTexts(), t => t.Contains("Unexpected end of file"));
            }));
        }

        [Fact]
        public void ContactIsListedAndItsReportWritten()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Assert.Equal(new[] { "Dana|Scully|Dana Scully(dana@fbi.gov)" }, SelectFolder(form, "Local/Address Book"));
                string report = SelectRow(form, 0, "contact.html");
                Assert.Contains("Default Email Address : Dana Scully &lt;dana@fbi.gov&gt;<br/>", report);
                Assert.Contains("Mobile Phone : 555-0100<br/>", report);
            }));
        }

        [Fact]
        public void CalendarItemIsListedAndItsReportWritten()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Assert.Equal(new[] { "|Room 4|" }, SelectFolder(form, "Local/Events"));
                string report = SelectRow(form, 0, "TempPreviewData.html");
                Assert.Contains("Team meeting", report);
                Assert.Contains("2024-03-06T09:00:00", report);
                Assert.Matches(OneTable, report);
            }));
        }

        [Fact]
        public void TaskIsListedAndItsReportWritten()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Assert.Equal(new[] { "File taxes||2024-04-15T00:00:00" }, SelectFolder(form, "Local/Tasks"));
                string report = SelectRow(form, 0, "TempPreviewData.html");
                Assert.Contains("File taxes", report);
                Assert.Matches(OneTable, report);
            }));
        }

        [Fact]
        public void NoteIsListedAndItsReportWritten()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Assert.Equal(new[] { "|Groceries|" }, SelectFolder(form, "Local/Notes"));
                string report = SelectRow(form, 0, "test.html");
                Assert.Contains("Title : Groceries<br/>", report);
                Assert.Contains("Body : Milk &amp; eggs &lt;2 dozen&gt;<br/>", report);
            }));
        }

        [Fact]
        public void UncheckingAFolderClearsItsSubfoldersAndCheckingChecksThem()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, Archive);
                TreeNode messages = Ui.Node(form, "Local\\com.microsoft.__Messages");
                TreeNode[] below = { Ui.Node(form, "Local\\com.microsoft.__Messages\\Inbox"), Ui.Node(form, "Local\\com.microsoft.__Messages\\Inbox\\Sub") };

                messages.Checked = false;
                Assert.All(below, n => Assert.False(n.Checked));
                Assert.True(Ui.Node(form, "Local\\Notes").Checked);

                messages.Checked = true;
                Assert.All(below, n => Assert.True(n.Checked));
            }));
        }
    }
}
