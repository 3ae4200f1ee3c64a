/*
 * About dialog built as caption/value label rows stacked by a running y offset. The value labels
 * start blank. The caller fills them with ShowProduct and ShowLicense, in either order, before
 * showing the form. The OK button and the client height are placed from the final offset, so
 * adding a row moves them down on its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalreNor;

namespace DialogWindows
{
    /// <summary>
    /// About / licence dialog: the product's title, version, sales and support addresses
    /// and the licence's status, plan, e-mail, serial number and dates.
    /// </summary>
    public class ModalForm : Form
    {
        private Label lblTitle;
        private Label lblVersion;
        private Label lblSales;
        private Label lblSupport;
        private Label lblStatus;
        private Label lblPlan;
        private Label lblEmail;
        private Label lblSerial;
        private Label lblStartDate;
        private Label lblExpiryDate;
        private Button btnOK;
        /// <summary>
        /// The y position of the next row. Each AddRow call advances it by 24.
        /// </summary>
        private int nextRow;

        public ModalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ten rows plus a 12-pixel gap take nextRow from 12 to 264. The OK button therefore sits
        /// at y 276 and the client height is 313.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            nextRow = 12;
            lblTitle = AddRow("Product:");
            lblVersion = AddRow("Version:");
            lblSales = AddRow("Sales:");
            lblSupport = AddRow("Support:");
            nextRow += 12;
            lblStatus = AddRow("Licence status:");
            lblPlan = AddRow("Plan:");
            lblEmail = AddRow("E-mail:");
            lblSerial = AddRow("Serial number:");
            lblStartDate = AddRow("Start date:");
            lblExpiryDate = AddRow("Expiry date:");

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Size = new Size(75, 25);
            btnOK.Location = new Point(337, nextRow + 12);
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(btnOK);

            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(424, nextRow + 49);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "About";
            ResumeLayout(false);
        }

        /// <summary>
        /// Adds a 110-pixel caption and a value label at x 126 on the same row, and returns the
        /// value label so the caller can fill it later.
        /// </summary>
        private Label AddRow(string caption)
        {
            Label captionLabel = new Label();
            captionLabel.Text = caption;
            captionLabel.Location = new Point(12, nextRow);
            captionLabel.Size = new Size(110, 20);
            Label valueLabel = new Label();
            valueLabel.Location = new Point(126, nextRow);
            valueLabel.Size = new Size(286, 20);
            valueLabel.AutoEllipsis = true;
            Controls.Add(captionLabel);
            Controls.Add(valueLabel);
            nextRow += 24;
            return valueLabel;
        }

        /// <summary>Shows the licence's fields (blank where none).</summary>
        public void ShowLicense(Lisense license)
        {
            // A null licence is replaced by an empty one, so every field shows blank.
            if (license == null)
            {
                license = new Lisense();
            }
            lblStatus.Text = license.STATUS ?? "";
            lblPlan.Text = license.Plan ?? "";
            lblEmail.Text = license.email_id ?? "";
            lblSerial.Text = license.serial_no ?? "";
            lblStartDate.Text = license.start_date ?? "";
            lblExpiryDate.Text = license.expire_date ?? "";
        }

        /// <summary>Shows the product's fields (blank where none).</summary>
        public void ShowProduct(Product product)
        {
            if (product == null)
            {
                product = new Product();
            }
            lblTitle.Text = product.pd_title ?? "";
            lblVersion.Text = product.pd_version ?? "";
            lblSales.Text = product.pd_sales ?? "";
            lblSupport.Text = product.pd_support ?? "";
            // Also updates the window caption, falling back to "About" when there is no title.
            Text = string.IsNullOrEmpty(product.pd_title) ? "About" : "About " + product.pd_title;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK already carries DialogResult.OK, so closing returns OK to ShowDialog.
            Close();
        }
    }
}
