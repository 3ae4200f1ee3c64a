using System;
using System.Windows.Forms;

namespace GalreNor
{
    public partial class Form1 : Form
    {
        #region Event Handlers

        private void HandlePaint(object sender, PaintEventArgs e)
        {
            
        }

        private void OnAttachmentSelected(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Buy option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenBuyPage(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(product.pd_buyurl);
        }

        /// <summary>
        /// help click option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenHelpPage(object sender, EventArgs e)
        {
            OpenInBrowser(product.pd_helpurl);
        }

        // Mono's shell execute does not hand a URL to xdg-open: off Windows, xdg-open is called itself.
        private static void OpenInBrowser(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
            else
                System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Button Click to launch website.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenPurchaseLink(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(product.pd_buyurl);
        }

        private void OpenOlmExportDialog(object sender, EventArgs e)
        {
            if (this.folderTree.Nodes.Count == 0)
                return;

            OLMExportOptions expot = new OLMExportOptions();
            expot.Owner = this;
            expot.License = this.license;
            expot.ProductInfo = this.product;
            expot.olmfolderInfo = this.olmfolderInfo;
            expot.olmfileInfo = this.olmfileInfo;
            expot.zipfile = this.ArchiveExtractor;
            expot.DestinationStoreName = this.destinationStoreName;
            expot.SoftwareAs = this.activationStatus;
            expot.tempPath = this.ExtractFolder;
            expot.StartPosition = FormStartPosition.CenterScreen;
            expot.FormClosed += delegate { expot = null; };
            expot.ShowDialog();
        }

        private void OpenGMailMigrator(object sender, EventArgs e)
        {
            if (this.folderTree.Nodes.Count == 0)
                return;
           
            GMailMigrator expot = new GMailMigrator();
            expot.SoftwareAs = this.activationStatus;
            expot.StartPosition = FormStartPosition.CenterParent;
            expot.LicenseInfo = this.license;
            expot.ProductInfo = this.product;
            expot.treeView = this.folderTree;
            expot.olmfolderInfo = this.olmfolderInfo;
            expot.olmfileInfo = this.olmfileInfo;
            expot.zipfile = this.ArchiveExtractor;
            expot.DestinationStoreName = this.destinationStoreName;
            expot.tempPath = ExtractFolder;

            expot.SERVER = Resources2.StringLookup.GetString(33840);
            expot.FormClosed += HandleEmptyFormClosed;

            expot.ShowDialog();
        }

        private void ShowRegistrationDialog(object sender, EventArgs e)
        {
            if (true)
            {
                this.Enabled = false;
                DialogWindows.ModalForm dt = new DialogWindows.ModalForm();
                dt.Owner = this;
                dt.ShowLicense(license);
                dt.StartPosition = FormStartPosition.CenterScreen;
                dt.FormClosed += delegate { this.Enabled = true; dt = null; };

                dt.ShowDialog();
            }
        }

        private void OnOpenFileMenuClick(object sender, EventArgs e)
        {
            OpenBrowseDialog(null, null);
        }

        private void OnOpenExportClick(object sender, EventArgs e)
        {
            OpenOlmExportDialog(null, null);
        }

        private void OnOpenMigratorClick(object sender, EventArgs e)
        {
            OpenGMailMigrator(null, null);
        }

        private void OnExitMenuClick(object sender, EventArgs e)
        {
            ConfirmExit();
        }

        #endregion

        #region GUI code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
