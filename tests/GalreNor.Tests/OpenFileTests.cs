/*
 * Opens generated and broken .olm files in the main form and checks what it builds or reports: the
 * folder tree, the folder list, the file list, and the messages for an unreadable archive or an
 * empty path. Paths in the lists are joined by "\" and match the archive's folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalreNor.Tests
{
    public class OpenFileTests
    {
        [Fact]
        public void OpeningAnOlmBuildsTheCheckedFolderTreeAndFileLists()
        {
            // Two folders with one file each: Olm.Dirs gives the folder entries, and each file
            // follows as a name and its content.
            string olm = Olm.Make(Olm.Dirs("Local/com.microsoft.__Messages/Inbox", "Local/Tasks").Concat(new[]
            {
                "Local/com.microsoft.__Messages/Inbox/message_00001.xml", Olm.MailXml("Hello", "Ann", "ann@example.org", "Hi"),
                "Local/Tasks/Tasks.xml", "<tasks/>",
            }).ToArray());
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);

                // The tree has one root captioned with the full .olm path, and each folder below
                // it starts checked.
                TreeNode root = ((TreeView)Ui.Field(form, "folderTree")).Nodes.Cast<TreeNode>().Single();
                Assert.Equal(olm, root.Text);
                Assert.True(Ui.Node(form, "Local\\com.microsoft.__Messages\\Inbox").Checked);
                Assert.True(Ui.Node(form, "Local\\Tasks").Checked);
                // Children follow the order shown here.
                Assert.Equal(new[] { "com.microsoft.__Messages", "Tasks" }, Ui.Node(form, "Local").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // olmfolderInfo holds every folder, intermediate ones included. olmfileInfo holds
                // only files, each paired with its folder.
                Assert.Equal(new[] { "Local", "Local\\com.microsoft.__Messages", "Local\\com.microsoft.__Messages\\Inbox", "Local\\Tasks" },
                    ((List<OLMFolderInfo>)Ui.Field(form, "olmfolderInfo")).Select(f => f.FolderPath));
                var files = (List<OLMFileInfo>)Ui.Field(form, "olmfileInfo");
                Assert.Equal(new[] { "Local\\com.microsoft.__Messages\\Inbox", "Local\\Tasks" }, files.Select(f => f.FolderPath));
                Assert.Equal(new[] { "message_00001.xml", "Tasks.xml" }, files.Select(f => f.FileName));
            }));
        }

        [Fact]
        public void AnArchiveThatCannotBeOpenedIsReported()
        {
            string olm = Path.Combine(Path.GetTempPath(), "olmtest-" + Guid.NewGuid().ToString("N") + ".olm");
            File.WriteAllText(olm, "not an archive");
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                Ui.OpenOlm(form, olm);
                // A text file is not a zip, and the box shows the zip reader's error, which
                // mentions the Central Directory.
                Assert.Contains(Ui.BoxTexts(), t => t.Contains("Central Directory"));
            }));
        }

        [Fact]
        public void AnEmptyPathIsRefusedAndTheDialogStaysOpen()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                bool stillOpen = false;
                Ui.OnForm<BrowseLoadDialog>(d =>
                {
                    // Handlers are invoked directly with Ui.Call. OK with no path must leave the
                    // dialog visible and CancelProcess set.
                    Ui.Call(d, "btnOK_Click", null, System.EventArgs.Empty);
                    stillOpen = d.Visible && d.CancelProcess;
                    Ui.Call(d, "btnCancel_Click", null, System.EventArgs.Empty);
                });
                Ui.Call(form, "OpenBrowseDialog", null, System.EventArgs.Empty);

                Assert.True(stillOpen);
                Assert.Contains("Please select an existing Outlook for Mac (.olm) file.", Ui.BoxTexts());
                // Nothing was loaded, so the tree stays empty.
                Assert.Empty(((TreeView)Ui.Field(form, "folderTree")).Nodes);
            }));
        }
    }
}
