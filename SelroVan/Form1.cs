/*
 * Main window of a desktop viewer for Exchange ESE database files. Opening a file runs libesedb on
 * a thread-pool thread to build the mailbox and folder tree. Selecting a folder loads its message
 * headers into the list. Selecting a message renders its body, plus any contact, calendar or task
 * fields, into a temporary file that the embedded browser opens. The eseDatabase, selectedFolder,
 * selectedMailbox and progressCallback fields carry state from the UI thread to these workers, and
 * each worker ends by calling End on the progress window the UI thread is blocked on. The export
 * buttons pass the loaded mailboxes, or only the checked ones, to separate dialogs for file
 * export, EWS and IMAP. Form1_Load sets up licensing, the icon lists and the temp folder before
 * any of this can run.
 */
using a;
using Aspose.Email.Clients.Imap;
using BrightIdeasSoftware;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using vsoftware_comman_api;
using ixrenix_comman_api;
using dramezo;
using Mailbox = dramezo.Mailbox;

namespace SelroVan
{
	/// <summary>
	/// The same long-lived instance holds both the database session and the login sessions it
	/// creates. A second Open clears the tree and replaces eseDatabase, but keeps any EWS or IMAP
	/// login.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Salt for the PBKDF2 derivation in DecryptLicense. Changing it changes both the derived
		/// AES key and the IV, so the embedded license text would no longer decrypt.
		/// </summary>
		private static readonly byte[] LicenseSalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

		/// <summary>
		/// Progress sink for whichever background load is running. LoadDatabase and
		/// LoadMessageHeaders set it from their work-item state, also hand it to eseDatabase, and
		/// reset it to null after calling End.
		/// </summary>
		private IProgressCallback progressCallback;
		/// <summary>
		/// The open database session. OpenDatabase replaces it, and every tree, list and preview
		/// handler reads it. It stays null until the first file is opened.
		/// </summary>
		private libesedb eseDatabase;
		private DatabaseHeaderInfo databaseHeaderInfo;
		private List<MailboxFolder> mailboxFolders;
		/// <summary>
		/// Set together with selectedMailbox by databaseTree_AfterSelect. The header loaders and
		/// the 2010/2013 preview builders read both fields on worker threads.
		/// </summary>
		private MailboxFolder selectedFolder;
		private Mailbox selectedMailbox;
		/// <summary>
		/// Result of the last header load. ShowMessageHeaders adds it to the list on the UI thread.
		/// </summary>
		private List<MailBoxMessageHeader> messageHeaders;
		/// <summary>
		/// Written by the selection handler on the UI thread and again by PreviewWorker_DoWork.
		/// Both write the same object, because the worker receives it as its argument.
		/// </summary>
		private MailBoxMessageHeader selectedMessage;
		private bool loadInProgress;
		private LicenseLib licenseLib;
		private string userTypeValue;
		private string defaultUserNameValue;
		private Microsoft.Exchange.WebServices.Data.ExchangeService exchangeService;
		private AccessParameters accessParameters;
		private List<Mailbox> mailboxes;
		/// <summary>
		/// True once an EWS or IMAP login dialog reports a live connection. Both remote export
		/// paths check this flag before they open an export dialog.
		/// </summary>
		private bool connectingThread;
		private ImapClient imapClient;
		private List<string> ewsMailBoxList;
		private IconListManager iconListManager;
		public EWSMapiCls _ewsmapicls;
		/// <summary>
		/// Checked at the top of databaseTree_AfterSelect, so no header load starts while it is
		/// true.
		/// </summary>
		private bool treeLoading;

		/// <summary>
		/// Path of the .edb to open. btnOpenEDBFile_Click sets it from the browse dialog, and
		/// OpenDatabase and the export dialogs read it.
		/// </summary>
		private string edbFilePath = ObfuscatedStrings.ald();
		/// <summary>
		/// Working folder that libesedb and the export dialogs use. Form1_Load replaces this
		/// initial value with a subfolder of the system temp path.
		/// </summary>
		private string tempPath = ObfuscatedStrings.ald();
		private List<clsFolderList> folderList = new List<clsFolderList>();
		private ImageList smallIconList = new ImageList();
		private ImageList largeIconList = new ImageList();
		/// <summary>
		/// Licence mode passed to every export dialog. LicenseWorker_DoWork and
		/// btnRegisterSoftware_Click switch it between the licensed and unlicensed values.
		/// </summary>
		private string softwareAs = ObfuscatedStrings.axr();
		private string productCode = ObfuscatedStrings.axs();
		private string registryLocation = ObfuscatedStrings.axt();
		private string productTitle = ObfuscatedStrings.alv();
		public vsoftware_comman_api.Lisense lc = new vsoftware_comman_api.Lisense();
		/// <summary>
		/// Product metadata that LoadLicenseStatus parses. Its title and help URL feed ConfirmExit
		/// and both help handlers.
		/// </summary>
		private vsoftware_comman_api.Product product = new vsoftware_comman_api.Product();
		private List<string> exchangeMailBoxList = new List<string>();
		/// <summary>
		/// Fallback product description. LoadLicenseStatus uses it when licenseLib has no stored
		/// product info.
		/// </summary>
		private string defaultProductInfo = ObfuscatedStrings.axv();

		private IContainer components;
		private SplitContainer splitTreeList;
		private TreeView databaseTree;
		private SplitContainer splitMessage;
		private FastObjectListView messageListView;
		private OLVColumn colKey;
		private OLVColumn colAttachment;
		private OLVColumn colMessageType;
		private OLVColumn colFrom;
		private OLVColumn colSubject;
		private OLVColumn colDate;
		private ImageList ilDatabaseTree;
		private ImageList ilMessageType;
		private ListView attachmentListView;
		private TextBox txtDate;
		private TextBox txtCC;
		private TextBox txtTo;
		private TextBox txtSubject;
		private TextBox txtFrom;
		private Label lblDate;
		private Label lblCC;
		private Label lblTo;
		private Label lblSubject;
		private Label lblFrom;
		private WebBrowser webMessageBody;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem exportAsToolStripMenuItem;
		private ToolStripMenuItem exportToGoogleToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem aboutSoftwareToolStripMenuItem;
		private ToolStripMenuItem helpUsingSoftwareToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem activateToolStripMenuItem;
		private PictureBox decoratePanel;
		private ToolStrip tsMenuPanel;
		private ToolStripButton btnOpenEDBFile;
		private ToolStripSeparator separatorOpen;
		private ToolStripButton btnExportAs;
		private ToolStripSeparator separatorExportAs;
		private ToolStripButton btnExportExchange;
		private ToolStripSeparator separatorExchange;
		private ToolStripButton btnExportIMAP;
		private ToolStripSeparator separatorImap;
		private ToolStripButton btnExportGoogle;
		private ToolStripSeparator separatorGoogle;
		private ToolStripButton btnRegisterSoftware;
		private ToolStripSeparator separatorRegister;
		private ToolStripButton btnHelp;
		private Panel pnlLoader;
		private MRG.Controls.UI.LoadingCircle loadingCircle1;
		private Label lblFetchingStatus;
		private StatusStrip statusStripApp;
		private ToolStripStatusLabel tsStatusLabel;

		public string usertype
		{
			get
			{
				return this.userTypeValue;
			}
			set
			{
				this.userTypeValue = value;
			}
		}

		public string defaultusername
		{
			get
			{
				return this.defaultUserNameValue;
			}
			set
			{
				this.defaultUserNameValue = value;
			}
		}

		/// <summary>
		/// Exchange Web Services session. It is copied from EWS_Office365Login when that dialog
		/// closes and then handed to EWSMapiCls for the export.
		/// </summary>
		public Microsoft.Exchange.WebServices.Data.ExchangeService exservices
		{
			get
			{
				return this.exchangeService;
			}
			set
			{
				this.exchangeService = value;
			}
		}

		/// <summary>
		/// Connection settings shared with the EWS login and export dialogs. The login dialog may
		/// replace the instance, so the value is read back when it closes.
		/// </summary>
		public AccessParameters _access_paramiter
		{
			get
			{
				return this.accessParameters;
			}
			set
			{
				this.accessParameters = value;
			}
		}

		public ImapClient imap_client
		{
			get
			{
				return this.imapClient;
			}
			set
			{
				this.imapClient = value;
			}
		}

		/// <summary>
		/// Remote mailbox names from whichever login dialog closed last, EWS or IMAP. Both export
		/// paths forward this list to their dialogs.
		/// </summary>
		public List<string> EWS_MailBoxList
		{
			get
			{
				return this.ewsMailBoxList;
			}
			set
			{
				this.ewsMailBoxList = value;
			}
		}

		/// <summary>
		/// InitializeComponent must come first so the controls exist before Form1_Load fires. The
		/// try block keeps a failure of the process-wide network setup from stopping the form from
		/// being built.
		/// </summary>
		public Form1()
		{
			this.InitializeComponent();
			try
			{
				// ServicePointManager settings apply to the whole process, so this also sets TLS
				// 1.2 as the only protocol for the login and export dialogs that connect later.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				this.Run();
			}
			catch
			{
			}
		}

		public void Run()
		{
			// Delegate.Combine adds this check to any callback already registered, rather than
			// replacing it.
			ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(ServicePointManager.ServerCertificateValidationCallback, new RemoteCertificateValidationCallback(Form1.ValidateServerCertificate));
		}

