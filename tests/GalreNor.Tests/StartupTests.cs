using System.Linq;
using System.Windows.Forms;
using Vartika;
using Xunit;

namespace GalreNor.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainWindowOpensWithItsMenusToolbarAndEmptyViews()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                var menu = (MenuStrip)Ui.Field(form, "mainMenu");
                Assert.Equal(new[] { "File", "Tools" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(new[] { "Open Outlook File", "Save As VartikaOLM", "Migrate to Gmail", "Exit" },
                    ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                var toolbar = (ToolStrip)Ui.Field(form, "toolbar");
                Assert.Equal(new[] { "Open  File", "Details", "Error Logs", "Email Body", "Mapping", "Migrate to GMail" },
                    toolbar.Items.OfType<ToolStripButton>().Where(b => b.Visible).Select(b => b.Text));
                Assert.Empty(((TreeView)Ui.Field(form, "folderTree")).Nodes);
                Assert.Equal(0, ((FastObjectListView)Ui.Field(form, "MessageList")).VirtualListSize);
                Assert.Equal(new[] { "From", "Subject", "Sent" }, new[] { "FromColumn", "SubjectColumn", "DateColumn" }.Select(c => ((OLVColumn)Ui.Field(form, c)).Text));
                Assert.True(((ToolStripButton)Ui.Field(form, "activationButton")).Visible);
                Assert.Single(Ui.BoxTexts());
            }));
        }
    }
}
