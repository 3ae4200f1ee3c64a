/*
 * Main window of a mail-archive viewer. The constructor sets process-wide TLS protocols and adds a
 * certificate callback that asks the user whenever a server certificate has policy errors. On load
 * it sets up attachment icon lists, starts a background activation check, and wires image getters
 * into the message list. Activation reads product XML and an encrypted license from a per-user
 * registry key. When that key is missing, it downloads the product XML and saves it, then decrypts
 * the license and compares its MD5 signature. The file also holds helpers for detecting a 32-bit
 * process on 64-bit Windows and for deleting a folder tree while ignoring per-item failures.
 */
using Microsoft.Win32;
using Olm;
using Resources2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using SevenZip;
using Vartika;

namespace GalreNor
{
    public partial class Form1 : Form
    {
        private string startupDirectory;
        private bool IsTreeReady;
        private string archiveFolder;
        private string outputFolder;
        /// <summary>
        /// Holds one of two lookup strings: the constructor sets the not-activated text, and
        /// CheckActivation replaces it with the activated text when software_activation succeeds on
        /// the UI thread.
        /// </summary>
        private string activationStatus;
        private string destinationStoreName;
        /// <summary>
        /// Appended to the download URL when the registry key is missing, and compared with
        /// license.Product, so a license only counts for this product.
        /// </summary>
        private string productKey;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that software_activation reads and SaveActivationData
        /// creates or overwrites.
        /// </summary>
        private string registryPath;
        /// <summary>
        /// Filled field by field from the decrypted license XML. Because it is a field, values set
        /// by an earlier call persist into later calls.
        /// </summary>
        public Lisense license;
        private Product product;
        private ImageList smallImages;
        private ImageList largeImages;
        private IconListManager FileIcons;
        private string ExtractFolder;
        /// <summary>
        /// Raw registry value read by software_activation; it stays empty when the key or that
        /// value is missing.
        /// </summary>
        private string encryptedLicense;
        private bool isCancelled;
        private string RootFolderPath;
        private string statusMessage;
        private BackgroundWorker ImportWorker;
        private BackgroundWorker extractWorker;
        private BackgroundWorker loadWorker;
        private bool CancelRequested;
        private AlertForm progressForm;
        private string SelectedFolderPath;
        private SevenZipExtractor ArchiveExtractor;
        public List<OLMFolderInfo> olmfolderInfo;
        public List<OLMFileInfo> olmfileInfo;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveAsMenuItem;
        private ToolStripMenuItem migrateMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem helpMenuItem;
        private ToolStrip toolbar;
        private List<clsMessageHeader> MessageHeaders;
        private static FormClosedEventHandler formClosedHandler;
        private OlmExtractor olmReader;
        private System.ComponentModel.IContainer components;
        private ToolStripButton openButton;
        private ToolStripSeparator ToolbarSeparator1;
        private ToolStripButton exportButton;
        private ToolStripSeparator ToolbarSeparator2;
        private ToolStripButton migrateButton;
        private ToolStripSeparator ToolbarSeparator3;
        private ToolStripButton activationButton;
        private ToolStripSeparator ToolbarSeparator4;
        private ToolStripButton aboutButton;
        private ToolStripSeparator ToolbarSeparator5;
        private ToolStripButton exitButton;
        private TreeView folderTree;
        private Label CcLabel;
        private Label ccCaption;
        private Label ToLabel;
        private Label toCaption;
        private Label subjectCaption;
        private Label FromLabel;
        private Label dateCaption;
        private Label SubjectLabel;
        private Label DateLabel;
        private Label infoLabel;
        private ListView AttachmentList;
        private WebBrowser BodyBrowser;
        private StatusStrip statusBar;
        private Label fromCaption;
        private FastObjectListView MessageList;
        private ImageList folderTreeImages;
        private OLVColumn serialColumn;
        private OLVColumn attachmentColumn;
        private OLVColumn typeColumn;
        private OLVColumn FromColumn;
        private OLVColumn SubjectColumn;
        private OLVColumn DateColumn;
        private ImageList itemImages;
        private PictureBox logoBox;
        private SplitContainer mainSplitter;
        private SplitContainer treeSplitter;
        private ToolStripButton buyButton;
        private ToolStripSeparator ToolbarSeparator6;

