/*
 * Takes a licence key and tries it in place. The current registry value, its kind and a copy of
 * the owner's licence fields are saved first. The trimmed key is then written and the owning
 * Form1's software_activation() is called. If that check fails or throws, the registry value and
 * the licence fields are put back as they were. The caller sets CurrentProduct before showing the
 * form so that Load can title the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Resources2;

namespace GalreNor
{
    /// <summary>
    /// Activation dialog: the licence key typed here is stored as the encrypted-licence registry
    /// value and judged by the owner's own software_activation(); a key that fails is refused
    /// and the previous value put back.
    /// </summary>
    public class ActivationForm : Form
    {
        public Lisense CurrentLicense;
        /// <summary>
        /// Read only in the Load handler, so it must be set before the form is shown to affect the
        /// caption.
        /// </summary>
        public Product CurrentProduct;

        private Label lblKey;
        private TextBox txtKey;
        private Button btnActivate;
        private Button btnCancel;

        public ActivationForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblKey = new Label();
            txtKey = new TextBox();
            btnActivate = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblKey.Text = "Licence key:";
            lblKey.Location = new Point(12, 12);
            lblKey.Size = new Size(400, 20);

            txtKey.Location = new Point(12, 35);
            txtKey.Size = new Size(400, 80);
            txtKey.Multiline = true;
            txtKey.ScrollBars = ScrollBars.Vertical;

            btnActivate.Text = "Activate";
            btnActivate.Location = new Point(256, 127);
            btnActivate.Size = new Size(75, 25);
            btnActivate.Click += new EventHandler(btnActivate_Click);

            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(337, 127);
            btnCancel.Size = new Size(75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { lblKey, txtKey, btnActivate, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(424, 164);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Activate";
            Load += new EventHandler(ActivationForm_Load);
            ResumeLayout(false);
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            // A null product or an empty title keeps the default caption "Activate".
            if (CurrentProduct != null && !string.IsNullOrEmpty(CurrentProduct.pd_title))
            {
                Text = "Activate " + CurrentProduct.pd_title;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Trimming makes whitespace-only input count as empty, and the trimmed text is the
            // exact value that gets stored.
            string key = txtKey.Text.Trim();
            if (key == "")
            {
                MessageBox.Show(this, "Please enter your licence key.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtKey.Focus();
                return;
            }

            // Null when the dialog has no owner or its owner is not a Form1. Activation then
            // counts as failed, but the rollback below still runs.
            Form1 owner = Owner as Form1;
            string valueName = StringLookup.GetString(11210);
            bool activated = false;
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(StringLookup.GetString(11154)))
            {
                // The snapshot must be taken before SetValue overwrites the value, or there is
                // nothing to roll back to.
                object previousValue = registryKey.GetValue(valueName);
                // GetValueKind is only asked for an existing value, because it throws on a missing
                // one. An absent value defaults to String.
                RegistryValueKind previousKind = previousValue == null ? RegistryValueKind.String : registryKey.GetValueKind(valueName);
                // A copy, not the reference, because software_activation may change owner.license
                // in place.
                Lisense previousLicense = owner == null ? null : CopyLicense(owner.license);

                // Written before the check, so the owner's activation sees the new key in the
                // registry.
                registryKey.SetValue(valueName, key, RegistryValueKind.String);
                try
                {
                    // Any exception counts as a failed key, so control still reaches the rollback.
                    activated = owner != null && owner.software_activation();
                }
                catch
                {
                    activated = false;
                }

                if (!activated)
                {
                    if (previousValue == null)
                    {
                        // The value did not exist before, so it is removed. Passing false avoids
                        // an exception if it is already gone.
                        registryKey.DeleteValue(valueName, false);
                    }
                    else
                    {
                        // Restores both the old data and its original registry kind.
                        registryKey.SetValue(valueName, previousValue, previousKind);
                    }
                    if (owner != null)
                    {
                        // Fields are copied back into the owner's existing object, so references
                        // others hold to it see the old state again.
                        RestoreLicense(owner.license, previousLicense);
                    }
                }
            }

            if (!activated)
            {
                MessageBox.Show(this, "This licence key is not valid. The software stays unregistered.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtKey.Focus();
                return;
            }

            // owner is non-null here because activated can only be true when owner != null.
            owner.UpdateActivationState();
            MessageBox.Show(this, "The software is activated. Thank you.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult to OK is how a ShowDialog caller learns that activation
            // succeeded.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A null source yields a Lisense with every field null, since RestoreLicense returns
        /// early.
        /// </summary>
        private static Lisense CopyLicense(Lisense source)
        {
            Lisense copy = new Lisense();
            RestoreLicense(copy, source);
            return copy;
        }

        /// <summary>
        /// Copies all nine fields. If either argument is null, nothing is changed.
        /// </summary>
        private static void RestoreLicense(Lisense target, Lisense source)
        {
            if (target == null || source == null)
            {
                return;
            }
            target.Product = source.Product;
            target.Plan = source.Plan;
            target.email_id = source.email_id;
            target.machine_id = source.machine_id;
            target.serial_no = source.serial_no;
            target.start_date = source.start_date;
            target.expire_date = source.expire_date;
            target.STATUS = source.STATUS;
            target.signature = source.signature;
        }
    }
}
