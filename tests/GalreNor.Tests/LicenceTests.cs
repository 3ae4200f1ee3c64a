/*
 * Drives the main form through its licence and product behaviour: a first start with no saved
 * settings, the About dialog, refused licence keys, the Buy and Help links, and the Exit
 * confirmation. Each test starts the form with Ui.Run and Ui.WithMainForm. Dialog handlers are
 * registered with Ui.OnForm before the click that opens the dialog. Checks then read the form, the
 * message box texts from Ui.BoxTexts and registry values under the current user's key named by
 * S(11154). Strings from the program's resource table are fetched with S, so expected values come
 * from the same place the program reads them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

namespace GalreNor.Tests
{
    /// <summary>The licence and product check at start, About, Activate, Buy, Help and Exit.</summary>
    public class LicenceTests
    {
        static string S(int id)
        {
            // Calls the static GetString(int) of Resources2.StringLookup in the program's assembly
            // by reflection, because the tests know only the numeric ids. A missing type or method
            // fails here with a NullReferenceException, not with an assertion.
            return (string)typeof(Form1).Assembly.GetType("Resources2.StringLookup").GetMethod("GetString").Invoke(null, new object[] { id });
        }

        static string DefaultTitle
        {
            // Resource 21090 is XML text, and the title is the value of the root's child element
            // named by resource 23208. Captions are compared with this value, so they follow the
            // resources rather than a fixed string.
            get { return XDocument.Parse(S(21090)).Root.Element(S(23208)).Value; }
        }

        /// <summary>
        /// First matches the caption exactly and throws when no toolbar item has it, which ends the
        /// test with an exception instead of a false result.
        /// </summary>
        static void Click(Form1 form, string caption)
        {
            ((ToolStrip)Ui.Field(form, "toolbar")).Items.Cast<ToolStripItem>().First(i => i.Text == caption).PerformClick();
        }

        static void ClickMenu(Form1 form, string menu, string caption)
        {
            // Finds the top-level menu and then its drop-down item, both by exact, case-sensitive
            // text.
            var top = ((MenuStrip)Ui.Field(form, "mainMenu")).Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu);
            top.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == caption).PerformClick();
        }

        static void DeleteLicenceValue()
        {
            // The key is opened writable so the value can be deleted. OpenSubKey returns null when
            // the key is absent, and the check below skips that case.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(S(11154), true))
            {
                if (key != null)
                {
                    // Passing false makes a missing value no error, so this works when no licence
                    // was ever stored.
                    key.DeleteValue(S(11210), false);
                }
            }
        }

        [Fact]
        public void FirstStartSavesDefaultProductInfoAndRunsAsDemo()
        {
            // Removes the whole key tree, with false so a missing key is not an error, so the
            // program starts with nothing saved.
            Registry.CurrentUser.DeleteSubKeyTree(S(11154), false);
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                // With no licence stored, the caption is the default title followed by resource
                // 20816, and the activation button is shown.
                Assert.Equal(DefaultTitle + S(20816), form.Text);
                Assert.True(((ToolStripButton)Ui.Field(form, "activationButton")).Visible);
            }));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(S(11154)))
            {
                // After the form closes, the value named by resource 21064 must hold exactly the
                // XML text of resource 21090, so the first start stored the default product
                // information.
                Assert.Equal(S(21090), key.GetValue(S(21064)));
            }
        }

        [Fact]
        public void AboutShowsProductAndLicence()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                ((Lisense)Ui.Field(form, "license")).STATUS = "Expired";
                string caption = null, title = null, version = null, status = null;
                // Reads the dialog's caption and labels, then clicks OK. The assertions after the
                // toolbar click use only what this handler captured.
                Ui.OnForm<DialogWindows.ModalForm>(d =>
                {
                    caption = d.Text;
                    title = ((Label)Ui.Field(d, "lblTitle")).Text;
                    version = ((Label)Ui.Field(d, "lblVersion")).Text;
                    status = ((Label)Ui.Field(d, "lblStatus")).Text;
                    d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                Click(form, "Mapping");
                Assert.Equal("About " + DefaultTitle, caption);
                Assert.Equal(DefaultTitle, title);
                // The version is the text of the element named by resource 23228 in the same XML
                // that gives the title.
                Assert.Equal(XDocument.Parse(S(21090)).Root.Element(S(23228)).Value, version);
                Assert.Equal("Expired", status);
                Assert.Empty(Application.OpenForms.OfType<DialogWindows.ModalForm>());
            }));
        }

        [Fact]
        public void MadeUpKeyIsRefusedAndEmptyKeyAsksForOne()
        {
            // Only the licence value is removed and the rest of the key stays, so this start is
            // unregistered.
            DeleteLicenceValue();
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                int before = Ui.BoxTexts().Count;
                bool openAfterEmpty = false, openAfterRefusal = false;
                // Clicks Activate first with an empty box, then with a well-formed but invalid
                // key. The dialog must still be visible after each click, and Cancel closes it.
                Ui.OnForm<ActivationForm>(a =>
                {
                    var box = (TextBox)Ui.Field(a, "txtKey");
                    var activate = a.Controls.OfType<Button>().First(b => b.Text == "Activate");
                    activate.PerformClick();
                    openAfterEmpty = a.Visible;
                    box.Text = "GNOLM-1234-5678-9ABC-DEF0";
                    activate.PerformClick();
                    openAfterRefusal = a.Visible;
                    a.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                });
                Click(form, "Error Logs");
                // Counting boxes before and skipping that many leaves only this test's boxes:
                // exactly these two, one per Activate click, in this order.
                Assert.Equal(new[] { "Please enter your licence key.", "This licence key is not valid. The software stays unregistered." },
                    Ui.BoxTexts().Skip(before));
                Assert.True(openAfterEmpty);
                Assert.True(openAfterRefusal);
                Assert.Equal(DefaultTitle + S(20816), form.Text);
                Assert.True(((ToolStripButton)Ui.Field(form, "activationButton")).Visible);
            }));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(S(11154)))
            {
                // The refused key must not have been written.
                Assert.Null(key.GetValue(S(11210)));
            }
            // A second start with the same registry state still shows the unregistered caption.
            Ui.Run(() => Ui.WithMainForm(form => Assert.Equal(DefaultTitle + S(20816), form.Text)));
        }

        [Fact]
        public void BuyAndHelpOpenTheProductPagesInTheBrowser()
        {
            // A fresh temporary folder holds a shell script that appends its first argument to
            // urls.txt. BROWSER points at that script, so every URL the program opens ends up as a
            // line in the log.
            string dir = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "urls.txt");
            string script = Path.Combine(dir, "browser.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            // The script needs its execute bit first; WaitForExit keeps the form from starting
            // before chmod ends.
            Process.Start("chmod", "+x " + script).WaitForExit();
            string previous = Environment.GetEnvironmentVariable("BROWSER");
            Environment.SetEnvironmentVariable("BROWSER", script);
            try
            {
                Ui.Run(() => Ui.WithMainForm(form =>
                {
                    Product product = (Product)Ui.Field(form, "product");
                    Click(form, "Email Body");
                    // The browser runs apart from the form, so the test waits for the first line
                    // before the second click. Without this wait, the count of two below could be
                    // met in the wrong order.
                    Ui.Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == 1, 30);
                    ClickMenu(form, "Tools", "Close File");
                    Ui.Pump(() => File.ReadAllLines(log).Length == 2, 30);
                    // Line one is pd_buyurl from the toolbar click, and line two is pd_helpurl
                    // from Tools.
                    Assert.Equal(new[] { product.pd_buyurl, product.pd_helpurl }, File.ReadAllLines(log));
                }));
            }
            finally
            {
                // Restores the old BROWSER value, null included, and removes the folder even after
                // a failed assertion.
                Environment.SetEnvironmentVariable("BROWSER", previous);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExitAsksAndQuitsOnlyOnYes()
        {
            Ui.Run(() => Ui.WithMainForm(form =>
            {
                int before = Ui.BoxTexts().Count;
                // BoxAnswer is the reply given to the confirmation; with No the form must stay
                // open.
                Ui.BoxAnswer = DialogResult.No;
                Click(form, "Migrate to GMail");
                Assert.Equal(new[] { "Are you sure want to close this software?" }, Ui.BoxTexts().Skip(before));
                Assert.True(form.Visible);
                Ui.BoxAnswer = DialogResult.Yes;
                // With Yes the form must be disposed, and two boxes in total show the question was
                // asked again.
                ClickMenu(form, "File", "Exit");
                Ui.Pump(() => form.IsDisposed, 10);
                Assert.Equal(2, Ui.BoxTexts().Skip(before).Count());
            }));
        }
    }
}