        /// <summary>
        /// LoadLibrary and GetProcAddress let GetIsWow64Delegate bind a kernel32 export at run time
        /// instead of through a static import.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string libraryName);

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hwnd, string procedureName);
        /// <summary>
        /// Fields are given values before InitializeComponent. The two ServicePointManager steps
        /// that follow affect every later request in the process, including the WebClient download
        /// in software_activation.
        /// </summary>
        public Form1()
        {
            activationStatus = StringLookup.GetString(20612);
            productKey = StringLookup.GetString(11116);
            registryPath = StringLookup.GetString(11154);
            license = new Lisense();
            product = new Product();
            smallImages = new ImageList();
            largeImages = new ImageList();
            encryptedLicense = "";
            RootFolderPath = "";
            statusMessage = "";
            olmfolderInfo = new List<OLMFolderInfo>();
            olmfileInfo = new List<OLMFileInfo>();
            olmReader = new OlmExtractor();
            InitializeComponent();
            // The bitwise OR lets the client negotiate any of the four listed protocols with the
            // server.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            Run();
        }

        public void Run()
        {
            // Uses += so the handler is added again on every call to Run; the setting is
            // process-wide, not per form.
            ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        /// <summary>
        /// Returning true accepts the certificate. When the chain has no policy errors it is
        /// accepted at once; otherwise a Yes/No box is shown, and Yes accepts while No rejects.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }



            if (MessageBox.Show(StringLookup.GetString(20624), StringLookup.GetString(20716), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Event

        /// <summary>
        /// Runs once the window handle exists, which is what lets the activation worker started
        /// here marshal back to the UI thread.
        /// </summary>
        private void Form1_Load(object o, EventArgs e)
        {
            // Invoke from the UI thread runs BindTreeImages synchronously before the rest of the
            // setup.
            folderTree.Invoke(new MethodInvoker(BindTreeImages));
            // Any failure while building the icon lists is swallowed, leaving FileIcons null and
            // the attachment list without images.
            try
            {
                smallImages.ColorDepth = ColorDepth.Depth32Bit;
                largeImages.ColorDepth = ColorDepth.Depth32Bit;
                smallImages.ImageSize = new Size(16, 16);
                largeImages.ImageSize = new Size(16, 16);
                // Both lists use 16x16 images at 32-bit depth, so the large and small attachment
                // views show icons of the same size.
                FileIcons = new IconListManager(smallImages, largeImages);
                AttachmentList.LargeImageList = largeImages;
                AttachmentList.SmallImageList = smallImages;
            }
            catch
            {
            }
            ExtractFolder = Path.GetTempPath();
            // The activation worker runs alongside the remaining load steps, so the title and
            // activation button may update after the form is already shown.
            StartActivationCheck();
            ConfigureColumnImages();
            // Replaces the extractor created in the constructor with a fresh instance.
            olmReader = new OlmExtractor();
            ApplyAsposeLicense();
            startupDirectory = Directory.GetCurrentDirectory();

        }

        /// <summary>
        /// True in a 64-bit process (pointer size 8) or in a 32-bit process under WOW64. Example: a
        /// 32-bit build on 64-bit Windows has IntPtr.Size 4 and IsWow64Process true, so it returns
        /// true.
        /// </summary>
        public static bool IsOS64Bit()
        {
            if (IntPtr.Size == 8 || (IntPtr.Size == 4 && IsWow64Process()))
            {
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Returns null when the library or the export cannot be found, which IsWow64Process treats
        /// as "not WOW64".
        /// </summary>
        private static IsWow64ProcessDelegate GetIsWow64Delegate()
        {
            IntPtr moduleHandle = LoadLibrary(StringLookup.GetString(20764));
            if (moduleHandle != IntPtr.Zero)
            {
                IntPtr procAddress = GetProcAddress(moduleHandle, StringLookup.GetString(20784));
                if (procAddress != IntPtr.Zero)
                {
                    return (IsWow64ProcessDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(IsWow64ProcessDelegate));
                }
            }

            return null;
        }
        /// <summary>
        /// Reports false if the delegate cannot be bound or the native call fails; otherwise it
        /// returns the flag written through the out parameter.
        /// </summary>
        private static bool IsWow64Process()
        {
            IsWow64ProcessDelegate fnDelegate = GetIsWow64Delegate();
            if (fnDelegate == null)
            {
                return false;
            }

            var retVal = fnDelegate(Process.GetCurrentProcess().Handle, out var isWow64);

            if (!retVal)
            {
                return false;
            }
            return isWow64;
        }

        /// <summary>
        /// The worker only has a DoWork handler, so nothing runs on completion and errors raised in
        /// DoWork are not reported here.
        /// </summary>
        private void StartActivationCheck()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(CheckActivation);
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// On the worker thread InvokeRequired is true, so the work is marshalled to the UI thread
        /// through UpdateActivationState. The else branch runs only when the method is called on
        /// the UI thread itself, and there it sets the status, title suffix and button visibility
        /// from software_activation.
        /// </summary>
        private void CheckActivation(object o, DoWorkEventArgs disableprocessevnt)
        {
            MethodInvoker methodInvoker = default(MethodInvoker);
            if (InvokeRequired)
            {
                if (methodInvoker == null)
                {
                    methodInvoker = delegate
                    {
                        UpdateActivationState();
                    };
                }
                Invoke(methodInvoker);
            }
            else
            {
                if (software_activation())
                {
                    activationStatus = StringLookup.GetString(20868);
                    Text = product.pd_title + StringLookup.GetString(20880);
                    activationButton.Visible = false;
                }
                else
                {
                    activationStatus = StringLookup.GetString(20612);
                    Text = product.pd_title + StringLookup.GetString(20816);
                    activationButton.Visible = true;
                }
            }
        }


        /// <summary>
        /// Gathers product data and the license, then decides activation. Product XML comes from
        /// the registry or, when the key is absent, from a download; if both fail, a fallback
        /// lookup string is used and saved. The license is true only when status, signature and
        /// product all match. If parsing fails, it falls back to the stored status alone.
        /// </summary>
        public bool software_activation()
        {
            string key = "";
            string event_param = "";
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringLookup.GetString(11234));
            foreach (ManagementObject item in managementObjectSearcher.Get())
            {
                item[StringLookup.GetString(11296)].ToString();
            }
            string uRL2 = registryPath;
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(uRL2);
            // A missing key means this user has no saved data yet, so product XML is fetched from
            // the network instead.
            if (registryKey == null)
            {
                if (event_param == "")
                {
                    string text = StringLookup.GetString(20936) + productKey;
                    byte[] array = null;
                    try
                    {
                        using (System.Net.WebClient webClient = new System.Net.WebClient())
                        {
                            // A network failure is swallowed, array stays null, and the fallback
                            // below supplies the product XML instead.
                            array = webClient.DownloadData(text);
                        }
                    }
                    catch
                    {
                    }

                    if (array != null)
                    {
                        // Decodes the downloaded bytes with a named encoding from the lookup
                        // table, then persists the result so later runs read it from the registry.
                        event_param = Encoding.GetEncoding(StringLookup.GetString(11510)).GetString(array);
                        SaveActivationData(event_param);
                    }
                }
            }
            else
            {
                // Two specific value names are picked out: one holds the encrypted license and the
                // other holds the product XML.
                string[] valueNames = registryKey.GetValueNames();
                foreach (string text2 in valueNames)
                {
                    object value2 = registryKey.GetValue(text2);
                    if (text2 == StringLookup.GetString(11210))
                    {
                        encryptedLicense = value2.ToString();
                    }
                    if (text2 == StringLookup.GetString(21064))
                    {
                        event_param = value2.ToString();
                    }
                }
            }

            // Guarantees some product XML exists and is saved, whether the download failed or the
            // registry value was missing or empty.
            if (string.IsNullOrEmpty(event_param))
            {
                event_param = StringLookup.GetString(21090);
                SaveActivationData(event_param);
            }
            // Key is set to the raw registry value before decoding, so if DecryptString or
            // DecompressBase64 throws, key keeps that raw text. The license block below can still
            // run in that case, and it then usually falls to the status-only check.
            try
            {
                key = encryptedLicense;
                key = DecompressBase64(DecryptString(key));
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(event_param))
            {
                try
                {
                    // Elements on the document returns only the root element, and only when its
                    // name matches, so at most one product element is read. A missing child
                    // element throws, and the catch leaves the product fields that were already
                    // assigned in place.
                    XDocument xDocument = XDocument.Parse(event_param);
                    if (xDocument != null)
                    {
                        foreach (XElement item2 in xDocument.Elements(StringLookup.GetString(23190)))
                        {
                            product.pd_title = item2.Element(StringLookup.GetString(23208)).Value.ToString();
                            product.pd_version = item2.Element(StringLookup.GetString(23228)).Value.ToString();
                            product.pd_buyurl = item2.Element(StringLookup.GetString(23252)).Value.ToString();
                            product.pd_sales = item2.Element(StringLookup.GetString(23274)).Value.ToString();
                            product.pd_support = item2.Element(StringLookup.GetString(23294)).Value.ToString();
                            product.pd_helpurl = item2.Element(StringLookup.GetString(23318)).Value.ToString();
                            product.pd_support_url = item2.Element(StringLookup.GetString(23342)).Value.ToString();
                            product.pd_about_url = item2.Element(StringLookup.GetString(23374)).Value.ToString();
                            product.pd_contact_url = item2.Element(StringLookup.GetString(23402)).Value.ToString();
                            product.pd_demo_url = item2.Element(StringLookup.GetString(23434)).Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                try
                {
                    XDocument xDocument2 = XDocument.Parse(key);
                    string signature = "";
                    if (xDocument2 != null)
                    {

                        // Looks at children of the root, but the loop returns on its first
                        // iteration, so only the first matching license element is ever checked.
                        foreach (XElement item3 in xDocument2.Root.Elements(StringLookup.GetString(11618)))
                        {
                            license.Product = item3.Element(StringLookup.GetString(11636)).Value.ToString();
                            license.Plan = item3.Element(StringLookup.GetString(11654)).Value.ToString();
                            license.email_id = item3.Element(StringLookup.GetString(11666)).Value.ToString();
                            license.machine_id = item3.Element(StringLookup.GetString(11686)).Value.ToString();
                            license.serial_no = item3.Element(StringLookup.GetString(11710)).Value.ToString();
                            license.start_date = item3.Element(StringLookup.GetString(11732)).Value.ToString();
                            license.expire_date = item3.Element(StringLookup.GetString(11756)).Value.ToString();
                            license.STATUS = item3.Element(StringLookup.GetString(11804)).Value.ToString();
                            license.signature = item3.Element(StringLookup.GetString(11782)).Value.ToString();
                            // The expected signature wraps product, serial number, start date and
                            // expiry date in the same lookup string on both sides. It is then
                            // lowercased, MD5-hashed to hex and uppercased before being compared
                            // with the stored signature.
                            signature = StringLookup.GetString(866) + license.Product + license.serial_no + license.start_date + license.expire_date + StringLookup.GetString(866);
                            signature = signature.ToLower();
                            signature = ComputeMd5Hex(signature);
                            signature = signature.ToUpper();
                            // DateTime.Parse throws on text it cannot read as a date, which sends
                            // control to the catch and the status-only check below.
                            DateTime start_date = DateTime.Parse(license.start_date);
                            DateTime expire_date = DateTime.Parse(license.expire_date);
                            DateTime now = DateTime.Now;
                            // All three must hold: status equals the lookup value, the computed
                            // signature matches, and the license names this product.
                            if (license.STATUS == StringLookup.GetString(11820) && license.signature == signature && license.Product == productKey)
                            {
                                return true;
                            }

                            return false;
                        }
                    }
                }
                catch
                {
                }
                // Reached when parsing or a field lookup threw, or when no license element
                // matched. The decision then rests on whatever STATUS was assigned before the
                // failure, possibly by an earlier call.
                if (license.STATUS == StringLookup.GetString(11820))
                {
                    return true;
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, and SetValue overwrites any existing product
        /// XML value of the same name.
        /// </summary>
        private void SaveActivationData(string rc)
        {
            string uRL = registryPath;
            RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(uRL);
            registryKey.SetValue(StringLookup.GetString(21064), rc, RegistryValueKind.String);
        }

        /// <summary>
        /// Hashes the bytes of rc in the system default ANSI code page and appends each hash byte
        /// formatted with a lookup format string. The result must match how the stored signature
        /// was produced, including case, which the caller normalises to upper.
        /// </summary>
        private string ComputeMd5Hex(string rc)
        {
            MD5 mD = MD5.Create();
            byte[] bytes = mD.ComputeHash(Encoding.Default.GetBytes(rc));
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte b in bytes)
            {
                stringBuilder.Append(b.ToString(StringLookup.GetString(11226)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Both ends are inclusive: a date equal to start or end counts as in range.
        /// </summary>
        private bool IsDateInRange(DateTime date, DateTime start, DateTime end)
        {
            return start <= date && date <= end;
        }

        #region File Checks
        /// <summary>
        /// Each column gets a default image key plus a getter that picks an image per row from the
        /// message header.
        /// </summary>
        private void ConfigureColumnImages()
        {
            attachmentColumn.ImageKey = StringLookup.GetString(23460);
            typeColumn.ImageKey = StringLookup.GetString(23484);
            attachmentColumn.ImageGetter = GetAttachmentImage;
            typeColumn.ImageGetter = GetTypeImage;
        }

        /// <summary>
        /// Returns the attachment image key when the header's Att flag is set, and -1, meaning no
        /// image, for rows without attachments or for null rows.
        /// </summary>
        private object GetAttachmentImage(object rowObject)
        {
            if (rowObject != null)
            {
                clsMessageHeader clsMessageHeader = (clsMessageHeader)rowObject;
                if (clsMessageHeader.Att)
                {
                    return StringLookup.GetString(23460);
                }
                return -1;
            }
            return -1;
        }


        /// <summary>
        /// Picks an image key by substring tests on szTYPE in a fixed order, so the first group
        /// that matches wins. Only the first group distinguishes read from unread, and anything
        /// unmatched gets the same key as an unread item.
        /// </summary>
        private object GetTypeImage(object rowObject)
        {
            if (rowObject != null)
            {
                clsMessageHeader clsMessageHeader = (clsMessageHeader)rowObject;
                if (clsMessageHeader.szTYPE.Contains(StringLookup.GetString(10528)))
                {
                    if (clsMessageHeader.isRead)
                    {
                        return StringLookup.GetString(23500);
                    }
                    return StringLookup.GetString(23512);
                }
                if (clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23528)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23554)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(10542)))
                {
                    return StringLookup.GetString(23580);
                }
                // Returns the same lookup string it matched on as the image key, so that string
                // must exist as a key in the image list.
                if (clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23590)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23624)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23658)))
                {
                    return StringLookup.GetString(23658);
                }
                if (clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23668)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(23688)) || clsMessageHeader.szTYPE.Contains(StringLookup.GetString(10586)))
                {
                    return StringLookup.GetString(10586);
                }
                return StringLookup.GetString(23512);
            }
            return StringLookup.GetString(23500);
        }
        #endregion

        #region decompress method

        /// <summary>
        /// Expects base64 whose first four bytes give the uncompressed length in the machine's byte
        /// order, followed by gzip data. Example: a prefix of 0x20,0,0,0 on a little-endian machine
        /// allocates a 32-byte buffer that a single Read fills before UTF-8 decoding.
        /// </summary>
        private static string DecompressBase64(string rc)
        {
            byte[] array = Convert.FromBase64String(rc);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int val = BitConverter.ToInt32(array, 0);
                memoryStream.Write(array, 4, array.Length - 4);
                byte[] array2 = new byte[val];
                // The stream is rewound after writing so the gzip reader starts at the first
                // compressed byte rather than at the end.
                memoryStream.Position = 0L;
                using (System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    gZipStream.Read(array2, 0, array2.Length);
                }
                return Encoding.UTF8.GetString(array2);
            }
        }
        /// <summary>
        /// Encrypts the UTF-16 bytes of text with AES and returns base64. The 32-byte key and
        /// 16-byte IV are taken in that order from one PBKDF2 instance, so the IV is the next 16
        /// derived bytes. DecryptString must derive them with the same password, salt and order for
        /// a round trip.
        /// </summary>
        private static string EncryptString(string text)
        {
            string s = StringLookup.GetString(12174);
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(s, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                aes.Key = rfc2898DeriveBytes.GetBytes(32);
                aes.IV = rfc2898DeriveBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytes, 0, bytes.Length);
                        // Closing the CryptoStream writes the final padded block, which must
                        // happen before ToArray or the output would be truncated.
                        cryptoStream.Close();
                    }
                    text = Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            return text;
        }
        /// <summary>
        /// Mirrors EncryptString. It first substitutes one lookup string for another in the input,
        /// then decodes base64, decrypts with the same derived key and IV, and reads the plaintext
        /// as UTF-16. A wrong key or damaged input throws instead of returning text.
        /// </summary>
        private static string DecryptString(string rc)
        {
            string q = StringLookup.GetString(12174);
            rc = rc.Replace(StringLookup.GetString(1054), StringLookup.GetString(12230));
            byte[] array = Convert.FromBase64String(rc);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(q, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                aes.Key = rfc2898DeriveBytes.GetBytes(32);
                aes.IV = rfc2898DeriveBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(array, 0, array.Length);
                        cryptoStream.Close();
                    }
                    rc = Encoding.Unicode.GetString(memoryStream.ToArray());
                }
            }
            return rc;
        }
        #endregion
        #endregion
        #region Buttons
        /// <summary>
        /// A state object ties this form to the dialog, and its FormClosed handler receives the
        /// close event. The using block disposes the dialog once the modal ShowDialog returns, and
        /// any exception is shown to the user as a message box.
        /// </summary>
        private void OpenBrowseDialog(object o, EventArgs e)
        {
            try
            {
                BrowseDialogState dialogState = new BrowseDialogState();
                dialogState.owner = this;
                dialogState.loadDialog = new BrowseLoadDialog();
                dialogState.loadDialog.Owner = this;
                dialogState.loadDialog.StartPosition = FormStartPosition.CenterScreen;
                dialogState.loadDialog.FormClosed += new FormClosedEventHandler(dialogState.OnLoadDialogClosed);
                using (dialogState.loadDialog)
                    dialogState.loadDialog.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes files first, then, if recursive, each subfolder, and finally the folder itself;
        /// every individual failure is ignored. It returns false only when the folder does not
        /// exist or an unexpected error escapes, so true does not mean everything was removed.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try //if directory not exist just do nothing
            {
                if (Directory.Exists(folderPath) == false) return false;
                //iterate on files in directory
                try
                {
                    foreach (string filePath in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(filePath);
                        }

                        catch
                        {
                        }

                    }
                }
                catch
                {
                }
                if (recursive == true)
                {
                    try
                    {
                        foreach (string subdirectoryPath in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(subdirectoryPath, recursive); //recurcive use
                            }

                            catch
                            {
                            }

                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // Directory.Delete without the recursive flag fails if anything is left, such
                    // as a locked file or subfolders when recursive is false. That failure is
                    // swallowed and the folder stays in place.
                    Directory.Delete(folderPath);
                }
                catch
                {
                }

            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
