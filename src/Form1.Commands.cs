/*
 * Event handlers for the main form: they open product web pages in the system browser, start modal
 * export and migration dialogs, show the license dialog, and route menu clicks to the same
 * handlers. The export and migration dialogs receive the form's shared state: license, product
 * info, parsed folder and file info, archive extractor, destination store name and extract folder.
 * Each dialog is shown modally and disposed once it returns.
 */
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
            // OpenPurchaseLink opens the same pd_buyurl, so either handler can be wired to a buy
            // control.
            OpenInBrowser(product.pd_buyurl);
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
            // On Unix the URL is wrapped in double quotes so that xdg-open receives it as one
            // argument even if it contains spaces; elsewhere the URL itself is passed to
            // Process.Start.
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
            OpenInBrowser(product.pd_buyurl);
        }

        private void OpenOlmExportDialog(object sender, EventArgs e)
        {
            // An empty folder tree means nothing has been loaded, so the handler returns without
            // creating the dialog.
            if (this.folderTree.Nodes.Count == 0)
                return;

            // The options dialog is handed the same object references this form holds rather than
            // new ones.
            OLMExportOptions exportOptions = new OLMExportOptions();
            exportOptions.Owner = this;
            exportOptions.License = this.license;
            exportOptions.ProductInfo = this.product;
            exportOptions.olmfolderInfo = this.olmfolderInfo;
            exportOptions.olmfileInfo = this.olmfileInfo;
            exportOptions.zipfile = this.ArchiveExtractor;
            exportOptions.DestinationStoreName = this.destinationStoreName;
            exportOptions.SoftwareAs = this.activationStatus;
            exportOptions.tempPath = this.ExtractFolder;
            exportOptions.StartPosition = FormStartPosition.CenterScreen;
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed explicitly after ShowDialog returns.
            exportOptions.ShowDialog();
            exportOptions.Dispose();
        }

        private void OpenGMailMigrator(object sender, EventArgs e)
        {
            if (this.folderTree.Nodes.Count == 0)
                return;
           
            GMailMigrator migrator = new GMailMigrator();
            migrator.SoftwareAs = this.activationStatus;
            migrator.StartPosition = FormStartPosition.CenterParent;
            migrator.LicenseInfo = this.license;
            migrator.ProductInfo = this.product;
            // Unlike the export dialog, the migrator also receives the folder tree control itself.
            migrator.treeView = this.folderTree;
            migrator.olmfolderInfo = this.olmfolderInfo;
            migrator.olmfileInfo = this.olmfileInfo;
            migrator.zipfile = this.ArchiveExtractor;
            migrator.DestinationStoreName = this.destinationStoreName;
            migrator.tempPath = ExtractFolder;

            // SERVER is read from the string lookup table by numeric id rather than from the
            // product info.
            migrator.SERVER = Resources2.StringLookup.GetString(33840);
            // Subscribing before ShowDialog ensures the handler is attached when the migrator
            // closes.
            migrator.FormClosed += HandleEmptyFormClosed;

            migrator.ShowDialog();
            migrator.Dispose();
        }

        private void ShowRegistrationDialog(object sender, EventArgs e)
        {
            if (true)
            {
                // The main form stays disabled while the license dialog is open and is re-enabled
                // by the FormClosed delegate attached below, which must be in place before
                // ShowDialog is called.
                this.Enabled = false;
                DialogWindows.ModalForm dialog = new DialogWindows.ModalForm();
                dialog.Owner = this;
                dialog.ShowLicense(license);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.FormClosed += delegate { this.Enabled = true; };

                dialog.ShowDialog();
                dialog.Dispose();
            }
        }

        private void OnOpenFileMenuClick(object sender, EventArgs e)
        {
            OpenBrowseDialog(null, null);
        }

        private void OnOpenExportClick(object sender, EventArgs e)
        {
            // OpenOlmExportDialog never reads its sender or event arguments, so passing null is
            // harmless.
            OpenOlmExportDialog(null, null);
        }

        private void OnOpenMigratorClick(object sender, EventArgs e)
        {
            // OpenGMailMigrator also ignores both arguments.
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
            // components stays null when the designer created no components, hence the check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
