/*
 * Uploads items read from an Exchange database into folders on an IMAP server, one mailbox after
 * another, from a WinForms dialog. The load handler fills the mailbox list. The migrate button
 * starts a BackgroundWorker whose DoWork does the rest: it collects each mailbox's checked
 * folders, recreates each folder path on the server, and loads each item through the libesedb
 * instance. Each item becomes a MapiMessage, is written to a temporary EML file and is appended to
 * the IMAP client's current folder. Control updates go back to the UI thread through Invoke. The
 * cancel button stops a run through the shared run flag, which the worker checks before each
 * mailbox and folder and after each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using dramezo;
using vsoftware_comman_api;
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using Aspose.Email.Storage.Pst;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Runtime;

namespace SelroVan
{
    public partial class GMailMigrator : Form
    {
        /// <summary>
        /// When this equals a.ch.ayf(), the worker uploads at most 30 items per folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        public Product pd { get; set; }
        public string SERVER { get; set; }
        public Lisense lc { get; set; }
        public bool connecting_thread { get; set; }

        PersonalStorage sourceStore;
        PersonalStorage newpst;
        /// <summary>
        /// Destination for the folder being uploaded. The worker sets it for each source folder,
        /// and it is null when the folder could not be created or selected.
        /// </summary>
        ImapFolderInfo destinationfolder;
        FolderInfo sourceFolderinfo;

        /// <summary>
        /// Every folder lookup, creation, selection, subscription and upload in this form goes
        /// through this client, so it must be connected before a run starts.
        /// </summary>
        public ImapClient imapclientservices { get; set; } = null;

        public string defaultusername { get; set; }
        public string usertype { get; set; }

        public List<string> EWS_MailBoxList { get; set; }
        /// <summary>
        /// True means a stop was requested. The cancel button sets it during a run, and the worker
        /// clears it at the start of each run.
        /// </summary>
        private bool run = false;
        public System.Windows.Forms.TreeView treeView { get; set; }
        private string temp_path;
        string destinationstorename;
        /// <summary>
        /// Prefix for the temporary EML file names built in AppendMessage(MapiMessage).
        /// </summary>
        public string tempPath { get { return this.temp_path; } set { this.temp_path = value; } }
        public string DestinationStoreName { get { return this.destinationstorename; } set { this.destinationstorename = value; } }
        string edbfilepath;
        /// <summary>
        /// Text removed from a tree node's FullPath when a folder path is first derived for the
        /// server.
        /// </summary>
        public string EDBFilePath { get { return this.edbfilepath; } set { this.edbfilepath = value; } }
        string formTitle;
        /// <summary>
        /// Fallback source for CreateDestinationFolderPath. While it is null, that fallback finds
        /// nothing.
        /// </summary>
        ImapFolderInfoCollection destinationstorefolderinfocollection;
        string defaultFolderName = a.ch.aob();
        private List<Mailbox> MailBoxListdata;
        /// <summary>
        /// Mailboxes shown in listView_mailbox and migrated in list order. It must be set before
        /// the form loads, because the load handler enumerates it.
        /// </summary>
        public List<Mailbox> MailBoxList { get { return this.MailBoxListdata; } set { this.MailBoxListdata = value; } }
        private List<MailboxFolder> MailBoxFolderListdata;
        /// <summary>
        /// Shared folder list. AssignExchnageMailBoxID replaces it with a mailbox's FolderList when
        /// that list is non-null; otherwise the previous list stays and is filtered by mailbox_id.
        /// </summary>
        public List<MailboxFolder> MailBoxFolderList { get { return this.MailBoxFolderListdata; } set { this.MailBoxFolderListdata = value; } }
        /// <summary>
        /// Checked folders of the mailbox currently being migrated.
        /// </summary>
        public List<MailboxFolder> tempMailBoxFolderList;
        /// <summary>
        /// Flat list of tree nodes that IsFolderSelected searches by FullPath.
        /// </summary>
        List<TreeNode> treenodelist = new List<TreeNode>();
        libesedb _libesedb_ = null;
        /// <summary>
        /// Reads folder headers and item data. Its exchange_database_version decides which loader
        /// the worker calls for each item.
        /// </summary>
        public libesedb _libesedb { get { return this._libesedb_; } set { this._libesedb_ = value; } }
        public List<string> ExchangeMailBoxList { get; set; } = null;

        private List<savingLogProgress> slplist = new List<savingLogProgress>();

        private string em_exchange_url = a.ch.ald();
        private string em_exchange_id = a.ch.ald();
        private string em_exchange_mailbox = a.ch.ald();
        private string em_exchange_pass = a.ch.ald();
        private string em_exchange_ad = a.ch.ald();
        private string em_output_path = a.ch.bgu();

        /// <summary>
        /// Set to the Exchange_Mailbox value of each mailbox as the worker reaches it.
        /// </summary>
        private string exchangePath = a.ch.ald();
        /// <summary>
        /// Shared between passes of the folder-creation retry loop. The loop sets it after a
        /// failure, and each new call clears it.
        /// </summary>
        private bool folder_start = false;

        public GMailMigrator()
        {
            InitializeComponent();
        }
        private void GMailMigrator_Load(object sender, EventArgs e)
        {
            // pd must be set before the form loads, or this line throws.
            formTitle = pd.pd_title;

            // Every mailbox starts with the default user as its Exchange mailbox and with the
            // a.ch.bgv() status before it is shown.
            foreach(var item in MailBoxList)
            {
                item.Exchange_Mailbox = defaultusername;
                item.Status = a.ch.bgv();
            }
            listView_mailbox.AddObjects(MailBoxList);
        }
        /// <summary>
        /// Appends every descendant of Node depth-first, each parent before its children, but not
        /// Node itself. For a root with child A, which has child B, the list gets A and then B.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode tn in Node.Nodes)
            {
                Nodes.Add(tn);
                BuildTreeNodeList(Nodes, tn);
            }
        }
        /// <summary>
        /// The first node whose FullPath matches decides the result, so a later duplicate path is
        /// never checked. A path that matches no node gives false.
        /// </summary>
        private bool IsFolderSelected(string folderpath)
        {
            bool retVal = false;
            foreach (var item in treenodelist)
            {
                if (item.FullPath == folderpath)
                {
                    if (item.Checked)
                    {
                        retVal = true;
                        break;
                    }
                    else
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // During a run, Cancel stops the upload; the run then closes the dialog itself.
            if (!migrate_btn.Enabled)
            {
                run = true;
                return;
            }
            // Without a running upload, Cancel closes the dialog straight away.
            this.Close();
        }
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private bool IsValidEmail(string email)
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
        /// Creates each level of folder_path on the server from the top down and returns the
        /// deepest folder's info, or null when creation keeps failing. pt_type is not read here.
        /// </summary>
        private ImapFolderInfo CreateDestinationFolderPath_BeforeExchnage(string folder_path, string pt_type)
        {
            try
            {
                int loopcount = 0;
                folder_start = false;
                // Done once before the loop, so a retry does not apply it again.
                folder_path = folder_path.Replace(a.ch.bgw(), a.ch.aob());
                ImapFolderInfo retvalFolder = null;
                String imapFolderPath = a.ch.ald();
                bool retry = true;
                // Each retry rebuilds imapFolderPath from scratch. A failure on any part sets
                // folder_start, and the next pass puts the a.ch.bgx() prefix in front, once.
                // folder_start is cleared for each new path. loopcount allows at most six
                // retries; a failure after that gives null.
                while (retry)
                {
                    retry = false;
                    if (folder_start && !folder_path.StartsWith(a.ch.bgx()))
                    {
                        folder_path = a.ch.bgx() + folder_path;
                    }
                    folder_path = folder_path.Replace(a.ch.anm(), a.ch.aym());
                    // These strings are removed on every pass. The retry prefix added above is not
                    // among them, so it stays in place.
                    folder_path = folder_path.Replace(a.ch.bgy(), a.ch.ald());
                    folder_path = folder_path.Replace(a.ch.bgz(), a.ch.ald());

                    imapFolderPath = a.ch.ald();
                    try
                    {
                        // Separators at the start or end, or doubled separators, give no empty
                        // parts because of RemoveEmptyEntries. Parts A, B and C with a "/"
                        // delimiter are checked as "A", "A/B" and "A/B/C", so each parent exists
                        // before its child.
                        foreach (string namepart in folder_path.Split(new string[] { a.ch.anl(), a.ch.anm() }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(namepart))
                                {
                                    imapFolderPath = imapFolderPath + namepart;
                                    if (!imapclientservices.ExistFolder(imapFolderPath))
                                    {
                                        imapclientservices.CreateFolder(imapFolderPath);
                                    }
                                    // The server's own delimiter joins the levels, whatever
                                    // separator the source path used.
                                    imapFolderPath = imapFolderPath + imapclientservices.Delimiter;
                                }

                            }
                            catch (Exception)
                            {
                                if (loopcount <= 5)
                                {
                                    loopcount = loopcount + 1;
                                    folder_start = true;
                                    retry = true;
                                    break;
                                }
                                return null;
                            }
                        }
                    }
                    catch
                    {
                        // An exception outside the per-part handler ends the loop. The path built
                        // up to that point is then used.
                        break;
                    }
                }

                // Each part added a delimiter after itself, so the last character is dropped. This
                // assumes a one-character delimiter. If no part was added, imapFolderPath is empty,
                // Substring throws and the outer catch returns null.
                folder_path = imapFolderPath.Substring(0, imapFolderPath.Length - 1);

                // The loop normally leaves the full path created, so this usually only fetches its
                // info.
                if (imapclientservices.ExistFolder(folder_path))
                {
                    retvalFolder = imapclientservices.GetFolderInfo(folder_path);
                }
                else
                {
                    imapclientservices.CreateFolder(folder_path);
                    retvalFolder = imapclientservices.GetFolderInfo(folder_path);
                }
                return retvalFolder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps the creation step. If creation gives null or throws, the first folder in
        /// destinationstorefolderinfocollection named a.ch.aob() is used instead. The result is
        /// null if there is no such folder or no collection.
        /// </summary>
        private ImapFolderInfo CreateDestinationFolderPath(string folder_path, string pt_type)
        {
            ImapFolderInfo retvalFolder = null;
            try
            {
                retvalFolder = CreateDestinationFolderPath_BeforeExchnage(folder_path, pt_type);
                if (retvalFolder == null && destinationstorefolderinfocollection != null)
                {
                    foreach (ImapFolderInfo item in destinationstorefolderinfocollection)
                    {
                        if (item.Name == a.ch.aob())
                        {
                            retvalFolder = item;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (destinationstorefolderinfocollection != null)
                {
                    foreach (ImapFolderInfo item in destinationstorefolderinfocollection)
                    {
                        if (item.Name == a.ch.aob())
                        {
                            retvalFolder = item;
                            break;
                        }
                    }
                }
            }
            return retvalFolder;
        }
        /// <summary>
        /// Each click starts a fresh worker with only a DoWork handler. DoWork itself marshals its
        /// UI changes with Invoke, since no progress or completion handlers are attached.
        /// </summary>
        private void pst_dec_btn_Click(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker back_migratordata = new BackgroundWorker();
                back_migratordata.DoWork += new DoWorkEventHandler(Back_migratordata_DoWork);
                back_migratordata.RunWorkerAsync();
            }
            catch (Exception)
            {

            }
        }

        private void Back_migratordata_DoWork(object sender, DoWorkEventArgs e)
        {
            // prStatus hands the status label to the libesedb instance.
            _libesedb.callback = null;
            _libesedb.prStatus = status_lbl;
            // On the worker thread InvokeRequired is normally true, so the Invoke branch runs.
            // Each else branch in this method repeats the matching UI-thread helper's body.
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(new MethodInvoker(delegate { Back_migratordata_DoWork_Invork(); }));
            }
            else
            {
                progressBar.Value = 0;
                listOutlookProgress.ClearObjects();
                btn_cancel.Text = a.ch.bha();
                migrate_btn.Enabled = false;
            }

            // Clears any stop request left from before, so the new run is not stopped at once.
            run = false;
            if (MailBoxList != null)
            {
                foreach (var migratortreenode in MailBoxList)
                {
                    // After a stop, the remaining mailboxes are passed over without work.
                    if (!run)
                    {
                        slplist = new List<savingLogProgress>();
                        temp_path = tempPath;
                        exchangePath = migratortreenode.Exchange_Mailbox;
                        // Filtering runs on the UI thread and Invoke waits for it, so the list is
                        // complete when it returns here.
                        tempMailBoxFolderList = AssignExchnageMailBoxID(migratortreenode);
                        // A mailbox with no checked folders keeps its status and its row is not
                        // refreshed.
                        if (tempMailBoxFolderList.Count > 0)
                        {
                            foreach (var MailBoxFolder in tempMailBoxFolderList)
                            {
                                // The row is redrawn when its progress line is added, so this
                                // status shows while that mailbox's folders are uploaded.
                                migratortreenode.Status = a.ch.bhb();
                                if (run)
                                    break;
                                // Checked is read again at upload time, so a folder unchecked
                                // since the list was built is skipped.
                                if (MailBoxFolder.folder_node.Checked == true)
                                {
                                    try
                                    {
                                        string folderPath = MailBoxFolder.folderPath;
                                        destinationfolder = CreateDestinationFolderPath(folderPath, a.ch.ald());
                                        try
                                        {
                                            //Select the folder where the message will be appended  
                                            imapclientservices.SelectFolder(destinationfolder.Name);
                                            //Subscribe a target destination folder  
                                            imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                        }
                                        catch (Exception)
                                        {
                                            // A folder that cannot be selected gets no items, so
                                            // none go to the folder selected before it.
                                            destinationfolder = null;
                                        }
                                        // Each uploaded folder gets its own progress row in
                                        // listOutlookProgress.
                                        if (destinationfolder != null)
                                        {
                                            var exchangeData = new savingLogProgress();
                                            exchangeData.folder_path = folderPath;
                                            if (listOutlookProgress.InvokeRequired)
                                            {
                                                listOutlookProgress.Invoke(new MethodInvoker(delegate
                                                {
                                                    Back_migratordata_DoWork_Invork_listOutlookProgress(migratortreenode, exchangeData);
                                                }));

                                            }
                                            else
                                            {
                                                if (exchangeData != null)
                                                {
                                                    listView_mailbox.RefreshObject(migratortreenode);
                                                    listOutlookProgress.AddObject(exchangeData);
                                                    listOutlookProgress.EnsureModelVisible(exchangeData);
                                                }
                                            }
                                            // Both counts start at the total, so the Saved column
                                            // shows the total until the first item updates it.
                                            // With 3 headers both start at 3, and Saved becomes 1
                                            // after the first item.
                                            List<MailBoxMessageHeader> _SelectedMessages = _libesedb.getFolderHeaderList(MailBoxFolder, migratortreenode);
                                            exchangeData.saved_message_count = _SelectedMessages.Count;
                                            exchangeData.founditems = _SelectedMessages.Count;
                                            if (_SelectedMessages.Count > 0)
                                            {
                                                if (migrate_btn.InvokeRequired)
                                                {
                                                    migrate_btn.Invoke(new MethodInvoker(delegate
                                                    {
                                                        Back_migratordata_DoWork_Invork_progressBar(_SelectedMessages);
                                                    }));

                                                }
                                                else
                                                {
                                                    // The 10 extra steps keep Maximum above any value
                                                    // set below. With 50 items Maximum is 60 and the bar
                                                    // stops at 50.
                                                    progressBar.Maximum = _SelectedMessages.Count + 10;
                                                }
                                                int currentmsg_count = 0;
                                                foreach (var msgheader in _SelectedMessages)
                                                {
                                                    MapiMessage msg = null;
                                                    try
                                                    {
                                                        // Two version values use the 2007 loader and a third
                                                        // uses the 2010 loader. Any other value, including
                                                        // an unknown one, falls to the 2013 loader.
                                                        if (_libesedb.exchange_database_version == a.ch.azm()
                                                            || _libesedb.exchange_database_version == a.ch.azn())
                                                        {
                                                            _libesedb.ESELoadESE2007MessageData(msgheader);
                                                        }
                                                        else if (_libesedb.exchange_database_version == a.ch.azp())
                                                        {
                                                            _libesedb.ESELoadESE2010MessageData(msgheader, MailBoxFolder, migratortreenode);
                                                        }
                                                        else
                                                        {
                                                            _libesedb.ESELoadESE2013MessageData(msgheader, MailBoxFolder);
                                                        }

                                                        // The substring tests run in order and the first
                                                        // match wins. Contacts, appointments and tasks are
                                                        // saved to MSG in memory and read back as a
                                                        // MapiMessage, so all item kinds reach AppendMessage
                                                        // in the same form. A null message_type throws and
                                                        // the item is reported below.
                                                        if (msgheader.message_type.ToLower().Contains(a.ch.anz()))
                                                        {
                                                            MapiContact contact = _libesedb.CreateMapiContact(msgheader);
                                                            if (contact != null)
                                                            {
                                                                MemoryStream stream_contact = new MemoryStream();
                                                                contact.Save(stream_contact, ContactSaveFormat.Msg);
                                                                // rewind  
                                                                stream_contact.Position = 0;
                                                                msg = MapiMessage.FromStream(stream_contact);
                                                                if (msg != null)
                                                                {
                                                                    AppendMessage(msg);
                                                                }
                                                            }
                                                        }
                                                        else if (msgheader.message_type.ToLower().Contains(a.ch.bhc()))
                                                        {
                                                            var calendar = _libesedb.CreateMapiAppointment(msgheader);
                                                            if (calendar != null)
                                                            {
                                                                MemoryStream stream_calendar = new MemoryStream();
                                                                calendar.Save(stream_calendar, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                                                // rewind  
                                                                stream_calendar.Position = 0;
                                                                msg = MapiMessage.FromStream(stream_calendar);
                                                                if (msg != null)
                                                                {
                                                                    AppendMessage(msg);
                                                                }
                                                            }
                                                        }
                                                        else if (msgheader.message_type.ToLower().Contains(a.ch.bhd()))
                                                        {
                                                            MapiTask task = _libesedb.CreateMapiTask(msgheader);
                                                            if (task != null)
                                                            {
                                                                MemoryStream stream_task = new MemoryStream();
                                                                task.Save(stream_task, TaskSaveFormat.Msg);
                                                                // rewind  
                                                                stream_task.Position = 0;
                                                                msg = MapiMessage.FromStream(stream_task);
                                                                if (msg != null)
                                                                {
                                                                    AppendMessage(msg);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msg = _libesedb.CreateMapiMessage(msgheader);

                                                            if (msg != null)
                                                            {
                                                                AppendMessage(msg);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // The box is modal on the worker thread, so the
                                                        // upload waits until it is dismissed.
                                                        MessageBox.Show(ex.Message, a.ch.aye(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    }
                                                    // Failed items are counted too, so the progress
                                                    // reflects items tried, not items uploaded.
                                                    currentmsg_count = currentmsg_count + 1;
                                                    if (migrate_btn.InvokeRequired)
                                                    {
                                                        migrate_btn.Invoke(new MethodInvoker(delegate
                                                        {
                                                            Back_migratordata_DoWork_Invork_currentmsg_count(_SelectedMessages, currentmsg_count, msgheader, exchangeData);
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            exchangeData.saved_message_count = currentmsg_count;
                                                            progressBar.Value = currentmsg_count;
                                                            if (msgheader.message_subject != null)
                                                            {
                                                                status_lbl.Text = a.ch.bhe() + currentmsg_count.ToString() + a.ch.bhf() + (msgheader.message_subject.ToString()) + a.ch.bhg();
                                                                if (exchangeData != null)
                                                                {
                                                                    listOutlookProgress.RefreshObject(exchangeData);
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    // Drops the header's reference to the loaded item
                                                    // data once the item is handled.
                                                    msgheader.messageInfo = null;
                                                    // Checked after each item. A stop ends this folder
                                                    // here, the folder loop breaks on its next pass, and
                                                    // the mailbox loop passes over the rest.
                                                    if (run || (SoftwareAs == a.ch.ayf() && currentmsg_count > 29))
                                                    {
                                                        break;
                                                    }
                                                }

                                            }
                                            _SelectedMessages = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A folder that fails is reported as a failing item is.
                                        MessageBox.Show(ex.Message, a.ch.aye(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }

                            }
                            // Set after the folder loop ends, and so also after a stop.
                            migratortreenode.Status = a.ch.bhh();
                            if (progressBar.InvokeRequired)
                            {
                                progressBar.Invoke(new MethodInvoker(delegate
                                {
                                    listView_mailbox.RefreshObject(migratortreenode);
                                }));

                            }
                            else
                            {
                                listView_mailbox.RefreshObject(migratortreenode);
                            }
                        }
                    }
                }
            }
            // Runs after all mailboxes: the progress bar is reset, the buttons restored and the
            // status label set.
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(new MethodInvoker(delegate { Back_migratordata_DoWork_Invork2(); }));
            }
            else
            {
                progressBar.Value = 0;
                btn_cancel.Text = a.ch.bfa();
                status_lbl.Text = a.ch.bhi();
                migrate_btn.Enabled = true;
            }
            // After a stop the dialog closes instead of showing the completion message.
            if (run == true)
            {
                if (progressBar.InvokeRequired)
                {
                    progressBar.Invoke(new MethodInvoker(this.Close));
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show(a.ch.bhj(), a.ch.aml(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void Back_migratordata_DoWork_Invork_progressBar(List<MailBoxMessageHeader> _SelectedMessages)
        {
            // Same bound as the UI-thread branch in DoWork: the item count plus 10.
            progressBar.Maximum = _SelectedMessages.Count + 10;
        }

        /// <summary>
        /// UI-thread half of adding a folder's progress row. It also redraws the mailbox row so the
        /// status set by the worker shows.
        /// </summary>
        private void Back_migratordata_DoWork_Invork_listOutlookProgress(Mailbox migratortreenode, savingLogProgress exchangeData)
        {
            if (exchangeData != null)
            {
                listView_mailbox.RefreshObject(migratortreenode);
                listOutlookProgress.AddObject(exchangeData);
                listOutlookProgress.EnsureModelVisible(exchangeData);
            }
        }

        /// <summary>
        /// UI-thread setup at the start of a run. The migrate button stays disabled until
        /// Back_migratordata_DoWork_Invork2 runs, and btn_cancel_Click reads that to tell a running
        /// upload from an idle form.
        /// </summary>
        private void Back_migratordata_DoWork_Invork()
        {
            progressBar.Value = 0;
            listOutlookProgress.ClearObjects();
            btn_cancel.Text = a.ch.bha();
            migrate_btn.Enabled = false;
        }

        /// <summary>
        /// UI-thread reset at the end of a run. Re-enabling the migrate button makes Cancel close
        /// the dialog again.
        /// </summary>
        private void Back_migratordata_DoWork_Invork2()
        {
            progressBar.Value = 0;
            btn_cancel.Text = a.ch.bfa();
            status_lbl.Text = a.ch.bhi();
            migrate_btn.Enabled = true;
        }

        /// <summary>
        /// Per-item UI update, called through Invoke. Any exception is swallowed so a failed
        /// display update does not stop the upload. The row and label change only when the item has
        /// a subject.
        /// </summary>
        private void Back_migratordata_DoWork_Invork_currentmsg_count(List<MailBoxMessageHeader> _SelectedMessages, int currentmsg_count, MailBoxMessageHeader msgheader, savingLogProgress exchangeData)
        {
            try
            {
                exchangeData.saved_message_count = currentmsg_count;
                progressBar.Value = currentmsg_count;
                if (msgheader.message_subject != null)
                {
                    status_lbl.Text = a.ch.bhe() + currentmsg_count.ToString() + a.ch.bhf() + (msgheader.message_subject.ToString()) + a.ch.bhg();
                    if (exchangeData != null)
                    {
                        listOutlookProgress.RefreshObject(exchangeData);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the checked folders of MailBox from the shared folder list, matched by
        /// mailbox_id. The local treenodelist hides the field of the same name.
        /// </summary>
        private List<MailboxFolder> AssignExchnageMailBoxID(Mailbox MailBox)
        {
            var treenodelist = new List<MailboxFolder>();

            if (MailBox.FolderList != null)
            {
                MailBoxFolderList = MailBox.FolderList;
            }
            // The filter reads TreeNode state, so it runs on the UI thread when called from the
            // worker.
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(new MethodInvoker(delegate { AssignExchnageMailBoxID_Invork(MailBox, treenodelist); }));
            }
            else
            {
                if (MailBoxFolderList != null)
                {
                    foreach (MailboxFolder _MailboxFolder in MailBoxFolderList)
                    {
                        if (_MailboxFolder.mailbox_id == MailBox.mailbox_id && _MailboxFolder.folder_node != null && _MailboxFolder.folder_node.Checked)
                        {
                            // The folder path is derived once and cached in folderPath. A later
                            // run reuses it even if EDBFilePath has changed since.
                            if (String.IsNullOrEmpty(_MailboxFolder.folderPath))
                            {
                                string folderPath = _MailboxFolder.folder_node.FullPath;
                                folderPath = folderPath.Replace(EDBFilePath, a.ch.ald());
                                folderPath = folderPath.Replace(a.ch.bhk(), a.ch.anl());
                                _MailboxFolder.folderPath = folderPath;
                            }
                            treenodelist.Add(_MailboxFolder);
                        }
                    }
                }
            }
            return treenodelist;
        }

        /// <summary>
        /// UI-thread copy of the filter in AssignExchnageMailBoxID. It fills the list passed in
        /// rather than returning one.
        /// </summary>
        private void AssignExchnageMailBoxID_Invork(Mailbox MailBox, List<MailboxFolder> treenodelist)
        {
            if (MailBoxFolderList != null)
            {
                foreach (MailboxFolder _MailboxFolder in MailBoxFolderList)
                {
                    if (_MailboxFolder.mailbox_id == MailBox.mailbox_id && _MailboxFolder.folder_node != null && _MailboxFolder.folder_node.Checked)
                    {
                        if (String.IsNullOrEmpty(_MailboxFolder.folderPath))
                        {
                            string folderPath = _MailboxFolder.folder_node.FullPath;
                            folderPath = folderPath.Replace(EDBFilePath, a.ch.ald());
                            folderPath = folderPath.Replace(a.ch.bhk(), a.ch.anl());
                            _MailboxFolder.folderPath = folderPath;
                        }
                        treenodelist.Add(_MailboxFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Appends only while destinationfolder is set. Any failure is swallowed here, unlike in
        /// AppendMessage(MapiMessage).
        /// </summary>
        private void AppendMessage(string pt_type, MapiMessage mm)
        {
            try
            {
                if (destinationfolder != null)
                {
                    try
                    {
                        if (pt_type == a.ch.aoc() || pt_type == a.ch.bhl())
                        {
                            AppendMessage(mm);
                        }
                        else
                        {
                            AppendMessage(mm);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Saves the item as a temporary EML file, uploads it into CurrentFolder, then deletes it,
        /// also when the append fails. A failed save or append is thrown to the caller, which
        /// reports the item.
        /// </summary>
        private void AppendMessage(MapiMessage mm)
        {
            // A fresh number from GetFormNumber is used for each call, so repeated uploads do not
            // reuse one file name.
            string eml_file_path = tempPath + a.ch.bhm() + GetFormNumber() + a.ch.aor();
            //Save message file to disk  
            mm.Save(eml_file_path, SaveOptions.DefaultEml);
            try
            {
                // Appends to CurrentFolder, which is the folder the worker last selected, not to
                // destinationfolder directly.
                imapclientservices.AppendMessage(imapclientservices.CurrentFolder.Name, eml_file_path);
            }
            finally
            {
                File.Delete(eml_file_path);
            }
        }

        /// <summary>
        /// Folds a new GUID's 16 bytes into one 32-bit value by XOR of its four words, then formats
        /// it with a.ch.aop(). For example, words 1, 2, 3 and 4 give 1^2^3^4 = 4.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint i = BitConverter.ToUInt32(buffer, 0) ^ BitConverter.ToUInt32(buffer, 4) ^
                     BitConverter.ToUInt32(buffer, 8) ^ BitConverter.ToUInt32(buffer, 12);
            return i.ToString(a.ch.aop());
        }
    }
}