		/// <summary>
		/// Returns true only when the TLS stack reported no policy errors. A name mismatch, an
		/// untrusted chain or a missing certificate all make the handshake fail.
		/// </summary>
		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Runs once, when the form is first shown. Every setup step is in one try block, so a
		/// failure part-way, for example when creating the temp folder, silently skips the license
		/// steps that follow.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				// The license library is configured here, before StartLicenseCheck's worker calls
				// LoadLicenseStatus, which needs the product code and registry location.
				this.licenseLib = new LicenseLib();
				this.licenseLib.HostAddress = ObfuscatedStrings.axw();
				this.licenseLib.productCode = this.productCode;
				this.licenseLib.RegLocation = this.registryLocation;
				this.licenseLib.software_status = false;
				this._access_paramiter = new AccessParameters();
				// Both lists get 16×16 images at 32-bit depth. IconListManager adds each
				// attachment's file icon to both lists, so either view of attachmentListView can
				// find it by index.
				this.smallIconList.ColorDepth = ColorDepth.Depth32Bit;
				this.largeIconList.ColorDepth = ColorDepth.Depth32Bit;
				this.smallIconList.ImageSize = new Size(16, 16);
				this.largeIconList.ImageSize = new Size(16, 16);
				this.iconListManager = new IconListManager(this.smallIconList, this.largeIconList);
				this.attachmentListView.SmallImageList = this.smallIconList;
				this.attachmentListView.LargeImageList = this.largeIconList;
				this.databaseHeaderInfo = new DatabaseHeaderInfo();
				this.InitializeListColumns();
				// The working folder becomes a fixed subfolder of the user's temp path and is
				// created if it is missing. BrowseLoadDialog may later replace it.
				this.tempPath = Path.GetTempPath();
				this.tempPath = Path.Combine(this.tempPath, ObfuscatedStrings.axx());
				if (!Directory.Exists(this.tempPath))
				{
					Directory.CreateDirectory(this.tempPath);
				}
				// The Aspose.Email license is applied before the license check. Any failure inside
				// it is swallowed, so the window opens either way.
				this.ApplyEmailLicense();
				this.StartLicenseCheck();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Has no await, so it runs to completion on the UI thread. It starts the worker and pumps
		/// the message queue every 100 ms until the worker finishes. The pump is what lets the
		/// worker's Invoke back onto this thread complete.
		/// </summary>
		private async void StartLicenseCheck()
		{
			try
			{
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += this.LicenseWorker_DoWork;
				backgroundWorker.RunWorkerAsync();
				// Form1_Load does not return until the license check ends, so the title and
				// buttons are final before the user can act.
				while (backgroundWorker.IsBusy)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Version of the running assembly, for example 1.2.0.0. It is appended to the window
		/// title.
		/// </summary>
		public string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Runs on a BackgroundWorker thread. Only the platform label is worked out here.
		/// LoadLicenseStatus and every control update run inside updateLicenseState, which is
		/// marshalled to the UI thread.
		/// </summary>
		private void LicenseWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Starts with the 64-bit label and switches to the 32-bit one only when the
				// process is not 64-bit.
				string platform = ObfuscatedStrings.axy();
				try
				{
					if (Environment.Is64BitProcess)
					{
						platform = ObfuscatedStrings.axy();
					}
					else
					{
						platform = ObfuscatedStrings.axz();
					}
				}
				catch
				{
				}
				// Both outcomes build the window title from the product title, the platform label
				// and the assembly version. They differ only in the middle marker string and in
				// which controls are disabled.
				MethodInvoker updateLicenseState = delegate
				{
					if (LoadLicenseStatus())
					{
						try
						{
							// When licensed, the Google button, the Activate menu item and the
							// Register button are disabled.
							this.softwareAs = ObfuscatedStrings.axr();
							this.btnExportGoogle.Enabled = false;
							this.activateToolStripMenuItem.Enabled = false;
							this.btnRegisterSoftware.Enabled = false;
							this.Text = this.productTitle + ObfuscatedStrings.aya() + platform + ObfuscatedStrings.ayb() + this.AssemblyVersion;
							this.tsStatusLabel.Text = ObfuscatedStrings.ayc() + platform + ObfuscatedStrings.ayd();
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, ObfuscatedStrings.aye(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						try
						{
							// When unlicensed, softwareAs takes the unlicensed value and the title
							// carries the unlicensed marker. btnRegisterSoftware_Click later
							// replaces that marker in the title after a successful registration.
							this.softwareAs = ObfuscatedStrings.ayf();
							this.Text = this.productTitle + ObfuscatedStrings.aya() + platform + ObfuscatedStrings.ayg() + this.AssemblyVersion;
							this.tsStatusLabel.Text = ObfuscatedStrings.ayc() + platform + ObfuscatedStrings.ayd();
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, ObfuscatedStrings.aye(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				};
				// When the worker thread runs this, InvokeRequired is true and Invoke blocks until
				// the UI thread has run the delegate during StartLicenseCheck's pump loop.
				if (InvokeRequired)
				{
					Invoke(updateLicenseState);
				}
				else
				{
					updateLicenseState();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Stores key as a string value under the product's registry location in HKEY_CURRENT_USER.
		/// CreateSubKey also creates the key if it is missing. OpenDatabase calls this on every
		/// pass of its header loop.
		/// </summary>
		private void SaveDatabaseVersion(string key)
		{
			try
			{
				string path = registryLocation;
				using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(path))
				{
					registryKey.SetValue(ObfuscatedStrings.ayh(), key, RegistryValueKind.String);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Splits the second argument on two separator strings, drops empty pieces and appends each
		/// piece to path in turn with Path.Combine. For example, a base of D:\mail\priv.edb and a
		/// value of 8192 with neither separator give D:\mail\priv.edb\8192. A null or empty value
		/// returns path unchanged.
		/// </summary>
		private static string CombinePath(string path, string container_digits)
		{
			if (!string.IsNullOrEmpty(container_digits))
			{
				string[] array = container_digits.Split(new string[2]
				{
					ObfuscatedStrings.anl(),
					ObfuscatedStrings.anm()
				}, StringSplitOptions.RemoveEmptyEntries);
				foreach (string path2 in array)
				{
					if (!string.IsNullOrEmpty(path2))
					{
						// Path.Combine discards the earlier part when a piece is rooted, so a
						// piece starting with a drive or a separator restarts the result from that
						// piece.
						path = Path.Combine(path, path2);
					}
				}
			}
			return path;
		}

		/// <summary>
		/// Loads the product description, preferring what licenseLib already holds over the
		/// default, then reports the license state. A status already true is returned without
		/// checking the stored license again. Otherwise the stored license info decides. A null
		/// licenseLib or any exception gives false.
		/// </summary>
		private bool LoadLicenseStatus()
		{
			bool software_status = false;
			try
			{
				if (licenseLib != null)
				{
					licenseLib._loadproduct_info(defaultProductInfo);
					if (!string.IsNullOrEmpty(licenseLib.productInfo))
					{
						product = licenseLib._product_xml(licenseLib.productInfo);
					}
					else
					{
						product = licenseLib._product_xml(defaultProductInfo);
					}
					if (licenseLib.software_status)
					{
						return licenseLib.software_status;
					}
					// The library's own validation of its stored license info decides the result
					// when software_status was not already true.
					software_status = licenseLib._loadlicense_info(licenseLib.licenseInfo);
					return software_status;
				}
				return software_status;
			}
			catch
			{
				return software_status;
			}
		}

		/// <summary>
		/// The embedded license text passes through DecryptLicense first and then
		/// DecompressGzipBase64. The result goes to Aspose.Email as a UTF-8 stream. If either step
		/// returns null, Encoding.GetBytes throws and the catch leaves the library without a
		/// license.
		/// </summary>
		private void ApplyEmailLicense()
		{
			try
			{
				string encodedLicense = ObfuscatedStrings.ayj();
				Aspose.Email.License license = new Aspose.Email.License();
				string licenseText = DecompressGzipBase64(DecryptLicense(encodedLicense));
				Stream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(licenseText));
				// The stream is rewound before SetLicense so the library reads it from the start.
				// A new MemoryStream is already at 0, so this only makes the starting position
				// explicit.
				licenseStream.Seek(0L, SeekOrigin.Begin);
				license.SetLicense(licenseStream);
				licenseStream.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Expects Base64 of a 4-byte length prefix followed by GZip data. The prefix is read with
		/// BitConverter in machine byte order, so on x86 the bytes 20 00 00 00 mean 32 bytes of
		/// output. Malformed Base64, an input shorter than 4 bytes or a bad GZip stream returns
		/// null.
		/// </summary>
		private static string DecompressGzipBase64(string gzipBase64Url)
		{
			try
			{
				byte[] array = Convert.FromBase64String(gzipBase64Url);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					int num = BitConverter.ToInt32(array, 0);
					// Only the GZip payload after the prefix is copied into the stream, and the
					// stream is rewound so GZipStream starts reading at its header.
					memoryStream.Write(array, 4, array.Length - 4);
					byte[] array2 = new byte[num];
					memoryStream.Position = 0L;
					using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
					{
						// Reads into a buffer sized from the prefix in one Read call. Any part of
						// the buffer left unfilled stays zero bytes in the decoded string.
						gZipStream.Read(array2, 0, array2.Length);
					}
					return Encoding.UTF8.GetString(array2);
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Applies one string substitution to the input, then Base64-decodes it and decrypts it
		/// with AES. The key and IV come from PBKDF2 over a fixed passphrase and LicenseSalt. The
		/// decrypted bytes are read as UTF-16 text. Bad Base64, bad padding or a wrong key returns
		/// null.
		/// </summary>
		private static string DecryptLicense(string source)
		{
			try
			{
				string s = ObfuscatedStrings.ayl();
				source = source.Replace(ObfuscatedStrings.aym(), ObfuscatedStrings.ayn());
				byte[] array = Convert.FromBase64String(source);
				using (Aes aes = Aes.Create())
				{
					Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(s, LicenseSalt);
					// Successive GetBytes calls continue one derived byte stream, so the 32-byte
					// AES-256 key and the 16-byte IV are consecutive, non-overlapping parts of it.
					// Reordering these two calls would swap which bytes go where, and decryption
					// would fail.
					aes.Key = rfc2898DeriveBytes.GetBytes(32);
					aes.IV = rfc2898DeriveBytes.GetBytes(16);
					using (MemoryStream memoryStream = new MemoryStream())
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
						{
							cryptoStream.Write(array, 0, array.Length);
							// The CryptoStream must be closed before memoryStream is read, because
							// closing flushes the final padded block.
							cryptoStream.Close();
						}
						// Encoding.Unicode is UTF-16LE, so the plaintext must have been encoded
						// that way. The result is itself Base64 for DecompressGzipBase64.
						source = Encoding.Unicode.GetString(memoryStream.ToArray());
					}
				}
				return source;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Names the header images of the attachment and type columns and attaches per-row image
		/// callbacks. ObjectListView calls these callbacks for each visible row of the virtual
		/// list.
		/// </summary>
		private void InitializeListColumns()
		{
			try
			{
				((ColumnHeader)this.colAttachment).ImageKey = ObfuscatedStrings.avn();
				((ColumnHeader)this.colMessageType).ImageKey = ObfuscatedStrings.ayo();
				this.colAttachment.ImageGetter = new BrightIdeasSoftware.ImageGetterDelegate(this.GetAttachmentImage);
				this.colMessageType.ImageGetter = new BrightIdeasSoftware.ImageGetterDelegate(this.GetMessageTypeImage);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns the attachment image key when the header's attachment flag equals one fixed
		/// marker, and -1 otherwise. ObjectListView draws no image for -1. A row that is not a
		/// MailBoxMessageHeader fails the cast, and the outer catch also returns -1.
		/// </summary>
		private object GetAttachmentImage(object rowObject)
		{
			try
			{
				MailBoxMessageHeader mailBoxMessageHeader = (MailBoxMessageHeader)rowObject;
				try
				{
					if (mailBoxMessageHeader == null)
					{
						return -1;
					}
					if (mailBoxMessageHeader.message_hasattachment == ObfuscatedStrings.ayp())
					{
						return ObfuscatedStrings.avn();
					}
					return -1;
				}
				catch
				{
					return -1;
				}
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Maps message_type to an image key by substring tests. The groups are tried in order and
		/// the first match wins, so a type containing markers from two groups gets the first
		/// group's image. Anything unmatched, a null row or a null message_type, which throws
		/// inside Contains, gets the default key.
		/// </summary>
		private object GetMessageTypeImage(object rowObject)
		{
			try
			{
				if (rowObject != null)
				{
					MailBoxMessageHeader mailBoxMessageHeader = (MailBoxMessageHeader)rowObject;
					if (mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.aoa()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayq()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayr()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.anz()))
					{
						return ObfuscatedStrings.ays();
					}
					if (mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.anq()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayt()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayu()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayv()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayw()))
					{
						return ObfuscatedStrings.ayw();
					}
					if (mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.anv()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.ayx()) || mailBoxMessageHeader.message_type.Contains(ObfuscatedStrings.anu()))
					{
						return ObfuscatedStrings.anu();
					}
					return ObfuscatedStrings.ayy();
				}
				return ObfuscatedStrings.ayy();
			}
			catch
			{
				return ObfuscatedStrings.ayy();
			}
		}

		/// <summary>
		/// Closes any session already open and builds a fresh libesedb for edbFilePath. It then
		/// checks the file's header state and, with the user's consent, rewrites the header before
		/// opening. Any exception is shown in a message box. The caller learns the result only
		/// through eseDatabase.databaseopen.
		/// </summary>
		private void OpenDatabase()
		{
			try
			{
				if (this.eseDatabase != null)
				{
					// The old session's table list and the cached mailbox and folder lists are
					// dropped before CloseESEDB, so nothing keeps referring to the previous file
					// once it is closed.
					this.eseDatabase.EseTableList = null;
					this.mailboxes = null;
					this.mailboxFolders = null;
					this.eseDatabase.CloseESEDB();
				}
				this.eseDatabase = new libesedb();
				this.eseDatabase.database = this.edbFilePath;
				this.eseDatabase.tempPath = this.tempPath;
				// Only the tree view is handed to the library. The list, log and status targets
				// are set to null, and progress goes through the current callback.
				this.eseDatabase.treeView1 = this.databaseTree;
				this.eseDatabase.listView1 = null;
				this.eseDatabase.logview = null;
				this.eseDatabase.loadingStatus = null;
				this.eseDatabase.callback = this.progressCallback;
				// Each pass refreshes the header info, saves a path-based version key, and then
				// tests dbstate. The loop ends when the state is null or lacks the marker, when
				// the user declines, or when no header value is chosen. Otherwise the header is
				// rewritten and the state is read again, so the user may be asked more than once.
				while (true)
				{
					this.eseDatabase.esentutlInfo();
					// The registry value joins the database path with the page size, as
					// CombinePath shows, for example D:\mail\priv.edb\32768.
					string edbVersion = CombinePath(this.eseDatabase.database, this.eseDatabase.pageSize.ToString());
					this.SaveDatabaseVersion(edbVersion);
					this.eseDatabase.logFilePath = Path.Combine(this.tempPath, ObfuscatedStrings.azf());
					if (this.eseDatabase.dbstate == null || !this.eseDatabase.dbstate.ToLower().Contains(ObfuscatedStrings.azg()))
					{
						break;
					}
					this.eseDatabase.LogWrite(ObfuscatedStrings.azh());
					// Nothing is written to the file unless the user answers Yes.
					if (MessageBox.Show(ObfuscatedStrings.azi(), ObfuscatedStrings.azj(), MessageBoxButtons.YesNo) != DialogResult.Yes)
					{
						break;
					}
					this.eseDatabase.recovery = true;
					string pagesize = ObfuscatedStrings.ald();
					this.databaseHeaderInfo = new DatabaseHeaderInfo();
					// Chooses the header bytes for the page size that esentutlInfo reported:
					// 32768, 4096 and 8192 each map to their own constant, and any other size
					// falls back to the 32768 header.
					if (this.eseDatabase.pageSize == 32768)
					{
						pagesize = DatabaseHeaderInfo.PageSizeHeader_32768;
					}
					else if (this.eseDatabase.pageSize == 4096)
					{
						pagesize = DatabaseHeaderInfo.PageSizeHeader_4096;
					}
					else if (this.eseDatabase.pageSize == 8192)
					{
						pagesize = DatabaseHeaderInfo.PageSizeHeader_8192;
					}
					else
					{
						pagesize = DatabaseHeaderInfo.PageSizeHeader_32768;
					}
					if (string.IsNullOrEmpty(pagesize))
					{
						break;
					}
					// WriteFileHeader overwrites the first bytes of the .edb file itself in place.
					// The next pass of the loop reads the header again to see whether the state
					// changed.
					WriteFileHeader(this.eseDatabase.database, pagesize);
					this.eseDatabase.LogWrite(ObfuscatedStrings.azk());
				}
				// The file is opened with a fixed mode string only after the loop has ended.
				this.eseDatabase.Open(ObfuscatedStrings.azl());
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Thread-pool entry point that btnOpenEDBFile_Click queues. The state argument is the
		/// ProgressWindow, used as the progress sink. Tree changes are marshalled with Invoke. The
		/// callback's End is called on success and on failure, which lets the modal progress window
		/// on the UI thread close.
		/// </summary>
		private void LoadDatabase(object e)
		{
			try
			{
				this.progressCallback = (e as IProgressCallback);
				TreeNode treeNode = null;
				if (this.databaseTree.InvokeRequired)
				{
					// The root node for the file is created on the UI thread, and the worker waits
					// for it because libesedb hangs mailbox nodes under it.
					this.databaseTree.Invoke((MethodInvoker)delegate
					{
						treeNode = this.databaseTree.Nodes.Add(this.edbFilePath);
					});
				}
				else
				{
					treeNode = this.databaseTree.Nodes.Add(this.edbFilePath);
				}
				this.OpenDatabase();
				if (this.eseDatabase.databaseopen)
				{
					// Loading runs only when the database opened and has at least one table.
					// Otherwise the tree keeps just the file's root node.
					this.mailboxes = new List<Mailbox>();
					if (this.eseDatabase.EseTableList.Count > 0)
					{
						// Two version strings share the 2003/2007 loaders, a third selects 2010,
						// and any other value uses the 2013 and later loaders. One database_type
						// value means private mailboxes and every other value means public
						// folders, except in the 2013 path, which always loads private folders.
						if (this.eseDatabase.exchange_database_version == ObfuscatedStrings.azm() || this.eseDatabase.exchange_database_version == ObfuscatedStrings.azn())
						{
							if (this.eseDatabase.database_type == ObfuscatedStrings.azo())
							{
								// Both 2003/2007 paths look up the attachment table name before
								// loading, because the folder loaders read attachments from that
								// table.
								this.eseDatabase.attachment_table_name20032007 = this.eseDatabase.get20032007AttachmentTableName();
								this.eseDatabase.Load_ESEDB_MailInformation(treeNode);
								this.eseDatabase.Load_ESEDB_20032007_PrivateFolderInformation();
							}
							else
							{
								this.eseDatabase.attachment_table_name20032007 = this.eseDatabase.get20032007AttachmentTableName();
								this.eseDatabase.Load_ESEDB_20032007_PublicFolderInformation(treeNode);
							}
						}
						else if (this.eseDatabase.exchange_database_version == ObfuscatedStrings.azp())
						{
							if (this.eseDatabase.database_type == ObfuscatedStrings.azo())
							{
								this.eseDatabase.Load_ESEDB_MailInformation(treeNode);
								this.eseDatabase.Load_ESEDB_2010_PrivateFolderInformation();
							}
							else
							{
								this.eseDatabase.Load_ESEDB_2010_PublicFolderInformation(treeNode);
							}
						}
						else
						{
							this.eseDatabase.Load_ESEDB_MailInformation(treeNode);
							this.eseDatabase.Load_ESEDB_2013_2016_2016_PrivateFolderInformation();
						}
					}
				}
				// ExpandAndCheckRootNodes checks every root node. Through AfterCheck this checks
				// every folder, so by default all mailboxes count as selected for export.
				if (this.databaseTree.InvokeRequired)
				{
					this.databaseTree.Invoke((MethodInvoker)delegate
					{
						this.ExpandAndCheckRootNodes();
					});
				}
				else
				{
					this.ExpandAndCheckRootNodes();
				}
				this.progressCallback.End();
				this.progressCallback = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (this.progressCallback != null)
				{
					this.progressCallback.End();
					this.progressCallback = null;
				}
			}
		}

		/// <summary>
		/// Thread-pool entry point that databaseTree_AfterSelect queues. It disables the tree,
		/// picks the header loader for the database version, and publishes the headers on the UI
		/// thread. The tree is re-enabled on success by ShowMessageHeaders and on failure by the
		/// catch.
		/// </summary>
		private void LoadMessageHeaders(object e)
		{
			this.progressCallback = (e as IProgressCallback);
			try
			{
				if (this.databaseTree.InvokeRequired)
				{
					this.databaseTree.Invoke((MethodInvoker)delegate
					{
						this.DisableTree();
					});
				}
				else
				{
					this.DisableTree();
				}
				if (this.eseDatabase != null)
				{
					// The new progress callback goes to the library before loading, so its
					// progress reports reach this folder's progress window.
					this.eseDatabase.callback = this.progressCallback;
					if (this.eseDatabase.exchange_database_version == ObfuscatedStrings.azm() || this.eseDatabase.exchange_database_version == ObfuscatedStrings.azn())
					{
						// The 2003/2007 loader needs only the folder, the 2010 loader also needs
						// the mailbox, and the 2013 loader needs only the folder.
						this.messageHeaders = this.eseDatabase.LoadMessageHeader20032007(this.selectedFolder);
					}
					else if (this.eseDatabase.exchange_database_version == ObfuscatedStrings.azp())
					{
						this.messageHeaders = this.eseDatabase.LoadMessageHeader2010(this.selectedFolder, this.selectedMailbox);
					}
					else
					{
						this.messageHeaders = this.eseDatabase.LoadMessageHeader2013(this.selectedFolder);
					}
				}
				if (this.databaseTree.InvokeRequired)
				{
					this.databaseTree.Invoke((MethodInvoker)delegate
					{
						this.ShowMessageHeaders();
					});
				}
				else
				{
					this.ShowMessageHeaders();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.databaseTree.Invoke((MethodInvoker)delegate
				{
					this.databaseTree.Enabled = true;
				});
			}
			// Runs after both the success and failure paths, so the modal progress window is
			// always told to end.
			this.progressCallback.End();
			this.progressCallback = null;
		}

		/// <summary>
		/// Finds the folder whose node was selected by scanning every mailbox's folder list, then
		/// loads that folder's headers behind a modal progress window. Selecting a mailbox root
		/// node, or any node that is not a folder, leaves both selections null and loads nothing.
		/// With no database loaded, the MailBoxList access throws and the catch ignores it.
		/// </summary>
		private void databaseTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (this.treeLoading)
				{
					return;
				}
				TreeNode treeNode = this.databaseTree.SelectedNode;
				// Both fields are cleared first, so a selection that matches no folder does not
				// leave the previous folder active.
				this.selectedFolder = null;
				this.selectedMailbox = null;
				if (this.eseDatabase.MailBoxList != null)
				{
					foreach (Mailbox mailBox in this.eseDatabase.MailBoxList)
					{
						// Reaching the mailbox whose root node is the selected node stops the
						// whole scan, because a mailbox root has no message list of its own.
						if (mailBox.RootMailBoxNode == treeNode)
						{
							break;
						}
						if (mailBox.FolderList == null)
						{
							continue;
						}
						foreach (MailboxFolder folder in mailBox.FolderList)
						{
							if (folder.folder_node == treeNode)
							{
								this.selectedFolder = folder;
								this.selectedMailbox = mailBox;
								// This break leaves only the folder loop. The mailbox loop goes
								// on, so a later mailbox whose root node is the selected node
								// still ends the scan without clearing the match.
								break;
							}
						}
					}
					if (this.selectedFolder != null)
					{
						// The list is emptied before the worker starts, because ShowMessageHeaders
						// appends to it and does not replace its contents.
						this.messageListView.ClearObjects();
						ProgressWindow progressWindow = new ProgressWindow();
						progressWindow.Text = ObfuscatedStrings.azq();
						ThreadPool.QueueUserWorkItem(this.LoadMessageHeaders, progressWindow);
						// ShowDialog blocks this handler until LoadMessageHeaders calls End on the
						// window's callback. Until then the user cannot start another selection.
						progressWindow.ShowDialog();
					}
				}
			}
			catch
			{
			}
		}

		// Opens each HTML preview in the Internet zone, so the browser runs a message's own
		// markup with that zone's limits and not with a local file's.
		private const string MarkOfTheWeb = "<!-- saved from url=(0014)about:internet -->\r\n";

		/// <summary>
		/// HTML-encodes the value so message data cannot inject markup, and appends the label, the
		/// encoded value and a line terminator string. The label is added as it is. A null or empty
		/// value adds nothing, so the field is left out entirely.
		/// </summary>
		private static string AppendPreviewField(string html, string label, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				html = html + label + WebUtility.HtmlEncode(value) + ObfuscatedStrings.azs();
			}
			return html;
		}

		/// <summary>
		/// Builds the preview file for one message from a 2010 database. It loads the message's
		/// full data, builds a header block from the first of contact, calendar or task that is
		/// present, then picks one body by priority: HTML, then RTF converted to HTML, then plain
		/// text, then the short body. On success it records the file's path on the message. Every
		/// failure is swallowed, so preview_body_path can stay unset.
		/// </summary>
		private void BuildPreview2010(MailBoxMessageHeader MBSelectedRow)
		{
			try
			{
				string message_html = null;
				string message_html2 = null;
				string fileExtension = ObfuscatedStrings.avc();
				string contact_html = ObfuscatedStrings.ald();
				if (MBSelectedRow == null)
				{
					return;
				}
				try
				{
					// A failed data load is ignored, and the method carries on with whatever
					// messageInfo already holds.
					this.eseDatabase.ESELoadESE2010MessageData(MBSelectedRow, this.selectedFolder, this.selectedMailbox);
				}
				catch
				{
				}
				var info = MBSelectedRow.messageInfo;
				// Only one item kind adds fields: contact is checked first, then calendar, then
				// task. Each field is added only when it has a value. For example, a contact with
				// only a full name and one email yields two lines.
				if (info.contact != null)
				{
					var contact = info.contact;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azt(), contact.fullname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azu(), contact.display_as);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azv(), contact.file_as1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azw(), contact.file_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azx(), contact.email1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azy(), contact.email2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azz(), contact.display_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baa(), contact.state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bab(), contact.city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bac(), contact.country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bad(), contact.job_title);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bae(), contact.mobile_no);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baf(), contact.home_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bag(), contact.business_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bah(), contact.business_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bai(), contact.business_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baj(), contact.business_fax_number);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bak(), contact.home_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bal(), contact.personal_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bam(), contact.business_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.alz(), contact.company_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.ban(), contact.business_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bao(), contact.first_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bap(), contact.middle_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baq(), contact.last_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bar(), contact.business_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bas(), contact.business_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bat(), contact.business_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bau(), contact.initials);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bav(), contact.home_address_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baw(), contact.home_address_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bax(), contact.home_address_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bay(), contact.home_address_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baz(), contact.home_address_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bba(), contact.business_phone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbb(), contact.categories);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbc(), contact.title_nick_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbd(), contact.office_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbe(), contact.nickname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbf(), contact.department);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbg(), contact.suffix);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbh(), contact.otherphoneno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbi(), contact.profession);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbj(), contact.otherfaxno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbk(), contact.homephone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbl(), contact.fallowupflag);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbm(), contact.email3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbn(), contact.displayas3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), contact.subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbp(), contact.birthday);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbq(), contact.anniversary);
				}
				else if (info.calendar != null)
				{
					var calendar = info.calendar;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbr(), calendar.appointment_timezone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbs(), calendar.appointment_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbt(), calendar.appointment_end);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbu(), calendar.appointment_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbv(), calendar.appointment_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbw(), calendar.appointment_importance);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbx(), calendar.appointment_showas);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bby(), calendar.appointment_status);
				}
				else if (info.task != null)
				{
					var task = info.task;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbz(), task.task_category);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bca(), task.task_owner);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), task.task_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcb(), task.task_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcc(), task.task_due);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcd(), task.task_reminder);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
				}
				// Applies one marker replacement across the whole header block before it is joined
				// to a body.
				contact_html = contact_html.Replace(ObfuscatedStrings.bce(), ObfuscatedStrings.azs());
				if (!string.IsNullOrEmpty(info.html_body))
				{
					fileExtension = ObfuscatedStrings.avb();
					message_html = info.html_body;
					if (!string.IsNullOrEmpty(message_html))
					{
						// The HTML branch puts the header block and a separator before the
						// message's HTML, unchanged.
						message_html = contact_html + ObfuscatedStrings.bcf() + message_html;
					}
				}
				else if (!string.IsNullOrEmpty(info.rtf_body))
				{
					fileExtension = ObfuscatedStrings.ave();
					try
					{
						// A failed RTF conversion leaves message_html2 null. The header block is
						// then skipped, and the file written below holds only the zone marker.
						message_html2 = CommanFunction.HTMLFromRtf(info.rtf_body);
					}
					catch
					{
					}
					if (!string.IsNullOrEmpty(message_html2))
					{
						message_html2 = contact_html + ObfuscatedStrings.bcg() + message_html2;
					}
				}
				else if (!string.IsNullOrEmpty(info.txt_body))
				{
					fileExtension = ObfuscatedStrings.avc();
					// The plain-text branch removes one marker string from the body. It swaps the
					// line terminator back and HTML-decodes the header block, because this file is
					// written as text and is not parsed as HTML.
					message_html = info.txt_body.Replace(ObfuscatedStrings.azc(), ObfuscatedStrings.ald());
					if (!string.IsNullOrEmpty(message_html))
					{
						contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
						message_html = contact_html + ObfuscatedStrings.bce() + message_html;
					}
				}
				else
				{
					// With no body of any kind, the list's short body is used, with the decoded
					// header block in front.
					message_html = MBSelectedRow.short_body;
					fileExtension = ObfuscatedStrings.avc();
					contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
					message_html = contact_html + ObfuscatedStrings.bce() + message_html;
				}
				// Path.GetTempPath ends with a directory separator, so the message ID and suffix
				// can be appended directly. The same message ID always maps to the same file,
				// which is overwritten on each selection.
				string path = Path.GetTempPath();
				if (fileExtension == ObfuscatedStrings.avb())
				{
					// The HTML and RTF results share one suffix and get the zone marker in front.
					// The text result uses another suffix and gets no marker.
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html);
				}
				else if (fileExtension == ObfuscatedStrings.ave())
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html2);
				}
				else
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.avd();
					File.WriteAllText(path, message_html);
				}
				// preview_body_path is set only when the file really exists. The selection handler
				// navigates the browser only when that check passes.
				if (path != ObfuscatedStrings.ald() && File.Exists(path))
				{
					MBSelectedRow.preview_body_path = path;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same steps as BuildPreview2010, but the 2003/2007 data loader needs only the message.
		/// The RTF branch joins the header block to the converted body with the same separator the
		/// text branches use.
		/// </summary>
		private void BuildPreview2007(MailBoxMessageHeader MBSelectedRow)
		{
			try
			{
				string message_html = null;
				string message_html2 = null;
				string fileExtension = ObfuscatedStrings.avc();
				string contact_html = ObfuscatedStrings.ald();
				if (MBSelectedRow == null)
				{
					return;
				}
				try
				{
					this.eseDatabase.ESELoadESE2007MessageData(MBSelectedRow);
				}
				catch
				{
				}
				var info = MBSelectedRow.messageInfo;
				if (info.contact != null)
				{
					var contact = info.contact;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azt(), contact.fullname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azu(), contact.display_as);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azv(), contact.file_as1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azw(), contact.file_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azx(), contact.email1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azy(), contact.email2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azz(), contact.display_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baa(), contact.state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bab(), contact.city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bac(), contact.country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bad(), contact.job_title);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bae(), contact.mobile_no);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baf(), contact.home_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bag(), contact.business_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bah(), contact.business_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bai(), contact.business_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baj(), contact.business_fax_number);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bak(), contact.home_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bal(), contact.personal_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bam(), contact.business_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.alz(), contact.company_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.ban(), contact.business_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bao(), contact.first_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bap(), contact.middle_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baq(), contact.last_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bar(), contact.business_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bas(), contact.business_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bat(), contact.business_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bau(), contact.initials);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bav(), contact.home_address_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baw(), contact.home_address_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bax(), contact.home_address_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bay(), contact.home_address_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baz(), contact.home_address_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bba(), contact.business_phone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbb(), contact.categories);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbc(), contact.title_nick_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbd(), contact.office_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbe(), contact.nickname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbf(), contact.department);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbg(), contact.suffix);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbh(), contact.otherphoneno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbi(), contact.profession);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbj(), contact.otherfaxno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbk(), contact.homephone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbl(), contact.fallowupflag);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbm(), contact.email3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbn(), contact.displayas3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), contact.subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbp(), contact.birthday);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbq(), contact.anniversary);
				}
				else if (info.calendar != null)
				{
					var calendar = info.calendar;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbr(), calendar.appointment_timezone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbs(), calendar.appointment_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbt(), calendar.appointment_end);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbu(), calendar.appointment_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbv(), calendar.appointment_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbw(), calendar.appointment_importance);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbx(), calendar.appointment_showas);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bby(), calendar.appointment_status);
				}
				else if (info.task != null)
				{
					var task = info.task;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbz(), task.task_category);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bca(), task.task_owner);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), task.task_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcb(), task.task_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcc(), task.task_due);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcd(), task.task_reminder);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
				}
				contact_html = contact_html.Replace(ObfuscatedStrings.bce(), ObfuscatedStrings.azs());
				if (!string.IsNullOrEmpty(info.html_body))
				{
					fileExtension = ObfuscatedStrings.avb();
					message_html = info.html_body;
					if (!string.IsNullOrEmpty(message_html))
					{
						message_html = contact_html + ObfuscatedStrings.bcf() + message_html;
					}
				}
				else if (!string.IsNullOrEmpty(info.rtf_body))
				{
					fileExtension = ObfuscatedStrings.ave();
					try
					{
						message_html2 = CommanFunction.HTMLFromRtf(info.rtf_body);
					}
					catch
					{
					}
					if (!string.IsNullOrEmpty(message_html2))
					{
						message_html2 = contact_html + ObfuscatedStrings.bce() + message_html2;
					}
				}
				else if (!string.IsNullOrEmpty(info.txt_body))
				{
					fileExtension = ObfuscatedStrings.avc();
					message_html = info.txt_body.Replace(ObfuscatedStrings.azc(), ObfuscatedStrings.ald());
					if (!string.IsNullOrEmpty(message_html))
					{
						contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
						message_html = contact_html + ObfuscatedStrings.bce() + message_html;
					}
				}
				else
				{
					message_html = MBSelectedRow.short_body;
					fileExtension = ObfuscatedStrings.avc();
					contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
					message_html = contact_html + ObfuscatedStrings.bce() + message_html;
				}
				string path = Path.GetTempPath();
				if (fileExtension == ObfuscatedStrings.avb())
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html);
				}
				else if (fileExtension == ObfuscatedStrings.ave())
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html2);
				}
				else
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.avd();
					File.WriteAllText(path, message_html);
				}
				if (path != ObfuscatedStrings.ald() && File.Exists(path))
				{
					MBSelectedRow.preview_body_path = path;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same steps as BuildPreview2010, but the 2013 and later data loader takes the message and
		/// folder, with no mailbox. Contact previews list first, middle and last name right after
		/// the full name.
		/// </summary>
		private void BuildPreview2013(MailBoxMessageHeader MBSelectedRow)
		{
			try
			{
				string message_html = null;
				string message_html2 = null;
				string fileExtension = ObfuscatedStrings.avc();
				string contact_html = ObfuscatedStrings.ald();
				if (MBSelectedRow == null)
				{
					return;
				}
				try
				{
					this.eseDatabase.ESELoadESE2013MessageData(MBSelectedRow, this.selectedFolder);
				}
				catch
				{
				}
				var info = MBSelectedRow.messageInfo;
				if (info.contact != null)
				{
					var contact = info.contact;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azt(), contact.fullname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bao(), contact.first_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bap(), contact.middle_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baq(), contact.last_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azu(), contact.display_as);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azv(), contact.file_as1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azw(), contact.file_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azx(), contact.email1);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azy(), contact.email2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azz(), contact.display_as2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baa(), contact.state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bab(), contact.city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bac(), contact.country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bad(), contact.job_title);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bae(), contact.mobile_no);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baf(), contact.home_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bag(), contact.business_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bah(), contact.business_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bai(), contact.business_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baj(), contact.business_fax_number);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bak(), contact.home_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bal(), contact.personal_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bam(), contact.business_homepage);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.alz(), contact.company_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.ban(), contact.business_address);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bar(), contact.business_phone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bas(), contact.business_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bat(), contact.business_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bau(), contact.initials);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bav(), contact.home_address_street);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baw(), contact.home_address_state);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bax(), contact.home_address_city);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bay(), contact.home_address_postal_code);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.baz(), contact.home_address_country);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bba(), contact.business_phone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbb(), contact.categories);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbc(), contact.title_nick_name);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbd(), contact.office_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbe(), contact.nickname);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbf(), contact.department);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbg(), contact.suffix);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbh(), contact.otherphoneno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbi(), contact.profession);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbj(), contact.otherfaxno);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbk(), contact.homephone2);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbl(), contact.fallowupflag);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbm(), contact.email3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbn(), contact.displayas3);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), contact.subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbp(), contact.birthday);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbq(), contact.anniversary);
				}
				else if (info.calendar != null)
				{
					var calendar = info.calendar;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbr(), calendar.appointment_timezone);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbs(), calendar.appointment_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbt(), calendar.appointment_end);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbu(), calendar.appointment_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbv(), calendar.appointment_location);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbw(), calendar.appointment_importance);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbx(), calendar.appointment_showas);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bby(), calendar.appointment_status);
				}
				else if (info.task != null)
				{
					var task = info.task;
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbz(), task.task_category);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bca(), task.task_owner);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bbo(), task.task_subject);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcb(), task.task_start);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcc(), task.task_due);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.bcd(), task.task_reminder);
					contact_html = AppendPreviewField(contact_html, ObfuscatedStrings.azr(), MBSelectedRow.message_to);
				}
				contact_html = contact_html.Replace(ObfuscatedStrings.bce(), ObfuscatedStrings.azs());
				if (!string.IsNullOrEmpty(info.html_body))
				{
					fileExtension = ObfuscatedStrings.avb();
					message_html = info.html_body;
					if (!string.IsNullOrEmpty(message_html))
					{
						message_html = contact_html + ObfuscatedStrings.bcf() + message_html;
					}
				}
				else if (!string.IsNullOrEmpty(info.rtf_body))
				{
					fileExtension = ObfuscatedStrings.ave();
					try
					{
						message_html2 = CommanFunction.HTMLFromRtf(info.rtf_body);
					}
					catch
					{
					}
					if (!string.IsNullOrEmpty(message_html2))
					{
						message_html2 = contact_html + ObfuscatedStrings.bcf() + message_html2;
					}
				}
				else if (!string.IsNullOrEmpty(info.txt_body))
				{
					fileExtension = ObfuscatedStrings.avc();
					message_html = info.txt_body.Replace(ObfuscatedStrings.azc(), ObfuscatedStrings.ald());
					if (!string.IsNullOrEmpty(message_html))
					{
						contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
						message_html = contact_html + ObfuscatedStrings.bce() + message_html;
					}
				}
				else
				{
					message_html = MBSelectedRow.short_body;
					fileExtension = ObfuscatedStrings.avc();
					contact_html = WebUtility.HtmlDecode(contact_html.Replace(ObfuscatedStrings.azs(), ObfuscatedStrings.bce()));
					message_html = contact_html + ObfuscatedStrings.bce() + message_html;
				}
				string path = Path.GetTempPath();
				if (fileExtension == ObfuscatedStrings.avb())
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html);
				}
				else if (fileExtension == ObfuscatedStrings.ave())
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.ava();
					File.WriteAllText(path, MarkOfTheWeb + message_html2);
				}
				else
				{
					path = path + MBSelectedRow.message_header_id + ObfuscatedStrings.avd();
					File.WriteAllText(path, message_html);
				}
				if (path != ObfuscatedStrings.ald() && File.Exists(path))
				{
					MBSelectedRow.preview_body_path = path;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// BackgroundWorker body started by the selection handler. The argument is the selected
		/// header. The preview builder is chosen with the same version test the header loaders use,
		/// so 2003/2007, 2010 and later databases each use their own reader.
		/// </summary>
		private void PreviewWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				selectedMessage = (MailBoxMessageHeader)e.Argument;
				if (eseDatabase.exchange_database_version == ObfuscatedStrings.azm() || eseDatabase.exchange_database_version == ObfuscatedStrings.azn())
				{
					BuildPreview2007(selectedMessage);
				}
				else if (eseDatabase.exchange_database_version == ObfuscatedStrings.azp())
				{
					BuildPreview2010(selectedMessage);
				}
				else
				{
					BuildPreview2013(selectedMessage);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the selected message's From, Subject and Date at once, then builds the preview on
		/// a worker while the list is disabled. It pumps messages every 50 ms until the worker
		/// ends. After that it fills the attachment strip and points the browser at the preview
		/// file. Clearing the selection, which leaves SelectedObject null, changes nothing.
		/// </summary>
		private void messageListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				object selectedObject = this.messageListView.SelectedObject;
				if (selectedObject == null)
				{
					return;
				}
				this.selectedMessage = (MailBoxMessageHeader)selectedObject;
				if (this.selectedMessage != null)
				{
					this.txtFrom.Text = this.selectedMessage.message_from;
					this.txtSubject.Text = this.selectedMessage.message_subject;
					this.txtDate.Text = this.selectedMessage.message_date;
					// The list stays disabled until the preview is done, so no second selection
					// can start a concurrent build that shares selectedMessage.
					this.messageListView.Enabled = false;
					BackgroundWorker backgroundWorker = new BackgroundWorker();
					backgroundWorker.DoWork += this.PreviewWorker_DoWork;
					backgroundWorker.RunWorkerAsync(this.selectedMessage);
					while (backgroundWorker.IsBusy)
					{
						Thread.Sleep(50);
						Application.DoEvents();
					}
					this.messageListView.Enabled = true;
					this.attachmentListView.Items.Clear();
					if (this.selectedMessage.messageInfo != null && this.selectedMessage.messageInfo.message_attachments != null && this.selectedMessage.messageInfo.message_attachments.Count > 0)
					{
						foreach (clsAttachment message_attachment in this.selectedMessage.messageInfo.message_attachments)
						{
							try
							{
								// Only attachments whose extracted file exists on disk are listed.
								// Each item's icon index comes from the file's associated icon,
								// added to both image lists.
								if (File.Exists(message_attachment.attachment_filepath))
								{
									this.attachmentListView.Items.Add(message_attachment.attachment_filename, this.iconListManager.AddFileIcon(message_attachment.attachment_filepath));
								}
							}
							catch
							{
							}
						}
					}
					try
					{
						if (File.Exists(this.selectedMessage.preview_body_path))
						{
							// The browser opens the preview file by its local file URI. A missing
							// file leaves the previous message's body showing.
							this.webMessageBody.Url = new Uri(this.selectedMessage.preview_body_path);
						}
					}
					catch
					{
					}
					if (this.selectedMessage.message_to != null)
					{
						this.txtTo.Text = this.selectedMessage.message_to;
					}
					if (this.selectedMessage.message_cc != null)
					{
						this.txtCC.Text = this.selectedMessage.message_cc;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens an attachment with its default program. The list item is matched to the attachment
		/// record by file name, so every attachment with that name whose file exists is started.
		/// </summary>
		private void attachmentListView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (this.attachmentListView.SelectedIndices.Count <= 0)
				{
					return;
				}
				int index = this.attachmentListView.SelectedIndices[0];
				if (index >= 0)
				{
					string fileName = this.attachmentListView.Items[index].Text;
					if (this.selectedMessage != null && this.selectedMessage.messageInfo.message_attachments != null)
					{
						foreach (clsAttachment message_attachment in this.selectedMessage.messageInfo.message_attachments)
						{
							if (message_attachment.attachment_filename == fileName && File.Exists(message_attachment.attachment_filepath))
							{
								// Process.Start with a bare file path uses the shell's file
								// association, so the file opens in whatever program is registered
								// for its extension.
								Process.Start(message_attachment.attachment_filepath);
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets check_status on every descendant, depth first. No path in it returns true, so the
		/// early return never cuts the walk short. Each assignment to Checked also raises
		/// AfterCheck for that child, so the handler runs again for each descendant.
		/// </summary>
		private bool SetChildNodesChecked(TreeNode node, bool check_status)
		{
			try
			{
				if (node.Nodes.Count == 0)
				{
					return false;
				}
				foreach (TreeNode node2 in node.Nodes)
				{
					node2.Checked = check_status;
					if (this.SetChildNodesChecked(node2, check_status))
					{
						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Copies a node's new check state to its whole subtree between BeginUpdate and EndUpdate,
		/// so the tree repaints once. Called on the UI thread, Control.Invoke runs the delegate
		/// directly.
		/// </summary>
		private void databaseTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				this.databaseTree.Invoke((MethodInvoker)delegate
				{
					this.BeginTreeUpdate();
				});
				if (e.Node.Checked)
				{
					this.SetChildNodesChecked(e.Node, check_status: true);
				}
				else
				{
					this.SetChildNodesChecked(e.Node, check_status: false);
				}
				this.databaseTree.Invoke((MethodInvoker)delegate
				{
					this.EndTreeUpdate();
				});
			}
			catch
			{
			}
		}

		/// <summary>
		/// Turns each pair of hex digits into one byte. For example, 0A1B gives {0x0A, 0x1B}. An
		/// odd length drops the last digit, so ABC gives {0xAB}. Null gives null, an empty string
		/// gives an empty array, and any non-hex pair gives null.
		/// </summary>
		private static byte[] HexToBytes(string hex)
		{
			try
			{
				if (hex == null)
				{
					return null;
				}
				if (hex.Length == 0)
				{
					return new byte[0];
				}
				int count = hex.Length / 2;
				byte[] bytes = new byte[count];
				for (int i = 0; i < count; i++)
				{
					bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
				}
				return bytes;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Writes the decoded bytes over the start of the file in place, leaving the rest
		/// untouched. OpenOrCreate makes an empty file if the path is missing, and
		/// FileShare.ReadWrite allows the open while other handles on the file exist. Any exception
		/// is swallowed, so the caller never learns whether the write happened.
		/// </summary>
		private static void WriteFileHeader(string filePath, string set_first_bytes)
		{
			try
			{
				byte[] array = HexToBytes(set_first_bytes);
				FileStream fileStream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				if (fileStream != null)
				{
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					if (binaryWriter != null)
					{
						binaryWriter.Seek(0, SeekOrigin.Begin);
						binaryWriter.Write(array);
						binaryWriter.Close();
					}
					fileStream.Close();
					fileStream.Dispose();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Lets the user pick a database and working folder, then reloads the tree from that file
		/// behind a modal progress window. The FormClosed handler copies the choice and sets dialog
		/// to null when it is not cancelled. So after ShowDialog a non-null dialog means the user
		/// cancelled.
		/// </summary>
		private void btnOpenEDBFile_Click(object sender, EventArgs e)
		{
			try
			{
				BrowseLoadDialog dialog = new BrowseLoadDialog
				{
					StartPosition = FormStartPosition.CenterScreen,
					EDBFilePath = edbFilePath
				};
				dialog.FormClosed += delegate
				{
					if (dialog != null && !dialog.CancelProcess)
					{
						tempPath = dialog.tempPath;
						edbFilePath = dialog.EDBFilePath;
						dialog = null;
					}
				};
				dialog.ShowDialog();
				// A cancelled dialog leaves the loaded database as it is.
				if (dialog != null && dialog.CancelProcess)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Past this point the old tree is gone even when the file no longer exists, so a stale
			// path leaves an empty tree.
			this.databaseTree.Nodes.Clear();
			if (!string.IsNullOrEmpty(this.edbFilePath) && File.Exists(this.edbFilePath))
			{
				// When the dialog returned no working folder, a fixed subfolder of the system temp
				// path is used and created.
				if (string.IsNullOrEmpty(this.tempPath))
				{
					this.tempPath = Path.Combine(Path.GetTempPath(), ObfuscatedStrings.bci());
					Directory.CreateDirectory(this.tempPath);
				}
				if (!this.loadInProgress)
				{
					this.folderList = new List<clsFolderList>();
					this.databaseTree.Nodes.Clear();
					ProgressWindow progressWindow = new ProgressWindow();
					progressWindow.Text = ObfuscatedStrings.bcj();
					// LoadDatabase runs on a thread-pool thread with the progress window as its
					// state. ShowDialog blocks here until that worker calls End.
					ThreadPool.QueueUserWorkItem(this.LoadDatabase, progressWindow);
					progressWindow.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Opens the file export dialog for all loaded mailboxes, whatever their check state. It
		/// does nothing until a database with at least one mailbox is loaded.
		/// </summary>
		private void btnExportAs_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.eseDatabase != null && this.eseDatabase.MailBoxList != null && this.eseDatabase.MailBoxList.Count > 0)
				{
					OLMExportOptions olmExportOptions = null;
					if (olmExportOptions == null)
					{
						olmExportOptions = new OLMExportOptions();
						olmExportOptions.MailBoxList = this.eseDatabase.MailBoxList;
						olmExportOptions.MailBoxFolderList = this.eseDatabase.MailBoxFolderList;
						olmExportOptions.SoftwareAs = this.softwareAs;
						olmExportOptions.tempPath = this.tempPath;
						olmExportOptions.EDBFilePath = this.edbFilePath;
						olmExportOptions._libesedb = this.eseDatabase;
						olmExportOptions.StartPosition = FormStartPosition.CenterScreen;
						olmExportOptions.FormClosed += delegate
						{
							olmExportOptions = null;
						};
						olmExportOptions.ShowDialog();
					}
				}
			}
			catch
			{
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			this.helpUsingSoftwareToolStripMenuItem_Click(null, null);
		}

		/// <summary>
		/// Asks before quitting. When product info has no title, a fixed fallback caption is used.
		/// </summary>
		private void ConfirmExit()
		{
			try
			{
				if (MessageBox.Show(ObfuscatedStrings.bck(), this.product.pd_title ?? ObfuscatedStrings.bcl(), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Application.Exit();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shared by the Register button and the Activate menu item. After a successful
		/// registration it switches to the licensed mode and replaces the unlicensed marker in the
		/// window title. Otherwise nothing changes.
		/// </summary>
		private void btnRegisterSoftware_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.licenseLib != null)
				{
					this.licenseLib.RegisterSoftware();
					if (this.licenseLib.software_status)
					{
						this.softwareAs = ObfuscatedStrings.axr();
						string text = this.Text;
						text = text.Replace(ObfuscatedStrings.ayf(), ObfuscatedStrings.bcm());
						this.Text = text;
						this.btnRegisterSoftware.Enabled = false;
						this.btnExportGoogle.Enabled = false;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the product's help URL in the default browser, and does nothing when no URL is
		/// known.
		/// </summary>
		private void btnExportGoogle_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.product != null && this.product.pd_helpurl != null)
				{
					Process.Start(this.product.pd_helpurl);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns each mailbox that has at least one checked folder belonging to it, found by
		/// matching mailbox_id. The break adds each mailbox once, however many of its folders are
		/// checked. For example, Inbox checked and Sent unchecked adds the mailbox once. A null
		/// FolderList throws, and the catch returns the mailboxes found so far.
		/// </summary>
		private List<Mailbox> GetCheckedMailboxes(List<Mailbox> mb)
		{
			List<Mailbox> list = new List<Mailbox>();
			try
			{
				if (mb != null)
				{
					foreach (Mailbox item in mb)
					{
						foreach (MailboxFolder folder in item.FolderList)
						{
							if (folder.mailbox_id == item.mailbox_id && folder.folder_node != null && folder.folder_node.Checked)
							{
								list.Add(item);
								break;
							}
						}
					}
					return list;
				}
				return list;
			}
			catch
			{
				return list;
			}
		}

		/// <summary>
		/// Shows the EWS login and reads its session back when the dialog closes. Only when that
		/// left a live connection and a service does it open the export dialog for the checked
		/// mailboxes. With no checked mailbox it shows an error and opens nothing.
		/// </summary>
		private void btnExportExchange_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.eseDatabase != null && this.eseDatabase.MailBoxList != null && this.eseDatabase.MailBoxList.Count > 0)
				{
					List<Mailbox> list = GetCheckedMailboxes(this.eseDatabase.MailBoxList);
					if (list != null)
					{
						if (list.Count > 0)
						{
							EWS_Office365Login office365Login = null;
							if (office365Login == null)
							{
								office365Login = new EWS_Office365Login();
								office365Login.Owner = this;
								office365Login._access_paramiter = this._access_paramiter;
								office365Login.StartPosition = FormStartPosition.CenterScreen;
								// The close handler copies the service, the mailbox list, the user
								// type, the access settings, the user name and the connection
								// flag. The check that follows depends on these values.
								office365Login.FormClosed += delegate
								{
									if (office365Login != null)
									{
										this.exservices = office365Login.exservices;
										this.EWS_MailBoxList = office365Login.MailBoxList;
										this.usertype = office365Login.usertype;
										this._access_paramiter = office365Login._access_paramiter;
										this.defaultusername = office365Login.username;
										this.connectingThread = office365Login.connecting_thread;
									}
									office365Login = null;
								};
								office365Login.ShowDialog();
							}
							if (this.connectingThread && this.exservices != null)
							{
								Office365ExportOption office365ExportOption = null;
								// A new EWSMapiCls is built from the current session for each
								// export and kept in the public _ewsmapicls field.
								this._ewsmapicls = new EWSMapiCls();
								this._ewsmapicls.exservices = this.exservices;
								this._ewsmapicls.connecting_thread = this.connectingThread;
								this._ewsmapicls.currentmailbox = this.defaultusername;
								this._ewsmapicls.MailBoxList = this.EWS_MailBoxList;
								this._ewsmapicls._access_paramiter = this._access_paramiter;
								if (office365ExportOption == null)
								{
									office365ExportOption = new Office365ExportOption();
									office365ExportOption._ewsmapicls = this._ewsmapicls;
									office365ExportOption.ExchangeMailBoxList = this.EWS_MailBoxList;
									office365ExportOption.MailBoxList = list;
									office365ExportOption.EWS_MailBoxList = this.EWS_MailBoxList;
									office365ExportOption.MailBoxFolderList = this.eseDatabase.MailBoxFolderList;
									office365ExportOption.SoftwareAs = this.softwareAs;
									office365ExportOption.tempPath = this.tempPath;
									office365ExportOption.EDBFilePath = this.edbFilePath;
									office365ExportOption._libesedb = this.eseDatabase;
									office365ExportOption._access_paramiter = this._access_paramiter;
									office365ExportOption.usertype = this.usertype;
									office365ExportOption.defaultusername = this.defaultusername;
									office365ExportOption.connecting_thread = this.connectingThread;
									office365ExportOption.StartPosition = FormStartPosition.CenterScreen;
									office365ExportOption.FormClosed += delegate
									{
										office365ExportOption = null;
									};
									office365ExportOption.ShowDialog();
								}
							}
						}
						else
						{
							MessageBox.Show(ObfuscatedStrings.bcn(), ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Asks for IMAP credentials only when no client exists yet, so later clicks reuse the
		/// first connection. The migrator then gets the checked mailboxes, the client, the license
		/// objects and the database session. A connection with nothing checked shows an error and
		/// stops.
		/// </summary>
		private void btnExportIMAP_Click(object sender, EventArgs e)
		{
			if (this.imap_client == null)
			{
				IMAPLogin imAPLogin = null;
				if (imAPLogin == null)
				{
					imAPLogin = new IMAPLogin();
					imAPLogin.Owner = this;
					imAPLogin.box_title = ObfuscatedStrings.bco();
					imAPLogin.StartPosition = FormStartPosition.CenterScreen;
					imAPLogin.FormClosed += delegate
					{
						if (imAPLogin != null)
						{
							this.imap_client = imAPLogin.imap_client;
							this.EWS_MailBoxList = imAPLogin.MailBoxList;
							this.usertype = imAPLogin.usertype;
							this.defaultusername = imAPLogin.email_address;
							this.connectingThread = imAPLogin.connecting_thread;
						}
						imAPLogin = null;
					};
					imAPLogin.ShowDialog();
				}
			}
			if (this.connectingThread && this.imap_client != null)
			{
				try
				{
					if (this.eseDatabase != null && this.eseDatabase.MailBoxList != null && this.eseDatabase.MailBoxList.Count > 0)
					{
						List<Mailbox> list = GetCheckedMailboxes(this.eseDatabase.MailBoxList);
						if (list != null && list.Count == 0)
						{
							MessageBox.Show(ObfuscatedStrings.bcp(), ObfuscatedStrings.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						GMailMigrator gmailMigrator = new GMailMigrator
						{
							SoftwareAs = softwareAs,
							StartPosition = FormStartPosition.CenterParent,
							lc = lc,
							pd = product,
							ExchangeMailBoxList = exchangeMailBoxList,
							MailBoxList = list,
							MailBoxFolderList = eseDatabase.MailBoxFolderList,
							EDBFilePath = edbFilePath,
							_libesedb = eseDatabase,
							tempPath = tempPath,
							imapclientservices = this.imap_client,
							EWS_MailBoxList = EWS_MailBoxList,
							usertype = usertype,
							defaultusername = defaultusername,
							connecting_thread = connectingThread,
						};
						gmailMigrator.ShowDialog();
					}
				}
				catch
				{
				}
			}
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ConfirmExit();
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.btnOpenEDBFile_Click(null, null);
		}

		private void exportAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.btnExportAs_Click(null, null);
		}

		/// <summary>
		/// This menu item runs the Exchange export, not the Google button's handler.
		/// </summary>
		private void exportToGoogleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.btnExportExchange_Click(null, null);
		}

		private void helpUsingSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.product != null && this.product.pd_helpurl != null)
				{
					Process.Start(this.product.pd_helpurl);
				}
			}
			catch
			{
			}
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				AboutBox aboutBox = new AboutBox();
				aboutBox.StartPosition = FormStartPosition.CenterScreen;
				aboutBox.FormClosed += delegate
				{
					aboutBox = null;
				};
				aboutBox.ShowDialog();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the two image lists of the tree and message
		/// list. Controls are disposed through the base Form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls. The tree has check boxes and feeds the AfterCheck and
		/// AfterSelect handlers. The message list is a virtual FastObjectListView whose key column
		/// has zero width, and whose From, Subject and Date columns bind to header properties by
		/// name. The attachment strip is docked at the bottom. The loader panel starts hidden, and
		/// the Activate menu item shares the Register button's handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.splitTreeList = new System.Windows.Forms.SplitContainer();
			this.databaseTree = new System.Windows.Forms.TreeView();
			this.ilDatabaseTree = new System.Windows.Forms.ImageList(this.components);
			this.splitMessage = new System.Windows.Forms.SplitContainer();
			this.messageListView = new BrightIdeasSoftware.FastObjectListView();
			this.colKey = new BrightIdeasSoftware.OLVColumn();
			this.colAttachment = new BrightIdeasSoftware.OLVColumn();
			this.colMessageType = new BrightIdeasSoftware.OLVColumn();
			this.colFrom = new BrightIdeasSoftware.OLVColumn();
			this.colSubject = new BrightIdeasSoftware.OLVColumn();
			this.colDate = new BrightIdeasSoftware.OLVColumn();
			this.ilMessageType = new System.Windows.Forms.ImageList(this.components);
			this.pnlLoader = new System.Windows.Forms.Panel();
			this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
			this.lblFetchingStatus = new System.Windows.Forms.Label();
			this.attachmentListView = new System.Windows.Forms.ListView();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.txtCC = new System.Windows.Forms.TextBox();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblCC = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblSubject = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.webMessageBody = new System.Windows.Forms.WebBrowser();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToGoogleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpUsingSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.decoratePanel = new System.Windows.Forms.PictureBox();
			this.tsMenuPanel = new System.Windows.Forms.ToolStrip();
			this.btnOpenEDBFile = new System.Windows.Forms.ToolStripButton();
			this.separatorOpen = new System.Windows.Forms.ToolStripSeparator();
			this.btnExportAs = new System.Windows.Forms.ToolStripButton();
			this.separatorExportAs = new System.Windows.Forms.ToolStripSeparator();
			this.btnExportExchange = new System.Windows.Forms.ToolStripButton();
			this.separatorExchange = new System.Windows.Forms.ToolStripSeparator();
			this.btnExportIMAP = new System.Windows.Forms.ToolStripButton();
			this.separatorImap = new System.Windows.Forms.ToolStripSeparator();
			this.btnExportGoogle = new System.Windows.Forms.ToolStripButton();
			this.separatorGoogle = new System.Windows.Forms.ToolStripSeparator();
			this.btnRegisterSoftware = new System.Windows.Forms.ToolStripButton();
			this.separatorRegister = new System.Windows.Forms.ToolStripSeparator();
			this.btnHelp = new System.Windows.Forms.ToolStripButton();
			this.statusStripApp = new System.Windows.Forms.StatusStrip();
			this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			((System.ComponentModel.ISupportInitialize)(this.splitTreeList)).BeginInit();
			this.splitTreeList.Panel1.SuspendLayout();
			this.splitTreeList.Panel2.SuspendLayout();
			this.splitTreeList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitMessage)).BeginInit();
			this.splitMessage.Panel1.SuspendLayout();
			this.splitMessage.Panel2.SuspendLayout();
			this.splitMessage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.messageListView)).BeginInit();
			this.pnlLoader.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.decoratePanel)).BeginInit();
			this.tsMenuPanel.SuspendLayout();
			this.statusStripApp.SuspendLayout();
			this.SuspendLayout();
			this.splitTreeList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.splitTreeList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitTreeList.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitTreeList.Location = new System.Drawing.Point(6, 105);
			this.splitTreeList.Name = "SpltTreeviewListView";
			this.splitTreeList.Panel1.Controls.Add(this.databaseTree);
			this.splitTreeList.Panel2.Controls.Add(this.splitMessage);
			this.splitTreeList.Size = new System.Drawing.Size(1205, 501);
			this.splitTreeList.SplitterDistance = 203;
			this.splitTreeList.TabIndex = 7;
			this.databaseTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.databaseTree.CheckBoxes = true;
			this.databaseTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.databaseTree.FullRowSelect = true;
			this.databaseTree.HideSelection = false;
			this.databaseTree.ImageIndex = 0;
			this.databaseTree.ImageList = this.ilDatabaseTree;
			this.databaseTree.Location = new System.Drawing.Point(0, 0);
			this.databaseTree.Name = "treeView1";
			this.databaseTree.SelectedImageIndex = 0;
			this.databaseTree.Size = new System.Drawing.Size(201, 499);
			this.databaseTree.TabIndex = 0;
			this.databaseTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(databaseTree_AfterCheck);
			this.databaseTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(databaseTree_AfterSelect);
			this.ilDatabaseTree.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject("ilDatabaseTree.ImageStream");
			this.ilDatabaseTree.TransparentColor = System.Drawing.Color.Transparent;
			this.ilDatabaseTree.Images.SetKeyName(0, "folder_generic.png");
			this.ilDatabaseTree.Images.SetKeyName(1, "message.float.14.png");
			this.ilDatabaseTree.Images.SetKeyName(2, "misc.14.png");
			this.ilDatabaseTree.Images.SetKeyName(3, "message_evelope.14.png");
			this.ilDatabaseTree.Images.SetKeyName(4, "meeting.S.blue.14.png");
			this.ilDatabaseTree.Images.SetKeyName(5, "message_read.14.png");
			this.ilDatabaseTree.Images.SetKeyName(6, "message_report.14.png");
			this.ilDatabaseTree.Images.SetKeyName(7, "task_single.14.png");
			this.ilDatabaseTree.Images.SetKeyName(8, "contact.old.14.png");
			this.ilDatabaseTree.Images.SetKeyName(9, "message.stamp.delevery.14.png");
			this.ilDatabaseTree.Images.SetKeyName(10, "message.stamp.read.14.png");
			this.ilDatabaseTree.Images.SetKeyName(11, "calendar.mini.14.png");
			this.ilDatabaseTree.Images.SetKeyName(12, "eml.ico.14.png");
			this.ilDatabaseTree.Images.SetKeyName(13, "modern_file_16.png");
			this.ilDatabaseTree.Images.SetKeyName(14, "modern_attach_16.png");
			this.splitMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitMessage.Location = new System.Drawing.Point(0, 0);
			this.splitMessage.Name = "splitContainer1";
			this.splitMessage.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitMessage.Panel1.Controls.Add(this.messageListView);
			this.splitMessage.Panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.splitMessage.Panel2.Controls.Add(this.pnlLoader);
			this.splitMessage.Panel2.Controls.Add(this.attachmentListView);
			this.splitMessage.Panel2.Controls.Add(this.txtDate);
			this.splitMessage.Panel2.Controls.Add(this.txtCC);
			this.splitMessage.Panel2.Controls.Add(this.txtTo);
			this.splitMessage.Panel2.Controls.Add(this.txtSubject);
			this.splitMessage.Panel2.Controls.Add(this.txtFrom);
			this.splitMessage.Panel2.Controls.Add(this.lblDate);
			this.splitMessage.Panel2.Controls.Add(this.lblCC);
			this.splitMessage.Panel2.Controls.Add(this.lblTo);
			this.splitMessage.Panel2.Controls.Add(this.lblSubject);
			this.splitMessage.Panel2.Controls.Add(this.lblFrom);
			this.splitMessage.Panel2.Controls.Add(this.webMessageBody);
			this.splitMessage.Size = new System.Drawing.Size(998, 501);
			this.splitMessage.SplitterDistance = 180;
			this.splitMessage.TabIndex = 0;
			this.messageListView.AllColumns.Add(this.colKey);
			this.messageListView.AllColumns.Add(this.colAttachment);
			this.messageListView.AllColumns.Add(this.colMessageType);
			this.messageListView.AllColumns.Add(this.colFrom);
			this.messageListView.AllColumns.Add(this.colSubject);
			this.messageListView.AllColumns.Add(this.colDate);
			this.messageListView.AllowColumnReorder = true;
			this.messageListView.AllowDrop = true;
			this.messageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[6]
			{
				this.colKey,
				this.colAttachment,
				this.colMessageType,
				this.colFrom,
				this.colSubject,
				this.colDate
			});
			this.messageListView.Cursor = System.Windows.Forms.Cursors.Default;
			this.messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageListView.FullRowSelect = true;
			this.messageListView.GridLines = true;
			this.messageListView.HeaderUsesThemes = true;
			this.messageListView.HeaderWordWrap = true;
			this.messageListView.HideSelection = false;
			this.messageListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
			this.messageListView.HighlightForegroundColor = System.Drawing.Color.Empty;
			this.messageListView.IncludeColumnHeadersInCopy = true;
			this.messageListView.LargeImageList = this.ilMessageType;
			this.messageListView.Location = new System.Drawing.Point(0, 0);
			this.messageListView.Name = "SourceDBExportMessageType";
			this.messageListView.ShowGroups = false;
			this.messageListView.ShowImagesOnSubItems = true;
			this.messageListView.Size = new System.Drawing.Size(996, 178);
			this.messageListView.SmallImageList = this.ilMessageType;
			this.messageListView.StateImageList = this.ilMessageType;
			this.messageListView.TabIndex = 5;
			this.messageListView.UseCompatibleStateImageBehavior = false;
			this.messageListView.View = System.Windows.Forms.View.Details;
			this.messageListView.VirtualMode = true;
			this.messageListView.SelectedIndexChanged += new System.EventHandler(messageListView_SelectedIndexChanged);
			this.colKey.AspectName = "MailBoxMessageHeader_Key";
			this.colKey.Groupable = false;
			this.colKey.HeaderForeColor = System.Drawing.Color.FromArgb(192, 192, 255);
			this.colKey.Text = "";
			this.colKey.Width = 0;
			this.colAttachment.AspectName = "";
			this.colAttachment.HeaderImageKey = "modern_attach_16.png";
			this.colAttachment.ImageAspectName = "";
			this.colAttachment.Text = "";
			this.colAttachment.ToolTipText = ObfuscatedStrings.avn();
			this.colAttachment.Width = 49;
			this.colMessageType.AspectName = "";
			this.colMessageType.Groupable = false;
			this.colMessageType.HeaderImageKey = "misc.14.png";
			this.colMessageType.ImageAspectName = "";
			this.colMessageType.Sortable = false;
			this.colMessageType.Text = "";
			this.colMessageType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colMessageType.Width = 42;
			this.colFrom.AspectName = "message_from";
			this.colFrom.Text = "From";
			this.colFrom.Width = 260;
			this.colSubject.AspectName = "message_subject";
			this.colSubject.FillsFreeSpace = true;
			this.colSubject.Text = "Subject";
			this.colSubject.Width = 260;
			this.colDate.AspectName = "message_date";
			this.colDate.Text = "Date";
			this.colDate.Width = 140;
			this.ilMessageType.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject("ilMessageType.ImageStream");
			this.ilMessageType.TransparentColor = System.Drawing.Color.Transparent;
			this.ilMessageType.Images.SetKeyName(0, "empty_16.jpg");
			this.ilMessageType.Images.SetKeyName(1, "contact.old.14.png");
			this.ilMessageType.Images.SetKeyName(2, "modern_attach_16.png");
			this.ilMessageType.Images.SetKeyName(3, "calendar.mini.14.png");
			this.ilMessageType.Images.SetKeyName(4, "task_single.14.png");
			this.ilMessageType.Images.SetKeyName(5, "message_evelope.14.png");
			this.ilMessageType.Images.SetKeyName(6, "message_report.14.png");
			this.ilMessageType.Images.SetKeyName(7, "meeting.S.blue.14.png");
			this.pnlLoader.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pnlLoader.BackColor = System.Drawing.Color.White;
			this.pnlLoader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLoader.Controls.Add(this.loadingCircle1);
			this.pnlLoader.Controls.Add(this.lblFetchingStatus);
			this.pnlLoader.Location = new System.Drawing.Point(566, 25);
			this.pnlLoader.Name = "pnlLoader";
			this.pnlLoader.Size = new System.Drawing.Size(422, 47);
			this.pnlLoader.TabIndex = 26;
			this.pnlLoader.Visible = false;
			this.loadingCircle1.Active = true;
			this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
			this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
			this.loadingCircle1.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.loadingCircle1.InnerCircleRadius = 5;
			this.loadingCircle1.Location = new System.Drawing.Point(2, 2);
			this.loadingCircle1.Name = "loadingCircle1";
			this.loadingCircle1.NumberSpoke = 12;
			this.loadingCircle1.OuterCircleRadius = 11;
			this.loadingCircle1.RotationSpeed = 80;
			this.loadingCircle1.Size = new System.Drawing.Size(51, 41);
			this.loadingCircle1.SpokeThickness = 2;
			this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
			this.loadingCircle1.TabIndex = 15;
			this.loadingCircle1.Text = "loadingCircle1";
			this.lblFetchingStatus.AutoSize = true;
			this.lblFetchingStatus.Font = new System.Drawing.Font("Tahoma", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblFetchingStatus.Location = new System.Drawing.Point(61, 13);
			this.lblFetchingStatus.Name = "lblFetchingStatus";
			this.lblFetchingStatus.Size = new System.Drawing.Size(211, 17);
			this.lblFetchingStatus.TabIndex = 0;
			this.lblFetchingStatus.Text = "Status: Opening Exchange EDB...";
			this.attachmentListView.BackColor = System.Drawing.Color.White;
			this.attachmentListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.attachmentListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.attachmentListView.HideSelection = false;
			this.attachmentListView.Location = new System.Drawing.Point(0, 282);
			this.attachmentListView.Name = "AttachmentListView";
			this.attachmentListView.Size = new System.Drawing.Size(996, 33);
			this.attachmentListView.TabIndex = 25;
			this.attachmentListView.UseCompatibleStateImageBehavior = false;
			this.attachmentListView.View = System.Windows.Forms.View.SmallIcon;
			this.attachmentListView.DoubleClick += new System.EventHandler(attachmentListView_DoubleClick);
			this.txtDate.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.txtDate.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDate.Enabled = false;
			this.txtDate.Location = new System.Drawing.Point(743, 9);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(250, 13);
			this.txtDate.TabIndex = 24;
			this.txtDate.Text = ObfuscatedStrings.bdy();
			this.txtCC.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.txtCC.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCC.Enabled = false;
			this.txtCC.Location = new System.Drawing.Point(743, 32);
			this.txtCC.Name = "txtCC";
			this.txtCC.Size = new System.Drawing.Size(250, 13);
			this.txtCC.TabIndex = 23;
			this.txtCC.Text = ObfuscatedStrings.bdy();
			this.txtTo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtTo.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtTo.Enabled = false;
			this.txtTo.Location = new System.Drawing.Point(62, 57);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(931, 13);
			this.txtTo.TabIndex = 22;
			this.txtTo.Text = ObfuscatedStrings.bdy();
			this.txtSubject.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtSubject.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSubject.Enabled = false;
			this.txtSubject.Location = new System.Drawing.Point(62, 31);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(630, 13);
			this.txtSubject.TabIndex = 21;
			this.txtSubject.Text = ObfuscatedStrings.bdy();
			this.txtFrom.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtFrom.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFrom.Enabled = false;
			this.txtFrom.Location = new System.Drawing.Point(62, 11);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(630, 13);
			this.txtFrom.TabIndex = 20;
			this.txtFrom.Text = ObfuscatedStrings.bdy();
			this.lblDate.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblDate.AutoSize = true;
			this.lblDate.Location = new System.Drawing.Point(698, 9);
			this.lblDate.Name = "label4";
			this.lblDate.Size = new System.Drawing.Size(39, 13);
			this.lblDate.TabIndex = 19;
			this.lblDate.Text = "Date :";
			this.lblCC.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblCC.AutoSize = true;
			this.lblCC.Location = new System.Drawing.Point(698, 32);
			this.lblCC.Name = "label5";
			this.lblCC.Size = new System.Drawing.Size(29, 13);
			this.lblCC.TabIndex = 18;
			this.lblCC.Text = "CC :";
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(11, 57);
			this.lblTo.Name = "label1";
			this.lblTo.Size = new System.Drawing.Size(29, 13);
			this.lblTo.TabIndex = 17;
			this.lblTo.Text = "To :";
			this.lblSubject.AutoSize = true;
			this.lblSubject.Location = new System.Drawing.Point(10, 31);
			this.lblSubject.Name = "label2";
			this.lblSubject.Size = new System.Drawing.Size(52, 13);
			this.lblSubject.TabIndex = 16;
			this.lblSubject.Text = "Subject :";
			this.lblFrom.AutoSize = true;
			this.lblFrom.Location = new System.Drawing.Point(11, 9);
			this.lblFrom.Name = "label3";
			this.lblFrom.Size = new System.Drawing.Size(39, 13);
			this.lblFrom.TabIndex = 15;
			this.lblFrom.Text = "From :";
			this.webMessageBody.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.webMessageBody.Location = new System.Drawing.Point(-1, 81);
			this.webMessageBody.MinimumSize = new System.Drawing.Size(20, 20);
			this.webMessageBody.Name = "webMessageBody";
			this.webMessageBody.Size = new System.Drawing.Size(997, 199);
			this.webMessageBody.TabIndex = 3;
			this.menuStrip1.AutoSize = false;
			this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(191, 205, 219);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[4]
			{
				this.fileToolStripMenuItem,
				this.aboutSoftwareToolStripMenuItem,
				this.helpToolStripMenuItem,
				this.activateToolStripMenuItem
			});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.menuStrip1.Size = new System.Drawing.Size(1216, 26);
			this.menuStrip1.TabIndex = 10;
			this.menuStrip1.Text = "menuStrip1";
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4]
			{
				this.openToolStripMenuItem,
				this.exportAsToolStripMenuItem,
				this.exportToGoogleToolStripMenuItem,
				this.exitToolStripMenuItem
			});
			this.fileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(121, 26);
			this.fileToolStripMenuItem.Text = "&Export options";
			this.openToolStripMenuItem.Image = (System.Drawing.Image)componentResourceManager.GetObject("gbeProcessHeader.Image");
			this.openToolStripMenuItem.Name = "btnOpenEDB";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.openToolStripMenuItem.Text = "Open...";
			this.openToolStripMenuItem.Click += new System.EventHandler(openToolStripMenuItem_Click);
			this.exportAsToolStripMenuItem.Image = (System.Drawing.Image)componentResourceManager.GetObject("pdfToolStripMenuItem.Image");
			this.exportAsToolStripMenuItem.Name = "exportAsPDF";
			this.exportAsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.exportAsToolStripMenuItem.Text = "Export As...";
			this.exportAsToolStripMenuItem.Click += new System.EventHandler(exportAsToolStripMenuItem_Click);
			this.exportToGoogleToolStripMenuItem.Image = (System.Drawing.Image)componentResourceManager.GetObject("ExportToGoogleToolStripMenuItem.Image");
			this.exportToGoogleToolStripMenuItem.Name = "exportAsGoogle";
			this.exportToGoogleToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.exportToGoogleToolStripMenuItem.Text = "Export to Google...";
			this.exportToGoogleToolStripMenuItem.Click += new System.EventHandler(exportToGoogleToolStripMenuItem_Click);
			this.exitToolStripMenuItem.Image = (System.Drawing.Image)componentResourceManager.GetObject("exitToolStripMenuItem.Image");
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(exitToolStripMenuItem_Click);
			this.aboutSoftwareToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				this.helpUsingSoftwareToolStripMenuItem
			});
			this.aboutSoftwareToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.aboutSoftwareToolStripMenuItem.Name = "helpcmd";
			this.aboutSoftwareToolStripMenuItem.Size = new System.Drawing.Size(128, 26);
			this.aboutSoftwareToolStripMenuItem.Text = "About software";
			this.helpUsingSoftwareToolStripMenuItem.Image = (System.Drawing.Image)componentResourceManager.GetObject("helpusingthesoftwareToolStripMenuItem.Image");
			this.helpUsingSoftwareToolStripMenuItem.Name = "helpusingthesoftwareToolStripMenuItem";
			this.helpUsingSoftwareToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.helpUsingSoftwareToolStripMenuItem.Text = "Help using the Software";
			this.helpUsingSoftwareToolStripMenuItem.Click += new System.EventHandler(helpUsingSoftwareToolStripMenuItem_Click);
			this.helpToolStripMenuItem.AutoSize = false;
			this.helpToolStripMenuItem.BackColor = System.Drawing.Color.SkyBlue;
			this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.helpToolStripMenuItem.Name = "pdf_home";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(122, 30);
			this.helpToolStripMenuItem.Text = "Help?";
			this.helpToolStripMenuItem.Click += new System.EventHandler(helpToolStripMenuItem_Click);
			this.activateToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(75, 181, 73);
			this.activateToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.activateToolStripMenuItem.Name = "helpregistersoftwaretoolStripMenuItem";
			this.activateToolStripMenuItem.Size = new System.Drawing.Size(158, 26);
			this.activateToolStripMenuItem.Text = "Activate the software";
			this.activateToolStripMenuItem.Click += new System.EventHandler(btnRegisterSoftware_Click);
			this.decoratePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.decoratePanel.BackColor = System.Drawing.Color.Transparent;
			this.decoratePanel.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("DecoratePanel.BackgroundImage");
			this.decoratePanel.Image = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
			this.decoratePanel.Location = new System.Drawing.Point(806, 31);
			this.decoratePanel.Name = "DecoratePanel";
			this.decoratePanel.Size = new System.Drawing.Size(388, 58);
			this.decoratePanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.decoratePanel.TabIndex = 12;
			this.decoratePanel.TabStop = false;
			this.tsMenuPanel.AutoSize = false;
			this.tsMenuPanel.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.tsMenuPanel.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("tsMigratorMenu.BackgroundImage");
			this.tsMenuPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[13]
			{
				this.btnOpenEDBFile,
				this.separatorOpen,
				this.btnExportAs,
				this.separatorExportAs,
				this.btnExportExchange,
				this.separatorExchange,
				this.btnExportIMAP,
				this.separatorImap,
				this.btnExportGoogle,
				this.separatorGoogle,
				this.btnRegisterSoftware,
				this.separatorRegister,
				this.btnHelp
			});
			this.tsMenuPanel.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsMenuPanel.Location = new System.Drawing.Point(0, 26);
			this.tsMenuPanel.Name = "tswebpanel";
			this.tsMenuPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.tsMenuPanel.Size = new System.Drawing.Size(1216, 69);
			this.tsMenuPanel.Stretch = true;
			this.tsMenuPanel.TabIndex = 11;
			this.tsMenuPanel.Text = "tswebpanel";
			this.btnOpenEDBFile.BackColor = System.Drawing.Color.Transparent;
			this.btnOpenEDBFile.ForeColor = System.Drawing.Color.Black;
			this.btnOpenEDBFile.Image = (System.Drawing.Image)componentResourceManager.GetObject(ObfuscatedStrings.bfp());
			this.btnOpenEDBFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnOpenEDBFile.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.btnOpenEDBFile.Name = "btnOpenEDBFile";
			this.btnOpenEDBFile.Size = new System.Drawing.Size(108, 66);
			this.btnOpenEDBFile.Text = "Browse EDB";
			this.btnOpenEDBFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnOpenEDBFile.Click += new System.EventHandler(this.btnOpenEDBFile_Click);
			this.separatorOpen.Name = "toolStripSeparator8";
			this.separatorOpen.Size = new System.Drawing.Size(6, 69);
			this.btnExportAs.BackColor = System.Drawing.Color.Transparent;
			this.btnExportAs.ForeColor = System.Drawing.Color.Black;
			this.btnExportAs.Image = (System.Drawing.Image)componentResourceManager.GetObject("tbtnExporttoCSV.Image");
			this.btnExportAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnExportAs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnExportAs.Name = "exportAs";
			this.btnExportAs.Size = new System.Drawing.Size(98, 66);
			this.btnExportAs.Text = "Export As";
			this.btnExportAs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnExportAs.Click += new System.EventHandler(btnExportAs_Click);
			this.separatorExportAs.Name = "toolStripSeparator1";
			this.separatorExportAs.Size = new System.Drawing.Size(6, 69);
			this.btnExportExchange.BackColor = System.Drawing.Color.Transparent;
			this.btnExportExchange.ForeColor = System.Drawing.Color.Black;
			this.btnExportExchange.Image = (System.Drawing.Image)componentResourceManager.GetObject("tbtnExporttoPST.Image");
			this.btnExportExchange.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnExportExchange.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnExportExchange.Name = "exportToExchangeEDB";
			this.btnExportExchange.Size = new System.Drawing.Size(118, 66);
			this.btnExportExchange.Text = "Export Exchange";
			this.btnExportExchange.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnExportExchange.Click += new System.EventHandler(btnExportExchange_Click);
			this.separatorExchange.Name = "gbmToolStripSeparator";
			this.separatorExchange.Size = new System.Drawing.Size(6, 69);
			this.btnExportIMAP.Image = (System.Drawing.Image)componentResourceManager.GetObject("tbtnExporttoNSF.Image");
			this.btnExportIMAP.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnExportIMAP.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnExportIMAP.Name = "exportToIMAP";
			this.btnExportIMAP.Size = new System.Drawing.Size(96, 66);
			this.btnExportIMAP.Text = "Export IMAP";
			this.btnExportIMAP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnExportIMAP.Click += new System.EventHandler(btnExportIMAP_Click);
			this.separatorImap.Name = "toolStripSeparator2";
			this.separatorImap.Size = new System.Drawing.Size(6, 69);
			this.btnExportGoogle.BackColor = System.Drawing.Color.Transparent;
			this.btnExportGoogle.ForeColor = System.Drawing.Color.Black;
			this.btnExportGoogle.Image = (System.Drawing.Image)componentResourceManager.GetObject(ObfuscatedStrings.bgf());
			this.btnExportGoogle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnExportGoogle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnExportGoogle.Name = "exportToGMail";
			this.btnExportGoogle.Size = new System.Drawing.Size(113, 66);
			this.btnExportGoogle.Text = "Export Google";
			this.btnExportGoogle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnExportGoogle.Click += new System.EventHandler(btnExportGoogle_Click);
			this.separatorGoogle.Name = "gmtToolStripSeparator";
			this.separatorGoogle.Size = new System.Drawing.Size(6, 69);
			this.btnRegisterSoftware.BackColor = System.Drawing.Color.Transparent;
			this.btnRegisterSoftware.ForeColor = System.Drawing.Color.Black;
			this.btnRegisterSoftware.Image = (System.Drawing.Image)componentResourceManager.GetObject("tbtnregistersoftware.Image");
			this.btnRegisterSoftware.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnRegisterSoftware.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRegisterSoftware.Name = "btnRegisterSoftware";
			this.btnRegisterSoftware.Size = new System.Drawing.Size(119, 66);
			this.btnRegisterSoftware.Text = "Register Software";
			this.btnRegisterSoftware.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnRegisterSoftware.Click += new System.EventHandler(btnRegisterSoftware_Click);
			this.separatorRegister.Name = "toolStripSeparator3";
			this.separatorRegister.Size = new System.Drawing.Size(6, 69);
			this.btnHelp.BackColor = System.Drawing.Color.Transparent;
			this.btnHelp.ForeColor = System.Drawing.Color.Black;
			this.btnHelp.Image = (System.Drawing.Image)componentResourceManager.GetObject("tbtnhelpoverview.Image");
			this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(83, 66);
			this.btnHelp.Text = "Need Help";
			this.btnHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnHelp.Click += new System.EventHandler(btnHelp_Click);
			this.statusStripApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				this.tsStatusLabel
			});
			this.statusStripApp.Location = new System.Drawing.Point(0, 612);
			this.statusStripApp.Name = "statusStripApp";
			this.statusStripApp.Size = new System.Drawing.Size(1216, 22);
			this.statusStripApp.TabIndex = 13;
			this.statusStripApp.Text = "statusStripApp";
			this.tsStatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.tsStatusLabel.Name = "tsStriplbl";
			this.tsStatusLabel.Size = new System.Drawing.Size(102, 17);
			this.tsStatusLabel.Text = "Mail Database Browser";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			base.ClientSize = new System.Drawing.Size(1216, 634);
			base.Controls.Add(this.statusStripApp);
			base.Controls.Add(this.decoratePanel);
			base.Controls.Add(this.tsMenuPanel);
			base.Controls.Add(this.menuStrip1);
			base.Controls.Add(this.splitTreeList);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("eidtdbxdocument1");
			base.Name = "MailDatabaseForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MailDbx Viewer";
			base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			base.Load += new System.EventHandler(this.Form1_Load);
			this.splitTreeList.Panel1.ResumeLayout(false);
			this.splitTreeList.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitTreeList)).EndInit();
			this.splitTreeList.ResumeLayout(false);
			this.splitMessage.Panel1.ResumeLayout(false);
			this.splitMessage.Panel2.ResumeLayout(false);
			this.splitMessage.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitMessage)).EndInit();
			this.splitMessage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.messageListView)).EndInit();
			this.pnlLoader.ResumeLayout(false);
			this.pnlLoader.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.decoratePanel)).EndInit();
			this.tsMenuPanel.ResumeLayout(false);
			this.tsMenuPanel.PerformLayout();
			this.statusStripApp.ResumeLayout(false);
			this.statusStripApp.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Expands the first root node and checks every root node. Through AfterCheck this checks
		/// all folders beneath them. An empty tree throws on Nodes[0] and is ignored.
		/// </summary>
		private void ExpandAndCheckRootNodes()
		{
			try
			{
				this.databaseTree.Nodes[0].Expand();
				foreach (TreeNode node in this.databaseTree.Nodes)
				{
					node.Checked = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Called through Invoke from LoadMessageHeaders, so the user cannot pick another folder
		/// while headers load.
		/// </summary>
		private void DisableTree()
		{
			try
			{
				this.databaseTree.Enabled = false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Appends the loaded headers and re-enables the tree. A null result re-enables the tree
		/// without adding anything.
		/// </summary>
		private void ShowMessageHeaders()
		{
			try
			{
				if (this.messageHeaders != null)
				{
					this.messageListView.AddObjects(this.messageHeaders);
				}
				this.databaseTree.Enabled = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Paired with EndTreeUpdate around subtree check changes so the tree does not repaint for
		/// each node.
		/// </summary>
		private void BeginTreeUpdate()
		{
			this.databaseTree.BeginUpdate();
		}

		private void EndTreeUpdate()
		{
			this.databaseTree.EndUpdate();
		}
	}
}
