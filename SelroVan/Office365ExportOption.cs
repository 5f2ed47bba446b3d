/*
 * Migrates mailbox data read from an Exchange database file into Exchange Online mailboxes over
 * EWS, from a dialog that lists each source mailbox beside its target account. On load, every
 * mailbox gets the default user as its target. A click or Enter on a row opens a mapping dialog,
 * and its result replaces that row's target. Start runs a BackgroundWorker that reuses an OAuth
 * ExchangeService or builds a new one. For each mailbox it then resolves the checked folders,
 * loads each message through the database reader and imports it through the EWS helper. The
 * _is_connecting and _cancel flags are shared across threads, and control updates go through
 * Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using vsoftware_comman_api;
using ixrenix_comman_api;
using System.Linq;
using Microsoft.Identity.Client;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using BrightIdeasSoftware;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using dramezo;
using MapiMessage = Aspose.Email.Mapi.MapiMessage;
using Mailbox = dramezo.Mailbox;
using Dns = System.Net.Dns;


namespace SelroVan
{
    /// <summary>
    /// Callers fill MailBoxList, the access parameters, the EWS helper and the database reader
    /// before the form is shown. Load, ColumnMapping and the worker all dereference these members
    /// without creating them.
    /// </summary>
    public class Office365ExportOption : System.Windows.Forms.Form
    {
        #region init_form_variables
        /// <summary>
        /// Compared with two edition names. One comparison decides whether the notice is shown when
        /// Start is pressed. The other decides whether the per-folder item cap applies during a
        /// run.
        /// </summary>
        private string _software_as;

        public string SoftwareAs
        {
            get { return _software_as; }

            set { _software_as = value; }
        }

        private string _destination_storename;

        public string DestinationStoreName
        {
            get { return _destination_storename; }

            set { _destination_storename = value; }
        }

        /// <summary>
        /// The value is cut out of each folder node's full tree path when folder paths are first
        /// built, so a path that does not contain it keeps its full text.
        /// </summary>
        private string _edb_file_path;

        public string EDBFilePath
        {
            get { return _edb_file_path; }

            set { _edb_file_path = value; }
        }

        /// <summary>
        /// Handed to the mapping dialog as the list of targets the user can pick from. It is not
        /// read anywhere else in this form.
        /// </summary>
        private List<string> _exchange_mailboxlist;

        public List<string> ExchangeMailBoxList
        {
            get { return _exchange_mailboxlist; }

            set { _exchange_mailboxlist = value; }
        }

        private List<string> _ews_mailboxlist;

        public List<string> EWS_MailBoxList
        {
            get { return _ews_mailboxlist; }

            set { _ews_mailboxlist = value; }
        }
        
         /// <summary>
         /// Shown in the user-type label when the form loads. Changing it afterwards does not
         /// update the label.
         /// </summary>
         private string _user_type;

        public string usertype
        {
            get { return _user_type; }

            set { _user_type = value; }
        }

        /// <summary>
        /// Written into Exchange_Mailbox of every mailbox on load, so any target set on the
        /// mailboxes before the form is shown is replaced.
        /// </summary>
        private string _defaultusername;

        public string defaultusername
        {
            get { return _defaultusername; }

            set { _defaultusername = value; }
        }

	
	   private string _auth_type;
        public string auth_type
        {
            get { return _auth_type; }

            set { _auth_type = value; }
        }


     	private vsoftware_comman_api.Product _pd;
        public vsoftware_comman_api.Product pd
        {
            get { return _pd; }
            set { _pd = value; }
        }


	 private string _plan;
        public string Plan
        {
            get { return _plan; }
            set { _plan = value; }
        }

	
	private string _temp_path;
        public string tempPath
        {
            get { return _temp_path; }
            set { _temp_path = value; }
        }

        private string _errormessage;
        public string errormessage
        {
            get { return _errormessage; }

            set { _errormessage = value; }
        }

        /// <summary>
        /// Raised while a sign-in or token refresh is in progress and cleared by the connect
        /// methods when they finish. The worker waits on it after starting a connection.
        /// </summary>
        private bool _is_connecting = false;

	  /// <summary>
	  /// Read only on load: when it is true, the connection-status label shows the connected text.
	  /// Otherwise the label keeps its designer text.
	  /// </summary>
	  private bool _connecting_thread = false;
        public bool connecting_thread
        {
            get { return _connecting_thread; }

            set { _connecting_thread = value; }
        }

        private PersonalStorage _outlookFile;
        /// <summary>
        /// Set by the close button while a run is active and reset by the worker before it starts.
        /// The worker reads it between items, folders and mailboxes, and at the end to choose
        /// between closing the form and showing the completion message.
        /// </summary>
        private bool _cancel = false;

      
        #endregion

        #region EWSClsRefrence

        /// <summary>
        /// The helper that does the uploads. It holds the ExchangeService, the target root, and the
        /// current mail, contact, calendar and task folders. The connect methods copy the shared
        /// service into it so that its imports use the latest credentials.
        /// </summary>
        private EWSMapiCls _ews_mapi_cls;

        public EWSMapiCls _ewsmapicls
        {
            get { return _ews_mapi_cls; }

            set { _ews_mapi_cls = value; }
        }

        #endregion


        #region NSFFile
        #region Setters and Getters Definitions

        private bool _ignore_metafile;
        public bool IgnoreMetafile
        {
            get { return _ignore_metafile; }

            set { _ignore_metafile = value; }
        }
        #endregion
        #endregion

        #region Exchange
        /// <summary>
        /// The only reference to the open mapping dialog. ColumnMapping sets it and _form_show_hide
        /// clears it, so it doubles as the open-dialog guard.
        /// </summary>
        private EWS_Mapping _ews_mapping;

        /// <summary>
        /// The source mailboxes shown in the top list. Load resets their targets, the mapping
        /// dialog edits them by name, and the worker processes them in list order.
        /// </summary>
        private List<Mailbox> _mailboxlist;
        /// <summary>
        /// A folder list that may hold folders of several mailboxes. getMailboxFolderByMailbox
        /// filters it by mailbox_id and replaces it whenever a mailbox has its own FolderList.
        /// </summary>
        private List<MailboxFolder> _mailboxfolderlist;
        public List<Mailbox> MailBoxList
        {
            get { return _mailboxlist; }

            set { _mailboxlist = value; }
        }

        public List<MailboxFolder> MailBoxFolderList
        {
            get { return _mailboxfolderlist; }

            set { _mailboxfolderlist = value; }
        }

        /// <summary>
        /// The checked folders of the mailbox the worker is processing. It is overwritten at the
        /// start of each mailbox.
        /// </summary>
        public List<MailboxFolder> tempMailBoxFolderList = null;

        /// <summary>
        /// Holds the MSAL client and tenant ids, the last authentication result, the session expiry
        /// and the shared ExchangeService. Both connect overloads and the worker read and write it.
        /// </summary>
        private AccessParameters _access_parameters;

        public AccessParameters _access_paramiter
        {
            get { return _access_parameters; }

            set { _access_parameters = value; }
        }
        #endregion
        #region EdbFile
        #region Supportive Variables Decleration

        /// <summary>
        /// The database reader. The worker picks its message loader from exchange_database_version
        /// and asks it for each folder's header list and for the MAPI items built from each header.
        /// </summary>
        private libesedb _libese_db;
        #endregion
        #region Setters and Getters Definitions

        public libesedb _libesedb
        {
            get { return _libese_db; }

            set { _libese_db = value; }
        }
        #endregion
        #endregion

        private string currentusername = form_refs.EmptyText();
        public string SERVER = form_refs.ServerName();
        private string outputfilepostfix = form_refs.EmptyText();
        /// <summary>
        /// Set from each mailbox's target as the worker reaches it. The connect methods copy it
        /// into the access parameters when those have no current mailbox, and it becomes part of
        /// the login-status text.
        /// </summary>
        private string currentmailbox = form_refs.EmptyText();

        private List<savingLogProgress> progresslog_list;

        /// <summary>
        /// Only builds the controls. The data members must be set after construction and before
        /// Load runs.
        /// </summary>
        public Office365ExportOption()
        {
            InitializeComponent();
        }

        #region Supportive_Methods_Defination

        /// <summary>
        /// Maps an edition name, or a folder-name keyword contained in chk, to a numeric type.
        /// Checks run in order and the first match wins. Any unmatched value yields 10. chk must
        /// not be null once the earlier edition comparisons have failed.
        /// </summary>
        private int get_licence_type(string edition_type, string chk)
        {
            // Example: an edition_type equal to EditionA returns 3 whatever chk holds. An
            // edition_type that matches no edition but a chk containing the contacts folder name
            // returns 2. If chk contains both a contacts name and a special-folder name, the
            // contacts branch is reached first and 2 is returned.
            int type = 0;
            if (edition_type == this.ProductName) { type = 0; }
            else if (edition_type == form_refs.EditionA() || edition_type == form_refs.EditionAAlt()) { type = 3; }
            else if (edition_type == form_refs.EditionB() || edition_type == form_refs.EditionBAlt()) { type = 10; }
            else if (edition_type == form_refs.EditionC()) { type = 9; }
            else if (edition_type == form_refs.EditionD()) { type = 7; }
            else if (edition_type == form_refs.EditionE()) { type = 5; }
            else if (edition_type == form_refs.EditionF()) { type = 10; }
            else if (edition_type == form_refs.EditionG()) { type = 4; }
            else if (edition_type == form_refs.EditionH() || chk.Contains(form_refs.ContactsFolderName()) || chk.Contains(form_refs.ContactsFolderNameAlt())) { type = 2; }
            else if (edition_type == form_refs.EditionI() || chk.Contains(form_refs.SpecialFolderA()) || chk.Contains(form_refs.SpecialFolderAAlt())) { type = 1; }
            else if (edition_type == form_refs.EditionJ() || chk.Contains(form_refs.SpecialFolderB()) || chk.Contains(form_refs.SpecialFolderBAlt())) { type = 8; }
            else if (edition_type == form_refs.EditionK() || chk.Contains(form_refs.EditionKeywordK()) || chk.Contains(form_refs.EditionKeywordKAlt())) { type = 6; }
            else if (edition_type == form_refs.EditionL()) { type = 10; }
            else if (edition_type == form_refs.EditionM() || edition_type == form_refs.EditionN() || edition_type == form_refs.EditionO() || chk.Contains(form_refs.SpecialFolderC()) || chk.Contains(form_refs.SpecialFolderCAlt())) { type = 9; }
            else if (edition_type == form_refs.EditionP()) { type = 10; }
            else if (edition_type == form_refs.EditionQ() ) { type = 10; }
            else if (edition_type == form_refs.StatusCompleted()) { type = 10; }
            else { type = 10; }
            return type;
        }
        #region events

        /// <summary>
        /// Closes the form straight away. Unlike btn_close_Click, it does not check whether a run
        /// is in progress.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region DestinationConversionMethodDefinition
        /// <summary>
        /// Mail is imported only for folders outside the listed special folders, and only when a
        /// current EWS folder exists. All failures are swallowed.
        /// </summary>
        private void save_as_ews(string fldpathname, MapiMessage mapimail)
        {
            try
            {
                // EWS_CurrentFolder is null until a folder path has been resolved on the server,
                // and in that case nothing is imported.
                if ((_ewsmapicls.EWS_CurrentFolder != null))
                {
                    try
                    {
                        // When the folder path equals any of the eight special names, the message
                        // is dropped without a message. The string returned by ImportMailItems is
                        // not kept, unlike in the worker loop.
                        if ((fldpathname != form_refs.SpecialFolderD() && fldpathname != form_refs.SpecialFolderE() && fldpathname != form_refs.SpecialFolderA() && fldpathname != form_refs.SpecialFolderAAlt() && fldpathname != form_refs.SpecialFolderC() && fldpathname != form_refs.SpecialFolderCAlt() && fldpathname != form_refs.SpecialFolderB() && fldpathname != form_refs.SpecialFolderBAlt()))
                            _ewsmapicls.ImportMailItems(_ewsmapicls.EWS_CurrentFolder.Id, mapimail);
                    }
                    catch (Exception ex) { }
                }
            }
            catch { }

        }

        /// <summary>
        /// An address counts as valid only when it parses and the parsed address equals the input
        /// exactly, so display-name forms are rejected.
        /// </summary>
        private bool ValidateEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both bounds are exclusive, so a date equal to either bound is outside the range.
        /// </summary>
        private bool IsDateBetween(DateTime date, DateTime firstDate, DateTime lastDate)
        {
            return (firstDate < date) && (date < lastDate);
        }

        /// <summary>
        /// Contacts are imported only from the contacts folder names; other folders are ignored
        /// without any message.
        /// </summary>
        private void save_as_ews(string fldpathname, MapiContact mapimail)
        {

            try
            {
                // Contacts go to EWS_ContactCurrentFolder rather than EWS_CurrentFolder, so a
                // contact import depends on the contact folder having been set on the helper.
                if ((_ewsmapicls.EWS_ContactCurrentFolder != null))
                {
                    try
                    {
                        if (fldpathname == form_refs.ContactsFolderName() || fldpathname == form_refs.ContactsFolderNameAlt())
                            _ewsmapicls.ImportContactItems(_ewsmapicls.EWS_ContactCurrentFolder.Id, mapimail);
                    
                    }
                    catch (Exception ex) { }
                }
            }
            catch { }
        }
        #endregion

        #region EWSMapping


        #region General_CODE


        /// <summary>
        /// Depth-first and recursive: checked nodes are collected in tree order, and the children
        /// of unchecked nodes are still visited.
        /// </summary>
        private void GetCheckedNode(List<TreeNode> checkedNodes, TreeNodeCollection nodesToCheck)
        {
            // An empty collection returns at once, which ends the recursion at leaf nodes. The
            // recursion depth equals the depth of the tree.
            foreach (TreeNode tn in nodesToCheck)
            {
                if (tn.Checked)
                {
                    checkedNodes.Add(tn);
                }

                GetCheckedNode(checkedNodes, tn.Nodes);
            }
        }

        /// <summary>
        /// Returns a new list on each call. It is empty when no node is checked, and nodes at every
        /// depth are included.
        /// </summary>
        private List<TreeNode> GetAllCheckedNodes(TreeView trv)
        {
            List<TreeNode> checkedNodes = new List<TreeNode>();

            GetCheckedNode(checkedNodes, trv.Nodes);

            return checkedNodes;
        }
        #endregion
        #region frm button events

        #region Page 2 Events
        /// <summary>
        /// Closes the form without looking at the run state or the cancel flag.
        /// </summary>
        private void btn_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every mailbox with the matching name gets the new target, not only the first one found.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            // MailBoxList must not be null here. A name that matches no mailbox changes nothing
            // and refreshes no row.
            if (MailBoxList.Count > 0)
            {
                foreach (Mailbox mbox in MailBoxList)
                {
                    if ((mbox.mailbox_name) == source)
                    {
                        mbox.Exchange_Mailbox = destination;
                        // The list is virtual, so the changed target appears only after the row is
                        // refreshed.
                        olv_choosefiles.RefreshObject(mbox);
                    }
                }
            }
        }

        #region Page2_Mapping_MouseClick_Events

        /// <summary>
        /// Returns the first match by name, or null when there is none.
        /// </summary>
        private Mailbox getMailbox(string mbox_name)
        {
            // Compares mailbox_name with == on strings, so the match is exact and case-sensitive.
            Mailbox mbox = null;

            foreach (Mailbox _mbox in MailBoxList)
            {
                if ((_mbox.mailbox_name) == mbox_name)
                {
                    mbox = _mbox;
                    break;
                }
            }
            return mbox;
        }

        /// <summary>
        /// When nothing is selected, the first row is selected. The mapping dialog opens only when
        /// one is not already open, because _ews_mapping is non-null while the dialog is shown.
        /// </summary>
        public void ColumnMapping()
        {

            // The cast reaches the plain ListView items of the object list. An empty list does
            // nothing, so the mapping dialog cannot open before rows have been added.
            if (((System.Windows.Forms.ListView)olv_choosefiles).Items.Count > 0)
            {
                if (olv_choosefiles.SelectedItem == null)
                {
                    ((System.Windows.Forms.ListView)olv_choosefiles).Items[0].Selected = true;
                    olv_choosefiles.Select();
                }
                if (olv_choosefiles.SelectedItem != null)
                {
                    // Column 0 holds the source mailbox name and sub-item 1 holds the current
                    // target, matching the designer column order of mailbox, target and status.
                    // Reordering the columns would change what is read here.
                    string olkmbox = ((ListViewItem)olv_choosefiles.SelectedItem).Text.ToString();
                    string ewsmbox = ((ListViewItem)olv_choosefiles.SelectedItem).SubItems[1].Text.ToString();
                    // A row with empty name text, or an empty mailbox list, opens nothing.
                    if ((olkmbox != form_refs.EmptyText()) && (MailBoxList.Count > 0))
                    {
                        if (_ews_mapping == null)
                        {
                            _ews_mapping = new EWS_Mapping();
                            _ews_mapping.CurrentPSTFile = olkmbox;
                            _ews_mapping.OutlookMappingText = ewsmbox;
                            _ews_mapping.MailBoxList = ExchangeMailBoxList;
                            _ews_mapping.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                            // The FormClosed handler is attached before ShowDialog. It copies the
                            // chosen target back and clears _ews_mapping.
                            _ews_mapping.FormClosed += new FormClosedEventHandler(_form_show_hide);
                            // ShowDialog is modal and blocks this handler until the dialog closes.
                            _ews_mapping.ShowDialog();
                        }
                    }
                }
            }
        }

        private void olv_choosefiles_KeyPress(object sender, KeyPressEventArgs e) //Keyboard-Event-Handler
        {
            // Keys.Return converts to carriage return (character 13), which is the KeyChar raised
            // when Enter is pressed in the list.
            if (e.KeyChar == (char)Convert.ToChar(System.Windows.Forms.Keys.Return))
            {
                ColumnMapping();
            }
        }

        /// <summary>
        /// The new target is applied only when the dialog reports a change. The reference is always
        /// cleared afterwards so that the next click can open a new dialog.
        /// </summary>
        private void _form_show_hide(object sender, FormClosedEventArgs e)
        {
            if ((_ews_mapping != null))
            {
                if ((_ews_mapping.changeAction))
                {
                    string olkmbox = _ews_mapping.CurrentPSTFile;
                    string ewsmbox = _ews_mapping.OutlookMappingText;
                    // ChangeMappingField matches rows by name, so CurrentPSTFile must still hold
                    // the row text that ColumnMapping placed in it.
                    ChangeMappingField(olkmbox, ewsmbox);
                }
            }
            _ews_mapping = null;
            this.Enabled = true;
        }
        #endregion
        #endregion
        #endregion

        #region Page 2 Events
        private void olv_choosefiles_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each click on the list opens the mapping dialog for the selected row, selecting the
        /// first row if none is selected.
        /// </summary>
        private void olv_choosefiles_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// On load, every mailbox is reset to the default user as its target and marked pending
        /// before the rows are added.
        /// </summary>
        private void Office365ExportOption_Load(object sender, EventArgs e)
        {
            // The label shows the caller's user type as it was at load time.
            lbl_usertype.Text = usertype;
            if (connecting_thread)
            {
                lbl_connectionstatus.Text = form_refs.ConnectedStatusText();
            }
            foreach (Mailbox mbox in MailBoxList)
            {
                mbox.Exchange_Mailbox = defaultusername;
                mbox.Status = form_refs.StatusPending();
            }
            // The rows are added once, on load. Later changes to MailBoxList reach the list only
            // through RefreshObject on objects it already holds.
            olv_choosefiles.AddObjects(MailBoxList);
        }

        /// <summary>
        /// While a run is in progress the button shows the stop text and only raises the cancel
        /// flag. The worker ends the run and closes the form itself.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            // The mode is read from the button text, which lock_form_controls and
            // unlock_form_controls switch. Any other text closes the form at once.
            if (btn_close.Text == form_refs.StopButtonText())
            {
                this._cancel = true;
                return;
            }
            this.Close();
        }

        private void lbl_mapping_hint_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        private void grp_mailboxes_Enter(object sender, EventArgs e)
        {
        }

        #endregion

        #region MergeMigrateMethodDefinition

        /// <summary>
        /// Returns the checked folders that belong to the given mailbox. The tree nodes are read on
        /// the UI thread, and each folder path is built once, when it is empty, and then cached on
        /// the folder.
        /// </summary>
        private List<MailboxFolder> getMailboxFolderByMailbox(Mailbox mailbox)
        {
            // A new list is returned on each call. It is empty when no folder of this mailbox is
            // checked or when no folder list is available.
            List<MailboxFolder> folders = new List<MailboxFolder>();
            if (mailbox.FolderList != null)
            {
                // MailBoxFolderList is replaced only when the mailbox carries its own folder list;
                // otherwise the previous list is used again, and it is still filtered by
                // mailbox_id.
                MailBoxFolderList = mailbox.FolderList;
            }
            // Runs on the UI thread because it reads TreeNode.Checked and FullPath. It fills the
            // captured folders list.
            MethodInvoker collect_folders = delegate
            {
                if (MailBoxFolderList != null)
                {
                    foreach (MailboxFolder mbs_folder in MailBoxFolderList)
                    {
                        if (mbs_folder.mailbox_id == mailbox.mailbox_id && mbs_folder.folder_node != null && mbs_folder.folder_node.Checked)
                        {
                            if (string.IsNullOrEmpty(mbs_folder.folderPath))
                            {
                                string folder_path = mbs_folder.folder_node.FullPath;
                                // The EDB file path prefix is removed and the tree separators are
                                // turned into path separators, so the result is relative to the
                                // database root.
                                folder_path = folder_path.Replace(EDBFilePath, form_refs.EmptyText());
                                folder_path = folder_path.Replace(form_refs.NodePathSeparator(), form_refs.PathSeparator());
                                mbs_folder.folderPath = folder_path;
                            }
                            folders.Add(mbs_folder);
                        }
                    }
                }
            };
            if (pbar_loading.InvokeRequired)
            {
                // Control.Invoke waits for the delegate to finish, so folders is complete by the
                // time it is returned below.
                pbar_loading.Invoke(collect_folders);
            }
            else
            {
                collect_folders();
            }
            return folders;
        }

        /// <summary>
        /// Starts a run only when the button shows the start text. Editions other than the full one
        /// get a notice first, but the run goes ahead either way.
        /// </summary>
        private void btn_start_Click(object sender, EventArgs e)
        {
            // Runs only while the button shows the start text, which unlock_form_controls leaves
            // unchanged, so a finished run can be started again.
            if (btn_start.Text == form_refs.StartButtonText())
            {
                if (this._software_as != form_refs.FullEditionName())
                { System.Windows.Forms.MessageBox.Show(form_refs.EditionNoticeMessage(), form_refs.MessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information); }
                // Start stays disabled until the run ends and unlock_form_controls enables it.
                btn_start.Enabled = false;
                // A new worker is created for each run and has no completion handler. All
                // end-of-run work happens inside worker_MergingTask itself.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(worker_MergingTask);
                worker.RunWorkerAsync();
            }
        }

        #region THREAD_FRM_BUTTON_EVENT

        #region USERDEFINED_THREAD_METHODS_ARE_PRESETNT_HERE

        /// <summary>
        /// This is async void, so callers cannot await it. The only completion signal is the
        /// _is_connecting flag, which it clears at the end on every path. When exservices already
        /// exists, the token is refreshed; otherwise a new sign-in is performed and a new service
        /// is built. Failures are shown on the login label, written on the window's thread.
        /// </summary>
        private async void ConnectExchangeService()
        {
            // acname is the status text written at the end. If both expiry reads throw, it keeps
            // this default.
            string acname = form_refs.LoginStatusDefault();
            double minutes_elapse = 0.0;
            DateTime starttime = DateTime.Now;
            // The mailbox name is filled in only when none is set, so the first value sticks for
            // later calls.
            if ((_access_paramiter != null) && (_access_paramiter.currentmailbox == null))
            {
                _access_paramiter.currentmailbox = currentmailbox;
            }

            #region connectignexchange
            // Branch taken when a service already exists: only the token and credentials are
            // renewed, and the service's Url and headers stay as they were built.
            if ((_access_paramiter.exservices != null))
            {
                try
                {
                    var session_expiredata = _access_paramiter.session_expire_time;
                    acname = _access_paramiter.currentmailbox + form_refs.SessionExpiryPrefix() + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                    // The expiry time minus the current time, in minutes; for example, an expiry
                    // 25 minutes ahead gives 25.0, and that value skips the refresh.
                    TimeSpan diffspans = _access_paramiter.session_expire_time.LocalDateTime.Subtract(starttime);
                    minutes_elapse = diffspans.TotalMinutes;
                    acname = acname + form_refs.SessionMinutesPrefix() + minutes_elapse.ToString() + form_refs.SessionMinutesSuffix();
                }
                catch { }
                try
                {
                    // The cached token is refreshed only when its expiry is less than 10 minutes
                    // away, or already past. If reading the expiry throws, minutes_elapse stays at
                    // 0, and 0 also triggers a refresh.
                    if ((minutes_elapse < 10))
                    {
                        // The flag is raised only when a refresh is actually attempted. With 10 or
                        // more minutes left, nothing is refreshed and only the status text is
                        // rebuilt.
                        _is_connecting = true;
                        if (lbl_loginstatus.InvokeRequired)
                        {
                            lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.ConnectingText(); }));
                        }
                        else
                        {
                            this.lbl_loginstatus.Text = form_refs.ConnectingText();
                        }
                        if ((_access_paramiter != null))
                        {
                            try
                            {
                                // authResult starts as null, and the null is passed to
                                // RefreshAccessToken together with the access parameters.
                                AuthenticationResult authResult = null;
                                try
                                {
                                    // The refresh may resume on the thread pool rather than the
                                    // calling thread, which is why the label writes that follow
                                    // check InvokeRequired.
                                    _access_paramiter.authResult = authResult = await _access_paramiter.RefreshAccessToken(authResult, _access_paramiter);
                                    if ((authResult != null))
                                    {
                                        // Only the credentials object is replaced, so requests
                                        // sent later on the same service carry the new token.
                                        _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                        if (_ewsmapicls != null)
                                        {
                                            _ewsmapicls.exservices = _access_paramiter.exservices;
                                        }
                                    }
                                    if (lbl_loginstatus.InvokeRequired)
                                    {
                                        lbl_loginstatus.Invoke(new MethodInvoker(delegate
                                            {
                                                this.lbl_loginstatus.Text = form_refs.ConnectedAsText() + _access_paramiter.authResult.Account.Username;
                                            }));
                                    }
                                    else
                                    {
                                        this.lbl_loginstatus.Text = form_refs.ConnectedAsText() + _access_paramiter.authResult.Account.Username;
                                    }
                                    // On an MSAL failure this line is skipped, and the flag stays
                                    // raised until the end of the method.
                                    _is_connecting = false;
                                }
                                catch (MsalException ex)
                                {
                                    // Invoke is called without an InvokeRequired check. Called
                                    // from the UI thread it runs the delegate directly, and from
                                    // another thread it marshals it.
                                    lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.LoginErrorPrefix() + ex.Message; }));
                                }
                            }
                            catch (Exception er)
                            {
                                lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = er.Message; }));
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = er.Message; }));
                }
            }
            else
            {
                // Sign-in branch: it contains no await, and its blocking .Result calls mean it
                // runs to completion on the calling thread before the method returns.
                try
                {
                    if (lbl_loginstatus.InvokeRequired)
                    {
                        lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.ConnectingText(); }));
                    }
                    else
                    {
                        this.lbl_loginstatus.Text = form_refs.ConnectingText();
                    }
                    if (_access_paramiter == null)
                        _access_paramiter = new AccessParameters();

                    try
                    {
                        AuthenticationResult authResult = null;
                        {
                            try
                            {
                                _is_connecting = true;

                                // The client and tenant ids come from the access parameters and
                                // must be set by the caller before sign-in.
                                var options_action = new PublicClientApplicationOptions()
                                {
                                    ClientId = _access_paramiter.enterprise_client_id,
                                    TenantId = _access_paramiter.enterprise_tenant_id
                                };
                                var type = form_refs.TenantType();
                                _access_paramiter.Tenant_type = type;
                                // This client uses the public Azure cloud with the configured
                                // tenant type. The token calls themselves go through the access
                                // parameters, not through this object.
                                IPublicClientApplication publicClientApp = PublicClientApplicationBuilder.CreateWithApplicationOptions(options_action).WithAuthority(AzureCloudInstance.AzurePublic, type).Build();
                                // When _delete_action is set, a full token acquisition is done
                                // instead of a silent refresh. .Result blocks the calling thread
                                // until that call completes.
                                if ((_access_paramiter._delete_action))
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                }
                                else
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.RefreshAccessToken(authResult, _access_paramiter).Result;
                                }
                                var accounts = publicClientApp.GetAccountsAsync();
                                var user = accounts.Result;

                                // Reached only when both token calls succeed. An MsalException
                                // skips it, and the dialog below is shown instead.
                                _is_connecting = false;
                            }
                            catch (MsalException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(form_refs.LoginErrorPrefix() + ex.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }

                        try
                        {
                            // If no token was obtained, no service is built and exservices stays
                            // as it was, which is null on entry to this branch.
                            if ((authResult != null))
                            {
                                // A new service is built only after a token has been obtained. Its
                                // Url, OAuth credentials and anchor-mailbox header are all set
                                // before the first request is sent.
                                _access_paramiter.exservices = new ExchangeService();
                                // The endpoint comes from form_refs. The anchor-mailbox header
                                // below names the signed-in account, not the mapped target
                                // mailbox.
                                _access_paramiter.exservices.Url = new Uri(form_refs.EwsServiceUrl());
                                _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                _access_paramiter.exservices.HttpHeaders.Add(form_refs.AnchorMailboxHeader(), authResult.Account.Username);
                                Microsoft.Exchange.WebServices.Data.Mailbox currentmb = new Microsoft.Exchange.WebServices.Data.Mailbox(authResult.Account.Username);
                                try
                                {
                                    // This listing of the root folders serves as a connectivity
                                    // check; any failure is shown to the user. The 900000 ms
                                    // timeout is applied only after that check succeeds.
                                    FolderView view = new FolderView(Int32.MaxValue);
                                    _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                                    _access_paramiter.exservices.Timeout = 900000;
                                }
                                catch (Exception rr)
                                {
                                    System.Windows.Forms.MessageBox.Show(rr.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                        }
                        catch (MsalException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(form_refs.LoginErrorPrefix() + ex.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception er) { System.Windows.Forms.MessageBox.Show(er.Message); }

                    // The shared service object is passed on to the EWS helper so that later
                    // imports use the same credentials.
                    if (_access_paramiter.exservices != null)
                    {
                        // Without this copy, the helper would keep any older service object and
                        // its older credentials.
                        if (_ewsmapicls != null)
                        {
                            _ewsmapicls.exservices = _access_paramiter.exservices;
                        }
                    }
                }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            }
            #endregion
            // The status text is rebuilt after either branch. Example: an expiry 25 minutes ahead
            // gives minutes_elapse of about 25, printed with its full double precision between the
            // minute prefix and suffix.
            try
            {
                var session_expiredata = _access_paramiter.session_expire_time;
                acname = _access_paramiter.currentmailbox + form_refs.SessionExpiryPrefix() + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                TimeSpan diffspans = _access_paramiter.session_expire_time.LocalDateTime.Subtract(starttime);
                minutes_elapse = diffspans.TotalMinutes;
                acname = acname + form_refs.SessionMinutesPrefix() + minutes_elapse.ToString() + form_refs.SessionMinutesSuffix();
            }
            catch { }
            // Reached on the UI thread or, after an awaited refresh, on another thread, so the
            // write is marshalled when needed.
            if (lbl_loginstatus.InvokeRequired)
            {
                lbl_loginstatus.Invoke(new MethodInvoker(delegate
                    {
                        this.lbl_loginstatus.Text = acname;
                    }));
            }
            else
            {
                this.lbl_loginstatus.Text = acname;
            }
            // Clearing here releases the worker's wait loop, including after a failed sign-in.
            _is_connecting = false;
        }

        /// <summary>
        /// This overload mirrors ConnectExchangeService(), but it refreshes an existing session
        /// only when asyncSave is true, rather than basing the decision on the time left before
        /// expiry.
        /// </summary>
        private async void ConnectExchangeService(bool asyncSave)
        {
            // Unlike the other overload, this one raises the flag before any other work, so a
            // caller that checks it straight after the call sees true.
            _is_connecting = true;
            string acname = form_refs.LoginStatusDefault();
            double minutes_elapse = 0.0;
            DateTime starttime = DateTime.Now;
            if ((_access_paramiter != null) && (_access_paramiter.currentmailbox == null))
            {
                _access_paramiter.currentmailbox = currentmailbox;
            }

            #region connecting_mail_exchange_mailbox
            if ((_access_paramiter.exservices != null))
            {
                try
                {
                    var session_expiredata = _access_paramiter.session_expire_time;
                    acname = _access_paramiter.currentmailbox + form_refs.SessionExpiryPrefix() + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                    TimeSpan diffspans = _access_paramiter.session_expire_time.LocalDateTime.Subtract(starttime);
                    minutes_elapse = diffspans.TotalMinutes;
                    acname = acname + form_refs.SessionMinutesPrefix() + minutes_elapse.ToString() + form_refs.SessionMinutesSuffix();
                }
                catch { }
                try
                {
                    // With asyncSave false and a service present, nothing is refreshed, and the
                    // status label is only rewritten with the expiry details.
                    if (asyncSave)
                    {
                        _is_connecting = true;
                        if (lbl_loginstatus.InvokeRequired)
                        {
                            lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.ConnectingText(); }));
                        }
                        else
                        {
                            this.lbl_loginstatus.Text = form_refs.ConnectingText();
                        }
                        if ((_access_paramiter != null))
                        {
                            try
                            {
                                AuthenticationResult authResult = null;
                                try
                                {
                                    // The await lets the method return to its caller here, and the
                                    // rest resumes later while the flag is still raised.
                                    _access_paramiter.authResult = authResult = await _access_paramiter.RefreshAccessToken(authResult, _access_paramiter);
                                    if ((authResult != null))
                                    {
                                        _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                        if (_ewsmapicls != null)
                                        {
                                            _ewsmapicls.exservices = _access_paramiter.exservices;
                                        }
                                    }
                                    if (lbl_loginstatus.InvokeRequired)
                                    {
                                        lbl_loginstatus.Invoke(new MethodInvoker(delegate
                                            {
                                                this.lbl_loginstatus.Text = form_refs.ConnectedAsText() + _access_paramiter.authResult.Account.Username;
                                            }));
                                    }
                                    else
                                    {
                                        this.lbl_loginstatus.Text = form_refs.ConnectedAsText() + _access_paramiter.authResult.Account.Username;
                                    }
                                    _is_connecting = false;
                                }
                                catch (MsalException ex)
                                {
                                    lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.LoginErrorPrefix() + ex.Message; }));
                                }
                            }
                            catch (Exception er)
                            {
                                lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = er.Message; }));
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = er.Message; }));
                }
            }
            else
            {
                // Same sign-in path as the parameterless overload. It has no await and runs
                // synchronously through the blocking .Result calls.
                try
                {
                    if (lbl_loginstatus.InvokeRequired)
                    {
                        lbl_loginstatus.Invoke(new MethodInvoker(delegate { this.lbl_loginstatus.Text = form_refs.ConnectingText(); }));
                    }
                    else
                    {
                        this.lbl_loginstatus.Text = form_refs.ConnectingText();
                    }
                    if (_access_paramiter == null)
                        _access_paramiter = new AccessParameters();

                    try
                    {
                        AuthenticationResult authResult = null;
                        {
                            try
                            {
                                _is_connecting = true;

                                var options_action = new PublicClientApplicationOptions()
                                {
                                    ClientId = _access_paramiter.enterprise_client_id,
                                    TenantId = _access_paramiter.enterprise_tenant_id
                                };
                                var type = form_refs.TenantType();
                                _access_paramiter.Tenant_type = type;
                                IPublicClientApplication publicClientApp = PublicClientApplicationBuilder.CreateWithApplicationOptions(options_action).WithAuthority(AzureCloudInstance.AzurePublic, type).Build();
                                if ((_access_paramiter._delete_action))
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                }
                                else
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.RefreshAccessToken(authResult, _access_paramiter).Result;
                                }
                                var accounts = publicClientApp.GetAccountsAsync();
                                var user = accounts.Result;

                                _is_connecting = false;
                            }
                            catch (MsalException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(form_refs.LoginErrorPrefix() + ex.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }

                        try
                        {
                            if ((authResult != null))
                            {
                                // The service is rebuilt from scratch, so any earlier headers or
                                // timeout are replaced.
                                _access_paramiter.exservices = new ExchangeService();
                                _access_paramiter.exservices.Url = new Uri(form_refs.EwsServiceUrl());
                                _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                _access_paramiter.exservices.HttpHeaders.Add(form_refs.AnchorMailboxHeader(), authResult.Account.Username);
                                Microsoft.Exchange.WebServices.Data.Mailbox currentmb = new Microsoft.Exchange.WebServices.Data.Mailbox(authResult.Account.Username);
                                try
                                {
                                    FolderView view = new FolderView(Int32.MaxValue);
                                    _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                                    _access_paramiter.exservices.Timeout = 900000;
                                }
                                catch (Exception rr)
                                {
                                    System.Windows.Forms.MessageBox.Show(rr.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                        }
                        catch (MsalException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(form_refs.LoginErrorPrefix() + ex.Message, form_refs.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception er) { System.Windows.Forms.MessageBox.Show(er.Message); }

                    if (_access_paramiter.exservices != null)
                    {
                        if (_ewsmapicls != null)
                        {
                            _ewsmapicls.exservices = _access_paramiter.exservices;
                        }
                    }
                }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            }
            #endregion
            // The label text is built here from the expiry, as in the other overload.
            try
            {
                var session_expiredata = _access_paramiter.session_expire_time;
                acname = _access_paramiter.currentmailbox + form_refs.SessionExpiryPrefix() + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                TimeSpan diffspans = _access_paramiter.session_expire_time.LocalDateTime.Subtract(starttime);
                minutes_elapse = diffspans.TotalMinutes;
                acname = acname + form_refs.SessionMinutesPrefix() + minutes_elapse.ToString() + form_refs.SessionMinutesSuffix();
            }
            catch { }
            if (lbl_loginstatus.InvokeRequired)
            {
                lbl_loginstatus.Invoke(new MethodInvoker(delegate
                    {
                        this.lbl_loginstatus.Text = acname;
                    }));
            }
            else
            {
                this.lbl_loginstatus.Text = acname;
            }
            // Clearing the flag releases anything polling _is_connecting.
            _is_connecting = false;
        }

        /// <summary>
        /// Any of the three arguments can be empty: a null text keeps the label, a zero value keeps
        /// the bar, and a null progres refreshes no row. All errors are swallowed.
        /// </summary>
        private void UpdateProgress(string text, int value, savingLogProgress progres)
        {
            try
            {
                // This starts a new connect or token refresh on every progress update and does not
                // wait for it to finish; the label updates below run immediately.
                ConnectExchangeService();
                // Called from the worker thread, so the control updates are marshalled. Invoke
                // blocks the worker until the label, bar and row have been updated.
                if (lbl_progress.InvokeRequired)
                {
                    lbl_progress.Invoke(new MethodInvoker(delegate
                        {
                            if ((text != null))
                            {
                                lbl_progress.Text = text;
                                lbl_progress.Refresh();
                            }
                            if (value > 0)
                            {
                                // The update is skipped when value is 0 or when it reaches Maximum; 0
                                // is also passed by callers that only want to change the text.
                                if ((this.pbar_loading.Maximum > value))
                                    this.pbar_loading.Value = value;
                            }
                            if ((progres != null))
                            {
                                olv_savingprogress.RefreshObject(progres);
                            }
                        }));
                }
                else
                {
                    if ((text != null))
                    {
                        lbl_progress.Text = text;
                        lbl_progress.Refresh();
                    }
                    if (value > 0)
                    {
                        // Example: a folder with 100 headers has Maximum 110, so values 1 through
                        // 100 are applied and a value of 110 would be ignored.
                        if ((this.pbar_loading.Maximum > value))
                            this.pbar_loading.Value = value;
                    }
                    if ((progres != null))
                    {
                        // The row shows saved_message_count and founditems, so it has to be
                        // refreshed after the worker changes those fields.
                        olv_savingprogress.RefreshObject(progres);
                    }
                }
            }
            catch { }
        }

        #endregion

        #region frm button events

        /// <summary>
        /// Runs on a BackgroundWorker thread, so every control access below goes through Invoke
        /// when required. It connects first, then walks MailBoxList in order, and for each mailbox
        /// walks its checked folders and uploads each message header as a contact, appointment,
        /// task or mail item. A cancel request is honoured only between items, folders and
        /// mailboxes, never in the middle of an upload.
        /// </summary>
        private async void worker_MergingTask(object sender, DoWorkEventArgs e)
        {
            #region connecting to Exchange Services
            // An existing service in the access parameters is reused before any sign-in is tried,
            // so a session opened earlier carries over into the run.
            if ((this._ewsmapicls.exservices == null))
            {
                if ((_access_paramiter.exservices != null))
                {
                    _ewsmapicls.exservices = _access_paramiter.exservices;
                }
                else
                {
                    ConnectExchangeService();
                    // ConnectExchangeService is async void and clears _is_connecting when it
                    // finishes, signed in or not. This loop polls that flag once per second.
                    while (_is_connecting)
                    {
                        // DoEvents is called from the worker thread, which owns no windows, while
                        // this thread waits for the flag.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            #endregion
            // The reader gets no callback and is given the progress label.
            _libesedb.callback = null;
            _libesedb.prStatus = lbl_progress;
            // The controls are locked on the UI thread before any mailbox is processed, which also
            // switches the close button into stop mode.
            if ((pbar_loading.InvokeRequired))
            {
                pbar_loading.Invoke(new MethodInvoker(delegate { lock_form_controls(); }));
            }
            else
            {
                lock_form_controls();
            }
            // Clears a cancel request left over from an earlier run, so each run starts without
            // one.
            _cancel = false;
            #region  Processing the selected files of outlook and exchange to migrate them to exchange
            if ((MailBoxList != null))
            {
                // Each mailbox has its own try, so an exception stops only that mailbox, and the
                // loop moves on to the next one.
                foreach (Mailbox user in MailBoxList)
                {
                    try
                    {
                        #region Migrating all the files related to particular users and creating those folders in exchange 
                        if ((_cancel))
                            break;
                        // A fresh progress list is created for each mailbox.
                        progresslog_list = new List<savingLogProgress>();

                        currentmailbox = user.Exchange_Mailbox;
                        // The helper needs the target mailbox before _set_root_folder, which
                        // resolves that mailbox's root on the server.
                        this._ewsmapicls.currentmailbox = currentmailbox;
                        // Mailboxes whose target root folder cannot be set are skipped silently,
                        // and their status is never changed from the value it already had.
                        if (this._ewsmapicls._set_root_folder())
                        #region In Case of Mapping Mailbox Found
                        {
                            // This call marshals to the UI thread to read the tree, so the worker
                            // waits here until the folders are collected.
                            tempMailBoxFolderList = getMailboxFolderByMailbox(user);
                            // A mailbox with no checked folders skips the folder loop and the
                            // Completed status below, so it keeps the status it had, which is
                            // pending after load.
                            if (tempMailBoxFolderList.Count > 0)
                            {
                                foreach (MailboxFolder mbs_folder in tempMailBoxFolderList)
                                {
                                    try
                                    {
                                        // Set for each folder. The list shows it when the folder
                                        // row is added further down.
                                        user.Status = form_refs.StatusProcessing();
                                        if ((_cancel))
                                            break;
                                        // The checkbox is read again when the folder's turn comes,
                                        // so a folder that is unchecked by then is skipped.
                                        if ((mbs_folder.folder_node.Checked))
                                        #region Folder Read of EDB Logic in case of merging and migration
                                        {
                                            try
                                            {
                                                // foldername keeps the unshortened path only when
                                                // there is no service. Otherwise the loop replaces
                                                // it.
                                                string foldername = mbs_folder.folderPath;
                                                int createfolder_level = 0;
                                                // Up to six lookups are made: the first try plus
                                                // five retries, with roughly 10 seconds between
                                                // them. The loop leaves with EWS_CurrentFolder still
                                                // null if none succeed. Every pass looks up the same
                                                // path: the folder's path without its first segment,
                                                // for example "B/C" for "A/B/C".
                                                while (true)
                                                {
                                                    if (this._ewsmapicls.exservices != null)
                                                    {
                                                        // The shortened value is also the one shown in the
                                                        // progress row.
                                                        foldername = RemoveFirstPath(mbs_folder.folderPath);
                                                        this._ewsmapicls.EWS_CurrentFolder = this._ewsmapicls.InitFolderPathID(foldername, mbs_folder.folder_class);
                                                    }
                                                    if ((this._ewsmapicls.EWS_CurrentFolder != null) || (createfolder_level >= 5))
                                                        break;
                                                    createfolder_level++;
                                                    // Each retry sets the service timeout to 800000 ms
                                                    // (800 seconds), lower than the 900000 ms set at
                                                    // sign-in, and the new value stays in effect for
                                                    // later requests.
                                                    this._ewsmapicls.exservices.Timeout = 800000;
                                                    UpdateProgress(form_refs.RetryingFolderText(), 0, null);
                                                    // 9999 ms of sleep plus the progress call gives the
                                                    // roughly 10-second gap between lookups.
                                                    System.Threading.Thread.Sleep(9999);
                                                }
                                                // A folder that was never resolved gets no progress
                                                // row and is left without any message.
                                                if ((this._ewsmapicls.EWS_CurrentFolder != null))
                                                {
                                                    savingLogProgress progresslog = new savingLogProgress();
                                                    progresslog.folder_path = foldername;
                                                    if ((this.lbl_usertype.InvokeRequired))
                                                    {
                                                        this.lbl_usertype.Invoke(new MethodInvoker(delegate
                                                            {
                                                                if ((progresslog != null))
                                                                {
                                                                    // Refreshing the mailbox row makes the processing
                                                                    // status visible, and the new folder row is scrolled
                                                                    // into view.
                                                                    this.olv_choosefiles.RefreshObject(user);
                                                                    this.olv_savingprogress.AddObject(progresslog);
                                                                    this.olv_savingprogress.EnsureModelVisible(progresslog);
                                                                }
                                                            }));
                                                    }
                                                    else if ((progresslog != null))
                                                    {
                                                        this.olv_choosefiles.RefreshObject(user);
                                                        this.olv_savingprogress.AddObject(progresslog);
                                                        this.olv_savingprogress.EnsureModelVisible(progresslog);
                                                    }
                                                    #region Fetching Mail Headers of Particular Folder Data

                                                    // The header list is read after the folder row has
                                                    // been added to the progress list.
                                                    // saved_message_count starts at the total found and
                                                    // is then overwritten with the running counter as
                                                    // each item completes.
                                                    List<MailBoxMessageHeader> hdrlist = _libesedb.getFolderHeaderList(mbs_folder, user);
                                                    progresslog.saved_message_count = hdrlist.Count;
                                                    int total = hdrlist.Count;
                                                    progresslog.founditems = hdrlist.Count;
                                                    #endregion
                                                    #region Migrating Email of Particular User and Folder
                                                    if ((hdrlist.Count > 0))
                                                    {
                                                        if ((this.lbl_usertype.InvokeRequired))
                                                        {
                                                            // The maximum is set 10 above the item count.
                                                            // UpdateProgress sets Value only
                                                            // while it stays below Maximum, so the bar never
                                                            // reports a value at or past its limit.
                                                            this.lbl_usertype.Invoke(new MethodInvoker(delegate { this.pbar_loading.Maximum = hdrlist.Count + 10; }));
                                                        }
                                                        else
                                                        {
                                                            // Example: 250 headers set Maximum to 260, and the
                                                            // bar's Value is reset to 0 when the run ends.
                                                            this.pbar_loading.Maximum = hdrlist.Count + 10;
                                                        }
                                                        // counter restarts at 0 for each folder. It drives
                                                        // the progress bar, the saved count and the demo
                                                        // cap.
                                                        int counter = 0;
                                                        foreach (MailBoxMessageHeader metainfo in hdrlist)
                                                        {
                                                            // result holds the import outcome or an exception
                                                            // message. It stays empty when no item was built or
                                                            // the type matched nothing.
                                                            string result = form_refs.EmptyText();
                                                            int lockwhile_leavelevel = 0;
                                                            string subject = form_refs.EmptyText();

                                                            while (true)
                                                            {
                                                                #region Migrating EDB to EWS
                                                                // Each pass of the retry loop reloads the message
                                                                // data and builds a new MAPI item from it.
                                                                MapiMessage mapiMessage = null; MapiContact mapiContact = null; MapiCalendar mapiAppointment = null; MapiTask mapiTask = null;
                                                                try
                                                                {
                                                                    #region HeaderDataWithContactCalendarAndTask
                                                                    // The loader is chosen by the database version
                                                                    // string: the first branch for either 2007 variant,
                                                                    // the second for 2010, and every other value,
                                                                    // including unknown ones, falls through to the 2013
                                                                    // loader.
                                                                    if (_libesedb.exchange_database_version == form_refs.DatabaseVersion2007() || _libesedb.exchange_database_version == form_refs.DatabaseVersion2007Alt())
                                                                    {
                                                                        // The three loaders take different arguments: the
                                                                        // 2007 loader needs only the header, the 2010 loader
                                                                        // also the folder and mailbox, and the 2013 loader
                                                                        // also the folder.
                                                                        _libesedb.ESELoadESE2007MessageData(metainfo);
                                                                    }
                                                                    else if (_libesedb.exchange_database_version == form_refs.DatabaseVersion2010())
                                                                    {
                                                                        _libesedb.ESELoadESE2010MessageData(metainfo, mbs_folder, user);
                                                                    }
                                                                    else
                                                                    {
                                                                        _libesedb.ESELoadESE2013MessageData(metainfo, mbs_folder);
                                                                    }
                                                                    if (metainfo != null)
                                                                    {
                                                                        subject = metainfo.message_subject;
                                                                        // Classification uses a lowercase substring match on
                                                                        // message_type, checked in the order contact,
                                                                        // appointment, task. Anything that matches none of
                                                                        // these is uploaded as a mail item. A null
                                                                        // message_type throws here, is caught below, and
                                                                        // leaves result empty.
                                                                        if (metainfo.message_type.ToLower().Contains(form_refs.ContactMessageType()))
                                                                        {

                                                                            mapiContact = _libesedb.CreateMapiContact(metainfo);
                                                                            if (mapiContact != null)
                                                                            {
                                                                                // Contacts go to the contact folder whatever folder
                                                                                // is being processed. If that folder is null, the
                                                                                // exception's message becomes the result.
                                                                                result = _ewsmapicls.ImportContactItems(_ewsmapicls.EWS_ContactCurrentFolder.Id, mapiContact);
                                                                                
                                                                            }
                                                                        }
                                                                        else if (metainfo.message_type.ToLower().Contains(form_refs.AppointmentMessageType()))
                                                                        {
                                                                            mapiAppointment = _libesedb.CreateMapiAppointment(metainfo);

                                                                            if (mapiAppointment != null)
                                                                            {
                                                                                // Appointments are imported into the calendar folder
                                                                                // held by the helper, not into the folder resolved
                                                                                // for this pass.
                                                                                result = _ewsmapicls.ImportAppointmentItems(_ewsmapicls.EWS_CalendarCurrentFolder.Id, mapiAppointment);

                                                                            }
                                                                        }
                                                                        else if (metainfo.message_type.ToLower().Contains(form_refs.TaskMessageType()))
                                                                        {
                                                                            mapiTask = _libesedb.CreateMapiTask(metainfo);
                                                                            if (mapiTask != null)
                                                                            {
                                                                                // Tasks are imported into the task folder held by
                                                                                // the helper, independent of the source folder.
                                                                                result = _ewsmapicls.ImportTaskItems(_ewsmapicls.EWS_TaskCurrentFolder.Id, mapiTask);
                                                                                
                                                                            }
                                                                        }
                                                                        else
                                                                        {

                                                                            #region Confirming MessageHeader Contain Only Email No Appointment Task Or Contact
                                                                            mapiMessage = _libesedb.CreateMapiMessage(metainfo);
                                                                            #endregion
                                                                            if (mapiMessage != null)
                                                                            {
                                                                                // Only plain mail goes into the folder resolved for
                                                                                // this source folder.
                                                                                result = _ewsmapicls.ImportMailItems(_ewsmapicls.EWS_CurrentFolder.Id, mapiMessage);

                                                                            }
                                                                        }
                                                                    }
                                                                    #endregion
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // The error is shown in the item's progress line.
                                                                    result = ex.Message;
                                                                }

                                                                #endregion
                                                                #region ErrorLoopEscape
                                                                // The retry loop continues only when the result
                                                                // contains both retry keywords; if either one is
                                                                // missing the item is treated as finished, whether
                                                                // it succeeded or failed. An empty result (no upload
                                                                // happened) or an exception's message therefore
                                                                // ends the loop, and a result that keeps
                                                                // carrying both keywords retries without an upper
                                                                // bound, 10 seconds apart.
                                                                if (!result.ToLower().Contains(form_refs.RetryErrorKeyword1())
                                                                    || !result.ToLower().Contains(form_refs.RetryErrorKeyword2()))
                                                                    break;

                                                                // Counts the retries of this item only. The count is
                                                                // shown in the message and never limits the loop.
                                                                lockwhile_leavelevel++;
                                                                string err = form_refs.RetryAttemptText() + lockwhile_leavelevel.ToString() + System.Environment.NewLine;
                                                                // The error text is split into lines at the
                                                                // separator, for display in the progress label.
                                                                err += result.Replace(form_refs.ErrorLineSeparator(), System.Environment.NewLine);
                                                                // The current counter is passed on, so the bar stays
                                                                // where it was while the item waits.
                                                                UpdateProgress(err, counter, progresslog);
                                                                System.Threading.Thread.Sleep(10000);
                                                                #endregion
                                                            }
                                                            // counter rises whether the import succeeded or
                                                            // failed, so the saved column counts items handled
                                                            // rather than items uploaded.
                                                            counter++;
                                                            progresslog.saved_message_count = counter;
                                                            // subject is still empty when the item was never
                                                            // loaded, and null only when the loaded subject was
                                                            // null. In the null case the counter moves but the
                                                            // label and bar are not updated.
                                                            if ((subject != null))
                                                            {
                                                                // Example: the 7th of 40 items shows the import
                                                                // result, then 7 and 40 between the progress parts,
                                                                // then the subject.
                                                                string processing = result + form_refs.ProgressPart1() + counter.ToString() + form_refs.ProgressPart2() + total.ToString() + form_refs.ProgressPart3() + subject + form_refs.ProgressPart4();
                                                                UpdateProgress(processing, counter, progresslog);
                                                            }

                                                            #region Relasing Memory
                                                            // The loaded message data is dropped once the item
                                                            // is done, so memory does not grow with the size of
                                                            // the folder.
                                                            metainfo.messageInfo = null;
                                                            #endregion
                                                            // The demo limit is checked after counter is
                                                            // incremented, so counter > 29 stops after 30 items
                                                            // in this folder. The counter restarts for every
                                                            // folder, so the limit applies per folder rather
                                                            // than per mailbox.
                                                            if ((_cancel) || ((SoftwareAs == form_refs.DemoEditionName()) && (counter > 29)))
                                                                break;
                                                        }
                                                    }
                                                    #endregion
                                                }
                                            }
                                            catch { }
                                        }
                                        #endregion
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Completed is set even when the run was cancelled or some items
                                // failed, because the errors are swallowed above.
                                user.Status = form_refs.StatusCompleted();
                                // The row refresh is marshalled so that the Completed status
                                // appears on screen.
                                if (this.lbl_usertype.InvokeRequired)
                                {
                                    lbl_usertype.Invoke(new MethodInvoker(delegate
                                        {
                                            this.olv_choosefiles.RefreshObject(user);
                                        }));
                                }
                                else
                                {
                                    this.olv_choosefiles.RefreshObject(user);
                                }
                            }
                        }
                        #endregion
                        #endregion
                    }
                    catch { }
                }
            }
            #endregion
            #region Conversion Performance Logic
            // Unlocking runs after any run, cancelled or not, so the start button is enabled again
            // and the progress bar goes back to 0.
            if ((pbar_loading.InvokeRequired))
            {
                pbar_loading.Invoke(new MethodInvoker(delegate { unlock_form_controls(); }));
            }
            else
            {
                unlock_form_controls();
            }
            #endregion
            #region Escaping From Process in Middle
            // A cancelled run closes the form; a run that finishes shows the completion message.
            if ((_cancel))
            {
                // The form is closed through Invoke because this code runs on the worker thread.
                if ((this.pbar_loading.InvokeRequired))
                {
                    this.pbar_loading.Invoke(new MethodInvoker(delegate { this.close_form(); }));
                }
                else
                {
                    this.close_form();
                }
            }
            #endregion
            #region Process After Completing And Reset
            else
            {

                // The message box is shown from the worker thread with no owner window.
                System.Windows.Forms.MessageBox.Show(form_refs.MigrationCompletedMessage(), form_refs.MessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                
            }
            #endregion
        }

        /// <summary>
        /// Used as an Invoke target, so the form is closed on its own thread.
        /// </summary>
        private void close_form()
        {
            this.Close();
        }

        /// <summary>
        /// The completed text is shown even after a cancel, just before the form closes.
        /// </summary>
        private void unlock_form_controls()
        {
            grp_mailboxes.Enabled = true;
            olv_choosefiles.Refresh();
            pbar_loading.Value = 0;
            btn_close.Text = form_refs.CloseButtonIdleText();
            lbl_progress.Text = form_refs.ProgressCompletedText();
            btn_start.Enabled = true;
        }

        /// <summary>
        /// Disables mapping and start, clears earlier progress rows, and turns the close button
        /// into a stop button for the duration of the run.
        /// </summary>
        private void lock_form_controls()
        {
            // Disabling the mailbox group blocks mapping changes while the worker reads the
            // targets.
            grp_mailboxes.Enabled = false;
            pbar_loading.Value = 0;
            olv_savingprogress.ClearObjects();
            btn_close.Text = form_refs.StopButtonText();
            btn_start.Enabled = false;
        }

        #endregion

        #region usermannual

        /// <summary>
        /// The manual location comes from form_refs and is opened through the shell.
        /// </summary>
        private void btn_usermanual_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(form_refs.UserManualLink());
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion

        #region Defined Methods

        /// <summary>
        /// Folds the 16 GUID bytes into 32 bits by XOR of four words, then formats them. Distinct
        /// results are likely but not guaranteed.
        /// </summary>
        public string GetFormNumber()
        {

            // Example of the folding: words 0x11111111, 0x22222222, 0 and 0 XOR to 0x33333333,
            // which is then formatted with the format string from form_refs.
            byte[] buff = Guid.NewGuid().ToByteArray();
            uint result = BitConverter.ToUInt32(buff, 0) ^
                BitConverter.ToUInt32(buff, 4) ^
                BitConverter.ToUInt32(buff, 8) ^
                BitConverter.ToUInt32(buff, 12);

            return result.ToString(form_refs.FormNumberFormat());

        }

        /// <summary>
        /// Empty segments are skipped, so doubled or trailing backslashes in path2 do not add empty
        /// parts.
        /// </summary>
        private string AppendPath(string path1, string path2)
        {
            // Example: path1 "C:\out" and path2 "a\\b\" split into "a", "", "b" and "", and the
            // result is "C:\out\a\b". A null path2 throws.
            string output = path1;
            string[] sourcesplit = path2.Split('\\');

            foreach (string part in sourcesplit)
            {
                if (!(string.IsNullOrEmpty(part)))
                    output = Path.Combine(output, part);
            }
            return output;
        }

        /// <summary>
        /// Removes the marker strings and the first delimiter-separated segment, then rejoins the
        /// rest with PathSeparator and drops the trailing separator; for example "Top/Inbox/Sub"
        /// becomes "Inbox/Sub". A path with no delimiter is returned with only the markers removed.
        /// </summary>
        private string RemoveFirstPath(string foldername)
        {
            try
            {
                // Markers are removed before splitting, so they never count as the first segment.
                foldername = foldername.Replace(form_refs.FolderPathMarker1(), form_refs.EmptyText());
                foldername = foldername.Replace(form_refs.FolderPathMarker2(), form_refs.EmptyText());
                if (foldername.Contains(form_refs.FolderPathDelimiter()))
                {
                    // Empty entries are dropped. Example: "/A/B" splits into "A" and "B", and the
                    // result is "B".
                    string[] parts = foldername.Split(new string[] { form_refs.FolderPathDelimiter() }, StringSplitOptions.RemoveEmptyEntries);
                    if ((parts.Count() > 0))
                    {
                        string rest = form_refs.EmptyText();
                        int index = 0;
                        foreach (string part in parts)
                        {
                            if ((index > 0))
                            {
                                // Every kept segment gets a trailing separator, and the last one
                                // is removed below.
                                rest = rest + part + form_refs.PathSeparator();
                            }
                            index++;
                        }
                        foldername = rest;
                        try
                        {
                            // When every segment after the first was empty, rest is "" and
                            // Substring throws; the catch returns the empty path unchanged.
                            if ((foldername.Substring(foldername.Length - 1, 1) == form_refs.PathSeparator()))
                            {
                                foldername = foldername.Substring(0, foldername.Length - 1);
                            }
                        }
                        catch { }
                    }
                }
            }
            catch
            {
            }
            // If the outer catch ran, the value returned is whatever foldername held when the
            // exception was thrown. For example, a null input returns null.
            return foldername;
        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// components holds the image list created in InitializeComponent. The list views and
        /// labels are released through the form's control tree in base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the Load, Click and KeyPress handlers. Every
        /// caption, control name, resource key and column aspect name comes from form_refs. Both
        /// lists are virtual FastObjectListViews whose columns bind to model properties by
        /// AspectName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365ExportOption));
            this.img_list = new System.Windows.Forms.ImageList(this.components);
            this.lbl_connection_caption = new System.Windows.Forms.Label();
            this.lbl_connectionstatus = new System.Windows.Forms.Label();
            this.grp_mailboxes = new System.Windows.Forms.GroupBox();
            this.lbl_mapping_hint = new System.Windows.Forms.Label();
            this.olv_choosefiles = new BrightIdeasSoftware.FastObjectListView();
            this.olvcol_mailbox = new BrightIdeasSoftware.OLVColumn();
            this.olvcol_exchange_mailbox = new BrightIdeasSoftware.OLVColumn();
            this.olvcol_status = new BrightIdeasSoftware.OLVColumn();
            this.lbl_usertype = new System.Windows.Forms.Label();
            this.lbl_usertype_caption = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_start = new System.Windows.Forms.Button();
            this.lbl_progress_caption = new System.Windows.Forms.Label();
            this.grp_progress = new System.Windows.Forms.GroupBox();
            this.olv_savingprogress = new BrightIdeasSoftware.FastObjectListView();
            this.olvcol_folderpath = new BrightIdeasSoftware.OLVColumn();
            this.olvcol_founditems = new BrightIdeasSoftware.OLVColumn();
            this.olvcol_saveditems = new BrightIdeasSoftware.OLVColumn();
            this.pbar_loading = new System.Windows.Forms.ProgressBar();
            this.lbl_progress = new System.Windows.Forms.Label();
            this.pnl_separator = new System.Windows.Forms.Panel();
            this.grp_help = new System.Windows.Forms.GroupBox();
            this.btn_usermanual = new System.Windows.Forms.Button();
            this.lbl_help_note = new System.Windows.Forms.Label();
            this.lbl_loginstatus = new System.Windows.Forms.Label();
            this.grp_mailboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv_choosefiles)).BeginInit();
            this.grp_progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv_savingprogress)).BeginInit();
            this.grp_help.SuspendLayout();
            this.SuspendLayout();
            // 
            // img_list
            // 
            this.img_list.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(form_refs.ImageStreamKey())));
            this.img_list.TransparentColor = System.Drawing.Color.Transparent;
            this.img_list.Images.SetKeyName(0, form_refs.ImageKey00());
            this.img_list.Images.SetKeyName(1, form_refs.ImageKey01());
            this.img_list.Images.SetKeyName(2, form_refs.ImageKey02());
            this.img_list.Images.SetKeyName(3, form_refs.ImageKey03());
            this.img_list.Images.SetKeyName(4, form_refs.ImageKey04());
            this.img_list.Images.SetKeyName(5, form_refs.ImageKey05());
            this.img_list.Images.SetKeyName(6, form_refs.ImageKey06());
            this.img_list.Images.SetKeyName(7, form_refs.ImageKey07());
            this.img_list.Images.SetKeyName(8, form_refs.ImageKey08());
            this.img_list.Images.SetKeyName(9, form_refs.ImageKey09());
            this.img_list.Images.SetKeyName(10, form_refs.ImageKey10());
            // 
            // lbl_connection_caption
            // 
            this.lbl_connection_caption.AutoSize = true;
            this.lbl_connection_caption.Font = new System.Drawing.Font(form_refs.FontName(), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_connection_caption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_connection_caption.Location = new System.Drawing.Point(311, 29);
            this.lbl_connection_caption.Name = form_refs.ConnectionCaptionLabelName();
            this.lbl_connection_caption.Size = new System.Drawing.Size(110, 13);
            this.lbl_connection_caption.TabIndex = 3;
            this.lbl_connection_caption.Text = form_refs.ConnectionCaptionText();
            // 
            // lbl_connectionstatus
            // 
            this.lbl_connectionstatus.AutoSize = true;
            this.lbl_connectionstatus.Font = new System.Drawing.Font(form_refs.FontName(), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_connectionstatus.ForeColor = System.Drawing.Color.Green;
            this.lbl_connectionstatus.Location = new System.Drawing.Point(437, 29);
            this.lbl_connectionstatus.Name = form_refs.ConnectionStatusLabelName();
            this.lbl_connectionstatus.Size = new System.Drawing.Size(92, 13);
            this.lbl_connectionstatus.TabIndex = 4;
            this.lbl_connectionstatus.Text = form_refs.ConnectionStatusText();
            // 
            // grp_mailboxes
            // 
            this.grp_mailboxes.Controls.Add(this.lbl_mapping_hint);
            this.grp_mailboxes.Controls.Add(this.olv_choosefiles);
            this.grp_mailboxes.Location = new System.Drawing.Point(5, 81);
            this.grp_mailboxes.Name = form_refs.MailboxGroupName();
            this.grp_mailboxes.Size = new System.Drawing.Size(617, 196);
            this.grp_mailboxes.TabIndex = 0;
            this.grp_mailboxes.TabStop = false;
            this.grp_mailboxes.Text = form_refs.MailboxGroupText();
            this.grp_mailboxes.Enter += new System.EventHandler(this.grp_mailboxes_Enter);
            // 
            // lbl_mapping_hint
            // 
            this.lbl_mapping_hint.AutoSize = true;
            this.lbl_mapping_hint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbl_mapping_hint.Location = new System.Drawing.Point(8, 171);
            this.lbl_mapping_hint.Name = form_refs.MappingHintLabelName();
            this.lbl_mapping_hint.Size = new System.Drawing.Size(237, 13);
            this.lbl_mapping_hint.TabIndex = 5;
            this.lbl_mapping_hint.Text = form_refs.MappingHintText();
            this.lbl_mapping_hint.Click += new System.EventHandler(this.lbl_mapping_hint_Click);
            // 
            // olv_choosefiles
            // 
            this.olv_choosefiles.AllColumns.Add(this.olvcol_mailbox);
            this.olv_choosefiles.AllColumns.Add(this.olvcol_exchange_mailbox);
            this.olv_choosefiles.AllColumns.Add(this.olvcol_status);
            this.olv_choosefiles.AllowColumnReorder = true;
            this.olv_choosefiles.AllowDrop = true;
            this.olv_choosefiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olv_choosefiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcol_mailbox,
            this.olvcol_exchange_mailbox,
            this.olvcol_status});
            this.olv_choosefiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.olv_choosefiles.FullRowSelect = true;
            this.olv_choosefiles.GridLines = true;
            this.olv_choosefiles.HeaderWordWrap = true;
            this.olv_choosefiles.HideSelection = false;
            this.olv_choosefiles.IncludeColumnHeadersInCopy = true;
            this.olv_choosefiles.Location = new System.Drawing.Point(7, 23);
            this.olv_choosefiles.Name = form_refs.MailboxListName();
            this.olv_choosefiles.RowHeight = 20;
            this.olv_choosefiles.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.olv_choosefiles.ShowGroups = false;
            this.olv_choosefiles.ShowImagesOnSubItems = true;
            this.olv_choosefiles.Size = new System.Drawing.Size(604, 136);
            this.olv_choosefiles.TabIndex = 4;
            this.olv_choosefiles.UseCompatibleStateImageBehavior = false;
            this.olv_choosefiles.UseSubItemCheckBoxes = true;
            this.olv_choosefiles.View = System.Windows.Forms.View.Details;
            this.olv_choosefiles.VirtualMode = true;
            this.olv_choosefiles.SelectedIndexChanged += new System.EventHandler(this.olv_choosefiles_SelectedIndexChanged);
            this.olv_choosefiles.Click += new System.EventHandler(this.olv_choosefiles_Click);
            this.olv_choosefiles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.olv_choosefiles_KeyPress);
            // 
            // olvcol_mailbox
            // 
            this.olvcol_mailbox.AspectName = form_refs.MailboxNameAspect();
            this.olvcol_mailbox.CellPadding = null;
            this.olvcol_mailbox.Text = form_refs.MailboxNameHeader();
            this.olvcol_mailbox.Width = 215;
            // 
            // olvcol_exchange_mailbox
            // 
            this.olvcol_exchange_mailbox.AspectName = form_refs.ExchangeMailboxAspect();
            this.olvcol_exchange_mailbox.CellPadding = null;
            this.olvcol_exchange_mailbox.Text = form_refs.ExchangeMailboxHeader();
            this.olvcol_exchange_mailbox.Width = 189;
            // 
            // olvcol_status
            // 
            this.olvcol_status.AspectName = form_refs.StatusColumnText();
            this.olvcol_status.CellPadding = null;
            this.olvcol_status.Text = form_refs.StatusColumnText();
            this.olvcol_status.Width = 64;
            // 
            // lbl_usertype
            // 
            this.lbl_usertype.AutoSize = true;
            this.lbl_usertype.Font = new System.Drawing.Font(form_refs.FontName(), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_usertype.ForeColor = System.Drawing.Color.Green;
            this.lbl_usertype.Location = new System.Drawing.Point(179, 29);
            this.lbl_usertype.Name = form_refs.UserTypeLabelName();
            this.lbl_usertype.Size = new System.Drawing.Size(33, 13);
            this.lbl_usertype.TabIndex = 25;
            this.lbl_usertype.Text = form_refs.UserTypeText();
            // 
            // lbl_usertype_caption
            // 
            this.lbl_usertype_caption.AutoSize = true;
            this.lbl_usertype_caption.Font = new System.Drawing.Font(form_refs.FontName(), 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_usertype_caption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_usertype_caption.Location = new System.Drawing.Point(12, 29);
            this.lbl_usertype_caption.Name = form_refs.UserTypeCaptionLabelName();
            this.lbl_usertype_caption.Size = new System.Drawing.Size(161, 13);
            this.lbl_usertype_caption.TabIndex = 24;
            this.lbl_usertype_caption.Text = form_refs.UserTypeCaptionText();
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.Color.Gray;
            this.btn_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_close.ForeColor = System.Drawing.Color.White;
            this.btn_close.Location = new System.Drawing.Point(330, 578);
            this.btn_close.Name = form_refs.CloseButtonName();
            this.btn_close.Size = new System.Drawing.Size(104, 35);
            this.btn_close.TabIndex = 29;
            this.btn_close.Text = form_refs.CloseButtonText();
            this.btn_close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_start
            // 
            this.btn_start.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
            this.btn_start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_start.ForeColor = System.Drawing.Color.White;
            this.btn_start.Location = new System.Drawing.Point(167, 578);
            this.btn_start.Name = form_refs.StartButtonName();
            this.btn_start.Size = new System.Drawing.Size(158, 35);
            this.btn_start.TabIndex = 28;
            this.btn_start.Text = form_refs.StartButtonText();
            this.btn_start.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_start.UseVisualStyleBackColor = false;
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            // 
            // lbl_progress_caption
            // 
            this.lbl_progress_caption.AutoSize = true;
            this.lbl_progress_caption.Location = new System.Drawing.Point(9, 361);
            this.lbl_progress_caption.Name = form_refs.ProgressCaptionLabelName();
            this.lbl_progress_caption.Size = new System.Drawing.Size(119, 13);
            this.lbl_progress_caption.TabIndex = 27;
            this.lbl_progress_caption.Text = form_refs.ProgressCaptionText();
            // 
            // grp_progress
            // 
            this.grp_progress.Controls.Add(this.olv_savingprogress);
            this.grp_progress.Controls.Add(this.pbar_loading);
            this.grp_progress.Controls.Add(this.lbl_progress);
            this.grp_progress.ForeColor = System.Drawing.Color.Gray;
            this.grp_progress.Location = new System.Drawing.Point(12, 377);
            this.grp_progress.Name = form_refs.ProgressGroupName();
            this.grp_progress.Size = new System.Drawing.Size(610, 193);
            this.grp_progress.TabIndex = 26;
            this.grp_progress.TabStop = false;
            // 
            // olv_savingprogress
            // 
            this.olv_savingprogress.AllColumns.Add(this.olvcol_folderpath);
            this.olv_savingprogress.AllColumns.Add(this.olvcol_founditems);
            this.olv_savingprogress.AllColumns.Add(this.olvcol_saveditems);
            this.olv_savingprogress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olv_savingprogress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcol_folderpath,
            this.olvcol_founditems,
            this.olvcol_saveditems});
            this.olv_savingprogress.Cursor = System.Windows.Forms.Cursors.Default;
            this.olv_savingprogress.FullRowSelect = true;
            this.olv_savingprogress.GridLines = true;
            this.olv_savingprogress.HideSelection = false;
            this.olv_savingprogress.Location = new System.Drawing.Point(6, 19);
            this.olv_savingprogress.Name = form_refs.SavingProgressListName();
            this.olv_savingprogress.ShowGroups = false;
            this.olv_savingprogress.Size = new System.Drawing.Size(598, 128);
            this.olv_savingprogress.TabIndex = 10;
            this.olv_savingprogress.UseCompatibleStateImageBehavior = false;
            this.olv_savingprogress.View = System.Windows.Forms.View.Details;
            this.olv_savingprogress.VirtualMode = true;
            // 
            // olvcol_folderpath
            // 
            this.olvcol_folderpath.AspectName = form_refs.FolderPathAspect();
            this.olvcol_folderpath.CellPadding = null;
            this.olvcol_folderpath.FillsFreeSpace = true;
            this.olvcol_folderpath.MinimumWidth = 260;
            this.olvcol_folderpath.Text = form_refs.FolderPathHeader();
            this.olvcol_folderpath.Width = 352;
            // 
            // olvcol_founditems
            // 
            this.olvcol_founditems.AspectName = form_refs.FoundItemsAspect();
            this.olvcol_founditems.CellPadding = null;
            this.olvcol_founditems.Text = form_refs.FoundItemsHeader();
            this.olvcol_founditems.Width = 87;
            // 
            // olvcol_saveditems
            // 
            this.olvcol_saveditems.AspectName = form_refs.SavedItemsAspect();
            this.olvcol_saveditems.CellPadding = null;
            this.olvcol_saveditems.Text = form_refs.SavedItemsHeader();
            this.olvcol_saveditems.Width = 90;
            // 
            // pbar_loading
            // 
            this.pbar_loading.Location = new System.Drawing.Point(6, 153);
            this.pbar_loading.Name = form_refs.ProgressBarName();
            this.pbar_loading.Size = new System.Drawing.Size(598, 9);
            this.pbar_loading.TabIndex = 1;
            // 
            // lbl_progress
            // 
            this.lbl_progress.AutoSize = true;
            this.lbl_progress.Location = new System.Drawing.Point(7, 172);
            this.lbl_progress.Name = form_refs.ProgressLabelName();
            this.lbl_progress.Size = new System.Drawing.Size(67, 13);
            this.lbl_progress.TabIndex = 0;
            this.lbl_progress.Text = form_refs.ProgressLabelText();
            // 
            // pnl_separator
            // 
            this.pnl_separator.BackColor = System.Drawing.Color.Chocolate;
            this.pnl_separator.Location = new System.Drawing.Point(4, 63);
            this.pnl_separator.Name = form_refs.SeparatorPanelName();
            this.pnl_separator.Size = new System.Drawing.Size(621, 1);
            this.pnl_separator.TabIndex = 30;
            // 
            // grp_help
            // 
            this.grp_help.Controls.Add(this.btn_usermanual);
            this.grp_help.Controls.Add(this.lbl_help_note);
            this.grp_help.Controls.Add(this.lbl_loginstatus);
            this.grp_help.Location = new System.Drawing.Point(5, 283);
            this.grp_help.Name = form_refs.HelpGroupName();
            this.grp_help.Size = new System.Drawing.Size(617, 62);
            this.grp_help.TabIndex = 89;
            this.grp_help.TabStop = false;
            // 
            // btn_usermanual
            // 
            this.btn_usermanual.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btn_usermanual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_usermanual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_usermanual.Location = new System.Drawing.Point(538, 13);
            this.btn_usermanual.Name = form_refs.UserManualButtonName();
            this.btn_usermanual.Size = new System.Drawing.Size(74, 24);
            this.btn_usermanual.TabIndex = 84;
            this.btn_usermanual.Text = form_refs.UserManualButtonText();
            this.btn_usermanual.UseVisualStyleBackColor = true;
            this.btn_usermanual.Click += new System.EventHandler(this.btn_usermanual_Click);
            // 
            // lbl_help_note
            // 
            this.lbl_help_note.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_help_note.AutoSize = true;
            this.lbl_help_note.BackColor = System.Drawing.Color.Transparent;
            this.lbl_help_note.Font = new System.Drawing.Font(form_refs.FontName(), 9.25F);
            this.lbl_help_note.ForeColor = System.Drawing.Color.IndianRed;
            this.lbl_help_note.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_help_note.Location = new System.Drawing.Point(6, 16);
            this.lbl_help_note.Name = form_refs.HelpNoteLabelName();
            this.lbl_help_note.Size = new System.Drawing.Size(528, 16);
            this.lbl_help_note.TabIndex = 83;
            this.lbl_help_note.Text = form_refs.HelpNoteText();
            // 
            // lbl_loginstatus
            // 
            this.lbl_loginstatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_loginstatus.AutoSize = true;
            this.lbl_loginstatus.BackColor = System.Drawing.Color.Transparent;
            this.lbl_loginstatus.Font = new System.Drawing.Font(form_refs.FontName(), 9.25F);
            this.lbl_loginstatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lbl_loginstatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_loginstatus.Location = new System.Drawing.Point(8, 41);
            this.lbl_loginstatus.Name = form_refs.LoginStatusLabelName();
            this.lbl_loginstatus.Size = new System.Drawing.Size(111, 16);
            this.lbl_loginstatus.TabIndex = 82;
            this.lbl_loginstatus.Text = form_refs.LoginStatusText();
            // 
            // Office365ExportOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(628, 625);
            this.Controls.Add(this.grp_help);
            this.Controls.Add(this.pnl_separator);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_start);
            this.Controls.Add(this.lbl_progress_caption);
            this.Controls.Add(this.grp_progress);
            this.Controls.Add(this.lbl_usertype);
            this.Controls.Add(this.lbl_usertype_caption);
            this.Controls.Add(this.lbl_connectionstatus);
            this.Controls.Add(this.lbl_connection_caption);
            this.Controls.Add(this.grp_mailboxes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(form_refs.IconResourceKey())));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = form_refs.FormName();
            this.Text = form_refs.FormTitle();
            this.Load += new System.EventHandler(this.Office365ExportOption_Load);
            this.grp_mailboxes.ResumeLayout(false);
            this.grp_mailboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv_choosefiles)).EndInit();
            this.grp_progress.ResumeLayout(false);
            this.grp_progress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olv_savingprogress)).EndInit();
            this.grp_help.ResumeLayout(false);
            this.grp_help.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns the image list, so disposing the form also releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_connection_caption;
        private System.Windows.Forms.Label lbl_connectionstatus;
        private System.Windows.Forms.ImageList img_list;
        private System.Windows.Forms.GroupBox grp_mailboxes;
        /// <summary>
        /// The mapping code reads columns 0 and 1 of this list, so its column order matters.
        /// </summary>
        private BrightIdeasSoftware.FastObjectListView olv_choosefiles;
        private BrightIdeasSoftware.OLVColumn olvcol_mailbox;
        private BrightIdeasSoftware.OLVColumn olvcol_exchange_mailbox;
        private BrightIdeasSoftware.OLVColumn olvcol_status;
        /// <summary>
        /// Besides showing the user type, this label serves the worker as the control for
        /// InvokeRequired checks and Invoke calls.
        /// </summary>
        private System.Windows.Forms.Label lbl_usertype;
        private System.Windows.Forms.Label lbl_usertype_caption;
        private System.Windows.Forms.Label lbl_mapping_hint;
        /// <summary>
        /// Its text doubles as the run-state flag checked in btn_close_Click.
        /// </summary>
        private System.Windows.Forms.Button btn_close;
        /// <summary>
        /// Its text is checked in btn_start_Click, and its Enabled state is switched by
        /// lock_form_controls and unlock_form_controls.
        /// </summary>
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.Label lbl_progress_caption;
        private System.Windows.Forms.GroupBox grp_progress;
        /// <summary>
        /// Shows one row per resolved folder with the found and saved counts. It is cleared at the
        /// start of each run.
        /// </summary>
        private BrightIdeasSoftware.FastObjectListView olv_savingprogress;
        private BrightIdeasSoftware.OLVColumn olvcol_folderpath;
        private BrightIdeasSoftware.OLVColumn olvcol_founditems;
        private BrightIdeasSoftware.OLVColumn olvcol_saveditems;
        /// <summary>
        /// Also used by the worker and by getMailboxFolderByMailbox as the control that marshals
        /// calls onto the UI thread.
        /// </summary>
        private System.Windows.Forms.ProgressBar pbar_loading;
        /// <summary>
        /// Written through UpdateProgress and handed to the database reader as its status label.
        /// </summary>
        private System.Windows.Forms.Label lbl_progress;
        private System.Windows.Forms.Panel pnl_separator;
        private System.Windows.Forms.GroupBox grp_help;
        private System.Windows.Forms.Button btn_usermanual;
        private System.Windows.Forms.Label lbl_help_note;
        /// <summary>
        /// Written by both connect methods, showing connecting, connected or error text, followed
        /// by the session-expiry summary.
        /// </summary>
        private System.Windows.Forms.Label lbl_loginstatus;

        #endregion
    }
}
