using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email;
using Microsoft.Exchange.WebServices.Data;

namespace SelroVan
{
    public class EWSMapiCls
    {
        Microsoft.Exchange.WebServices.Data.ExchangeService _ExchangeService = null; // declare as null 

        public ExchangeService exservices                         // exchange service connection
        {
            get { return _ExchangeService; }
            set { _ExchangeService = value; }
        }

        private string default_username = "";           // temp default email address
        public string default_user_name  
        {
            get { return default_username; }
            set { default_username = value; }
        }

        private string _usertype = "";                  // user type 
        public string user_type
        {
            get { return _usertype; }
            set { _usertype = value; }
        }

        private string tmp_path = "";                   // temp path for store emp attachments
        public string tempPath                   
        {
            get { return tmp_path; }
            set { tmp_path = value; }
        }

        private string _auth_type = "";                 // authentication type 
        public string auth_type
        {
            get { return _auth_type; }
            set { _auth_type = value; }
        }

        private List<string> _MailBoxList = null;       // mailbox list of current user credential
        public List<string> MailBoxList
        {
            get { return _MailBoxList; }
            set { _MailBoxList = value; }
        }  

        private bool _connecting_thread = false;                     // Used for verify current connected user if statment is true the value will have true if not it will remains false
        public bool connecting_thread
        {
            get { return _connecting_thread; }
            set { _connecting_thread = value; }
        }

        private string _errmsg = "";                               // Error Message
        public string errormessage
        {
            get { return _errmsg; }
            set { _errmsg = value; }
        } 

        private Microsoft.Exchange.WebServices.Data.Folder _RootFolder;     // root folder
        public Microsoft.Exchange.WebServices.Data.Folder RootFolder
        {
            get { return _RootFolder; }
            set { _RootFolder = value; }
        } 

        private Microsoft.Exchange.WebServices.Data.FolderId _RootFolderId; // folder id 
        public Microsoft.Exchange.WebServices.Data.FolderId RootFolderId
        {
            get { return _RootFolderId; }
            set { _RootFolderId = value; }
        } 

        private Microsoft.Exchange.WebServices.Data.Folder EWS_currentf = null;  // MS EWS Current folder
        public Microsoft.Exchange.WebServices.Data.Folder EWS_CurrentFolder  
        {
            get { return EWS_currentf; }
            set { EWS_currentf = value; }
        }

        private Microsoft.Exchange.WebServices.Data.Folder EWS_contactcurrf = null;  // EWS Current contact store folder
        public Microsoft.Exchange.WebServices.Data.Folder EWS_ContactCurrentFolder
        {
            get { return EWS_contactcurrf; }
            set { EWS_contactcurrf = value; }
        }

        private Microsoft.Exchange.WebServices.Data.Folder EWS_calendarcurrf = null;  // EWS Current calendar store folder
        public Microsoft.Exchange.WebServices.Data.Folder EWS_CalendarCurrentFolder
        {
            get { return EWS_calendarcurrf; }
            set { EWS_calendarcurrf = value; }
        }

        private Microsoft.Exchange.WebServices.Data.Folder EWS_taskcurrf = null;  // EWS Current task store folder
        public Microsoft.Exchange.WebServices.Data.Folder EWS_TaskCurrentFolder
        {
            get { return EWS_taskcurrf; }
            set { EWS_taskcurrf = value; }
        }

        private Microsoft.Exchange.WebServices.Data.Folder EWS_notescurrf = null;  // EWS Current notes store folder
        public Microsoft.Exchange.WebServices.Data.Folder EWS_NotesCurrentFolder
        {
            get { return EWS_notescurrf; }
            set { EWS_notescurrf = value; }
        }

        private string _currentmailbox = "";
        public string currentmailbox
        {
            get { return _currentmailbox; }
            set { _currentmailbox = value; }
        }

        private ixrenix_comman_api.AccessParameters paramiters;
        public ixrenix_comman_api.AccessParameters _access_paramiter
        {
            get { return paramiters; }
            set { paramiters = value; }
        }

        /// <summary>
        /// Treats a mailbox as reachable when its message-root folder has at least one child
        /// folder. A root with no children counts as not reachable.
        /// </summary>
        public bool checkMailBoxFolder(string usermailbox)    
        {                                             
            // errorstr starts from a preset text, so the message box can show even when no
            // exception was raised and the mailbox simply has no child folders.
            string errorstr = a.ch.ald();
            bool submbstatus = false;
            if (exservices != null)
            {
                try
                {
                    FolderId folderIds = new FolderId(WellKnownFolderName.MsgFolderRoot, usermailbox);
                    // Int32.MaxValue as the page size asks for every child folder in one call.
                    FindFoldersResults fldFind = exservices.FindFolders(folderIds, new FolderView(Int32.MaxValue));
                    if (fldFind != null)
                    {
                        if (fldFind.Count() > 0)
                        {
                            submbstatus = true;
                            return submbstatus;
                        }
                    } 
                }
                catch(Exception ex) 
                {
                    errorstr = ex.Message;
                }
                if (!string.IsNullOrEmpty(errorstr)) 
                {
                    submbstatus = false;
                    MessageBox.Show(errorstr, a.ch.aml(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return submbstatus;
        }

        /// <summary>
        /// Binds the root, contacts, calendar and tasks folders either for currentmailbox or, when
        /// it is empty, for the signed-in user. Each branch tries the same binds twice. The first
        /// failure is swallowed and the second attempt decides the result, so a passing error such
        /// as a throttled call gets one retry.
        /// </summary>
        public bool _set_root_folder()
        {
            try
            {
                // Both auth types run the same bind sequence, once more after a failure.
                if (auth_type == a.ch.ani())
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(currentmailbox))
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Contacts, currentmailbox));
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Calendar, currentmailbox));
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Tasks, currentmailbox));
                        }
                        else 
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts);
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar);
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks);
                        }
                        // Returns true only when all four binds succeed. A failure part-way leaves
                        // the earlier folder properties already replaced.
                        return true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(currentmailbox))
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Contacts, currentmailbox));
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Calendar, currentmailbox));
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Tasks, currentmailbox));
                        }
                        else 
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts);
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar);
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks);
                        }
                        return true;
                    }
                    catch
                    {
                        // False after both attempts fail. No message is shown on this path; only
                        // exceptions outside the inner tries reach the message box below.
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(currentmailbox)) 
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Contacts, currentmailbox));
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Calendar, currentmailbox));
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Tasks, currentmailbox));
                        }
                        else
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts);
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar);
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks);
                        }
                        return true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(currentmailbox)) 
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Contacts, currentmailbox));
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Calendar, currentmailbox));
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.Tasks, currentmailbox));
                        }
                        else
                        {
                            RootFolderId = new Microsoft.Exchange.WebServices.Data.FolderId(WellKnownFolderName.MsgFolderRoot);
                            RootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, _RootFolderId);
                            //PROCESS OF BIND CONTACT,CALENDAR AND TASK STORE 
                            EWS_ContactCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts);
                            EWS_CalendarCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar);
                            EWS_TaskCurrentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks);
                        }
                        return true;
                    }
                    catch
                    {
                        return false;
                    }

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(a.ch.anj()+ex.Message, a.ch.ank(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Resolves a backslash or slash style path to an EWS folder under the current mailbox's
        /// message root. Path parts that do not exist are created on the way down. Paths that match
        /// the contacts, calendar or tasks markers go straight to the well-known folder instead and
        /// skip the walk.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder GetExchangeFolder(string folderpath,string foldertype)
        {
            Microsoft.Exchange.WebServices.Data.Folder folder = null;
            Microsoft.Exchange.WebServices.Data.FolderId folderId = null;
            try
            {
                string[] split = folderpath.Split(new[] { a.ch.anl(), a.ch.anm() }, StringSplitOptions.None);

                // foldertype from the caller is normalised here into an EWS folder class. If no
                // rule matches, it stays as passed. If it is empty, the class is later picked from
                // the name of the first folder that has to be created.
                if (foldertype.ToLower().Contains(a.ch.ann()) || foldertype.ToLower().Contains(a.ch.ano()) || foldertype.ToLower().Contains(a.ch.anp()))
                {
                    foldertype = a.ch.anq();
                }
                else if (foldertype.ToLower().Contains(a.ch.anr()) || foldertype.ToLower().Contains(a.ch.ans()))
                {
                    foldertype = a.ch.ant();
                }
                else if (foldertype.ToLower().Contains(a.ch.anu()) || foldertype.ToLower().Contains(a.ch.anu()))
                {
                    foldertype = a.ch.anv();
                }
                else if (foldertype.ToLower().Contains(a.ch.anw()) || foldertype.ToLower().Contains(a.ch.anx()))
                {
                    foldertype = a.ch.any();
                }

                else if (foldertype.ToLower().Contains(a.ch.anz()) || foldertype.ToLower().Contains(a.ch.anz()))
                {
                    foldertype = a.ch.aoa();
                }

                folder = null;
                folderId = null;
                // With a named mailbox the root is addressed by id alone, with no bind call.
                // Without one, the root is bound so that its real id can be used as the starting
                // parent.
                if (!String.IsNullOrEmpty(this.currentmailbox))
                {
                    folderId = new Microsoft.Exchange.WebServices.Data.FolderId(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, this.currentmailbox);
                }
                else
                {
                    folder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot); 
                    folderId = folder.Id;
                }

                // The checks below test folderpath, not foldertype. A path containing the marker
                // string anywhere, even inside a longer name, is sent to the well-known folder.
                if (folderpath.ToLower().Contains(a.ch.anz()))
                {
                    if (!String.IsNullOrEmpty(this.currentmailbox))
                    {
                        folderId = new Microsoft.Exchange.WebServices.Data.FolderId(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts, this.currentmailbox);
                        Microsoft.Exchange.WebServices.Data.Folder newContactFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, folderId);
                        folder = newContactFolder;
                        EWS_ContactCurrentFolder = newContactFolder;
                    }
                    else
                    {
                        Microsoft.Exchange.WebServices.Data.Folder contactFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts);
                        folder = contactFolder;
                        EWS_ContactCurrentFolder = contactFolder;
                    }
                    return folder;
                }
                else if (folderpath.ToLower().Contains(a.ch.ano()))
                {
                    if (!String.IsNullOrEmpty(this.currentmailbox))
                    {
                        folderId = new Microsoft.Exchange.WebServices.Data.FolderId(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar, this.currentmailbox);
                        Microsoft.Exchange.WebServices.Data.Folder newCalendarFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, folderId);
                        folder = newCalendarFolder;
                        EWS_CalendarCurrentFolder = newCalendarFolder;
                    }
                    else
                    {
                        Microsoft.Exchange.WebServices.Data.Folder calendarFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Calendar);
                        folder = calendarFolder;
                        EWS_CalendarCurrentFolder = calendarFolder;
                    }
                    return folder;
                }
                else if (folderpath.ToLower().Contains(a.ch.anu()))
                {
                    if (!String.IsNullOrEmpty(this.currentmailbox))
                    {
                        folderId = new Microsoft.Exchange.WebServices.Data.FolderId(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks, this.currentmailbox);
                        Microsoft.Exchange.WebServices.Data.Folder newTaskFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, folderId);
                        folder = newTaskFolder;
                        EWS_TaskCurrentFolder = newTaskFolder;
                    }
                    else
                    {
                        Microsoft.Exchange.WebServices.Data.Folder taskFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Tasks);
                        folder = taskFolder;
                        EWS_TaskCurrentFolder = taskFolder;
                    }
                    return folder;
                }

                // Walks the path one part at a time. folderId always holds the parent for the next
                // part, so the order of the parts is the folder hierarchy.
                foreach (string subfolder in split)
                {
                    if (!String.IsNullOrEmpty(subfolder))
                    {
                        if (exservices != null)
                        {
                            try
                            {
                                // Lists only the direct children of the current parent, so a name
                                // is matched one level at a time.
                                FindFoldersResults findFolderResults = exservices.FindFolders(folderId, new FolderView(Int32.MaxValue));

                                bool isFolderFind = false;

                                foreach (Folder f in findFolderResults.Folders)
                                {
                                    // Names are matched without regard to case. If several
                                    // children match, the last one listed wins.
                                    if (f.DisplayName != null && (f.DisplayName.ToLower() == subfolder.ToLower()))   // search for folder whether it is availble or not
                                    {
                                        isFolderFind = true;
                                        folder = f;
                                        folderId = f.Id;
                                    }
                                }

                                if (!isFolderFind)
                                {
                                    // foldertype is set once, from the first folder that has to be
                                    // created, and then reused for every deeper folder created in
                                    // the same path.
                                    if (String.IsNullOrEmpty(foldertype)) // if empty pick the folder class from the folder name
                                    {
                                        if (subfolder == a.ch.aob())
                                        {
                                            foldertype = a.ch.aoc();
                                        }
                                        else if (subfolder == a.ch.aod())
                                        {
                                            foldertype = a.ch.aoa();
                                        }
                                        else if (subfolder == a.ch.aoe())
                                        {
                                            foldertype = a.ch.anq();
                                        }
                                        else if (subfolder == a.ch.aof())
                                        {
                                            foldertype = a.ch.ant();
                                        }
                                        else if (subfolder == a.ch.aog())
                                        {
                                            foldertype = a.ch.anv();
                                        }
                                        else
                                        {
                                            foldertype = a.ch.aoc();    // default folder class
                                        }
                                    }
                                    Microsoft.Exchange.WebServices.Data.Folder newFolder = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                    newFolder.DisplayName = subfolder;
                                    newFolder.FolderClass = foldertype;  // folder type

                                    // Saving under folderId creates the folder on the server. Its
                                    // new Id then becomes the parent for the next part.
                                    newFolder.Save(folderId);
                                    folder = newFolder;
                                    folderId = newFolder.Id;
                                }
                            }
                            catch (Exception)
                            {
                                // A part that cannot be found or created fails the whole path,
                                // so no deeper part lands under the wrong folder.
                                return null;
                            }
                        }
                    }
                }

                // Stores the deepest folder reached. It stays null if the path had no non-empty
                // parts and a mailbox was named, because folder was only set by the bind in the
                // else branch.
                EWS_CurrentFolder = folder;
            }
            catch (Exception)
            {
                // Null is returned on any outer failure, not an exception, so the catch in
                // InitFolderPathID only runs for exceptions thrown before this point.
                return null;
            }

            return folder;
        }

        /// <summary>
        /// Sets EWS_CurrentFolder to the folder for the path and returns it. The Inbox is the
        /// fallback only when GetExchangeFolder throws.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.Folder InitFolderPathID(string folderpath, string folderType)
        {
            try
            {
                EWS_CurrentFolder = GetExchangeFolder(folderpath, folderType);
                return EWS_CurrentFolder;
            }
            catch (Exception)
            {
                EWS_CurrentFolder =  Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Inbox);
                return EWS_CurrentFolder;
            }
        }
        // --------------------- CONNECTION INIT -------------------

        // --------------------- BASIC CONNECTION INIT -------------

        public bool _basic_office365_connection_test(string _username, string _password)      // basic integration exchange validation
        {
            try
            {
                connecting_thread = false;
                if (auth_type == a.ch.ani())
                {
                    // A new ExchangeService replaces any earlier one on every test, so folders
                    // bound before belong to the old connection.
                    exservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(_username, _password);  //Credentials 
                    exservices.Url = new Uri(a.ch.aoh());                            // Url when integrate exchange

                    Microsoft.Exchange.WebServices.Data.Mailbox userMailbox = new Microsoft.Exchange.WebServices.Data.Mailbox(_username);
                    FolderView folderView = new FolderView(System.Int32.MaxValue);
                    // The folder list is thrown away. The call is only there to make the server
                    // check the credentials; a login failure surfaces as an exception.
                    exservices.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, folderView);
                    default_user_name = _username;
                    connecting_thread = true;
                }

                return connecting_thread;
            }
            catch (Exception ex)
            {
                // Errors go back to the caller, who must handle them. connecting_thread has
                // already been reset to false.
                throw ex;
            }
        }

        public bool _basic_exchange_connection_test(string _username, string _password, string domain_name)      // basic integration exchange validation
        {
            try
            {
                connecting_thread = false;
                if (auth_type == a.ch.ani())
                {
                    exservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(_username, _password);  //Credentials 
                    // The service URL is built by putting domain_name between two fixed parts, so
                    // domain_name must be a bare host name with no scheme or path.
                    exservices.Url = new Uri(a.ch.aoi() + domain_name + a.ch.aoj());               // Url when integrate exchange
                   
                    Microsoft.Exchange.WebServices.Data.Mailbox userMailbox = new Microsoft.Exchange.WebServices.Data.Mailbox(_username);
                    FolderView folderView = new FolderView(System.Int32.MaxValue);
                    exservices.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, folderView);
                    default_user_name = _username;
                    connecting_thread = true;
                }
                return connecting_thread;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        // --------------------- MFA CONNECTION INIT -------------

        public bool _mfa_connection_test(Microsoft.Identity.Client.AuthenticationResult authResult)      // mfa integration exchange validation
        {
            try
            {
                connecting_thread = false;
                if (auth_type == a.ch.aok())
                {
                    if (authResult == null) 
                    {
                        return false;
                    }

                    exservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
                    exservices.Url = new Uri(a.ch.aoh());                                                        // Url when integrate exchange
                    // The access token is set once. When it expires, calls on this service fail
                    // until a new token is supplied through another test.
                    exservices.Credentials = new Microsoft.Exchange.WebServices.Data.OAuthCredentials(authResult.AccessToken);
                    // The signed-in user's name is sent as an extra request header on every call
                    // of this service.
                    exservices.HttpHeaders.Add(a.ch.aol(), authResult.Account.Username);
                    Microsoft.Exchange.WebServices.Data.Mailbox userMailbox = new Microsoft.Exchange.WebServices.Data.Mailbox(authResult.Account.Username);
                    default_user_name = authResult.Account.Username;

                    FolderView folderView = new FolderView(System.Int32.MaxValue);
                    exservices.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, folderView);
                    connecting_thread = true;
                }
                return connecting_thread;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Fills MailBoxList with the directory addresses that resolve from a fixed search text,
        /// keeping only entries that have an alias. Errors are stored in errormessage, not thrown.
        /// </summary>
        public void _get_mailbox_list()
        {
            if (exservices != null)
            {
                try
                {
                    errormessage = a.ch.ald();
                    // The list is kept across calls and only added to, so calling twice keeps
                    // earlier entries.
                    if (MailBoxList == null) 
                    {
                        MailBoxList = new List<string>();
                    }
                    Microsoft.Exchange.WebServices.Data.PropertySet propDef = new Microsoft.Exchange.WebServices.Data.PropertySet(BasePropertySet.FirstClassProperties);

                    foreach (Microsoft.Exchange.WebServices.Data.NameResolution nr in exservices.ResolveName(a.ch.aom(), Microsoft.Exchange.WebServices.Data.ResolveNameSearchLocation.DirectoryOnly, true, propDef))
                    {
                        if (nr.Contact.Alias != null)
                        {
                            string smptaddress = nr.Mailbox.Address;
                            InsertMailboxAddress(smptaddress);
                        }
                    }
                    // More than one address marks a user who can reach several mailboxes.
                    // Otherwise the user's own address is added, so the list never stays empty
                    // after a successful run.
                    if (MailBoxList.Count() > 1)
                    {
                        user_type = a.ch.aon();
                    }
                    else 
                    {
                        user_type = a.ch.aoo();
                        InsertMailboxAddress(default_user_name);
                    }

                }
                catch (Exception ex)
                {
                    errormessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Adds the address only if it is not already in the list. The check is case-sensitive and
        /// linear in the list size.
        /// </summary>
        private void InsertMailboxAddress(string address) 
        {
            bool isAvailable = false;
            foreach (string mbxAd in MailBoxList)
            {
                if (mbxAd == address)
                {
                    isAvailable = true;
                    break;
                }
            }
            if (!isAvailable)
            {
                MailBoxList.Add(address);
            }
        }

        public string GetFormNumber()  // random form number
        {
            byte[] guidBytes = Guid.NewGuid().ToByteArray();
            // The 16 GUID bytes are split into four 32-bit words and XORed into one uint. For
            // example, words 0x11111111, 0x22222222, 0x44444444 and 0x88888888 combine to
            // 0xFFFFFFFF. The result is random but not unique: two different GUIDs can give the
            // same number.
            uint baseChecksum = BitConverter.ToUInt32(guidBytes.Take(4).ToArray(), 0);
            uint digit1 = BitConverter.ToUInt32(guidBytes.Skip(4).Take(4).ToArray(), 0);
            uint digit2 = BitConverter.ToUInt32(guidBytes.Skip(8).Take(4).ToArray(), 0);
            uint digit3 = BitConverter.ToUInt32(guidBytes.Skip(12).Take(4).ToArray(), 0);

            uint combinedValue = baseChecksum ^ digit1 ^ digit2 ^ digit3; 

            // The format string passed to ToString decides how the 32-bit value looks in the temp
            // file name.
            return combinedValue.ToString(a.ch.aop()); 
        }

        //--------------------- PATH LIST CREATION ---------------------
        private string GetDirectoryRecursively(string init_path, string folder_path)
        {
            // Joins each non-empty part of folder_path onto init_path. A doubled or leading
            // backslash gives an empty part, which is skipped, so "a\\\\b" becomes init_path\a\b.
            string path = init_path;
            try
            {
                foreach (string directoryName in folder_path.Split('\\'))
                {
                    if (!String.IsNullOrEmpty(directoryName))
                    {
                        path = Path.Combine(path, directoryName);
                    }
                }
            }
            catch { }
            return path;
        }
        public string ImportMailItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                if (message != null)
                {
                    if (String.IsNullOrEmpty(this.tempPath))
                    {
                        this.tempPath = System.IO.Path.GetTempPath();
                    }
                    // Each import writes to a new file name built from GetFormNumber, so imports
                    // do not overwrite each other's temp copy. The file is deleted once read.
                    string tempPath = GetDirectoryRecursively(this.tempPath, a.ch.aoq() + GetFormNumber() + a.ch.aor());
                    // The message is written out as EML first because the EWS item is filled from
                    // raw MIME bytes, not from MAPI properties.
                    message.Save(tempPath, SaveOptions.DefaultEml);

                    Microsoft.Exchange.WebServices.Data.EmailMessage eMessage = new Microsoft.Exchange.WebServices.Data.EmailMessage(exservices);
                    using (FileStream eFile = new FileStream(tempPath, FileMode.Open, FileAccess.Read))
                    {
                        byte[] data = new byte[eFile.Length];
                        int len = (int)eFile.Length;
                        int current = 0;
                        while (len > 0)
                        {
                            int read = eFile.Read(data, current, len);
                            if (read == 0)
                            {
                                break;
                            }
                            current += read;
                            len -= read;
                        }

                        eMessage.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent(a.ch.aos(), data);   // set character set
                        eFile.Close();
                    }
                    File.Delete(tempPath);
                    Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition Flaglabel;  // message flags

                    // The two extended properties are set after MimeContent so they are applied on
                    // top of what the MIME import produces. The 0x0E06 property carries
                    // message.DeliveryTime as a SystemTime, so the uploaded item keeps its
                    // recovered delivery time instead of the upload time.
                    Flaglabel = new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                    eMessage.SetExtendedProperty(new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition((int)0x0E06, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), message.DeliveryTime);
                    // Every imported mail gets the value 1 in the flags property, whatever the
                    // source message held.
                    eMessage.SetExtendedProperty(Flaglabel, 1);
                    try
                    {
                        // Save errors are returned as text with a prefix instead of thrown, so a
                        // batch caller can record one failed item and carry on.
                        eMessage.Save(folder);
                        return a.ch.aot();
                    }
                    catch (Exception ex)
                    {
                        return a.ch.aou() + ex.Message;
                    }
                }
                else
                {
                    return a.ch.aov();
                }
            }
            catch (Exception ex)
            {
                return a.ch.aou() + ex.Message;
            }
        }
        /// <summary>
        /// Copies MAPI contact fields onto a new EWS contact. Each group sits in its own try, so a
        /// failing group is skipped and the contact is still saved with the rest.
        /// </summary>
        public string ImportContactItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiContact mContact)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact eContact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);

                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry WorkAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry HomeAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry OtherAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.EmailAddress Email1Address = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress Email2Address = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress Email3Address = new Microsoft.Exchange.WebServices.Data.EmailAddress();

                // Empty strings are skipped so that server defaults are not replaced with blanks.
                if (mContact.NameInfo != null)
                {
                    string Full_Name = mContact.NameInfo.DisplayName;
                    if (!String.IsNullOrEmpty(Full_Name))
                        try 
                        {
                            eContact.DisplayName = Full_Name;
                        } 
                        catch { }
                    try
                    {
                        if (mContact.NameInfo.GivenName != null) 
                        { 
                            eContact.GivenName = mContact.NameInfo.GivenName; 
                        }
                        if (mContact.NameInfo.MiddleName != null) 
                        { 
                            eContact.MiddleName = mContact.NameInfo.MiddleName; 
                        }
                        if (mContact.NameInfo.Surname != null) 
                        { 
                            eContact.Surname = mContact.NameInfo.Surname;  
                        }
                    }
                    catch { }
                } 
                try
                {
                    if (mContact.ProfessionalInfo != null)
                    {
                        if (mContact.ProfessionalInfo.CompanyName != null) 
                        {
                            string company_Name = mContact.ProfessionalInfo.CompanyName;
                            if (!String.IsNullOrEmpty(company_Name))
                                eContact.CompanyName = company_Name;
                        }
                        if (mContact.ProfessionalInfo.DepartmentName != null) 
                        {
                            string department_Name = mContact.ProfessionalInfo.DepartmentName;
                            if (!String.IsNullOrEmpty(department_Name)) 
                                eContact.Department = department_Name;
                        }
                        if (mContact.ProfessionalInfo.ManagerName != null) 
                        {
                            string manager_Name = mContact.ProfessionalInfo.ManagerName;
                            if (!String.IsNullOrEmpty(manager_Name)) 
                                eContact.Manager = manager_Name;
                        }
                        if (mContact.ProfessionalInfo.OfficeLocation != null) 
                        {
                            string officeLocation = mContact.ProfessionalInfo.OfficeLocation;
                            if (!String.IsNullOrEmpty(officeLocation)) 
                                eContact.OfficeLocation = officeLocation;
                        }
                        if (mContact.ProfessionalInfo.Profession != null) 
                        {
                            string profession = mContact.ProfessionalInfo.Profession;
                            if (!String.IsNullOrEmpty(profession)) 
                                eContact.Profession = profession;
                        }
                        if (mContact.ProfessionalInfo.Title != null) 
                        {
                            string title = mContact.ProfessionalInfo.Title;
                            if (!String.IsNullOrEmpty(title)) 
                                eContact.JobTitle = title;
                        }
                        if (mContact.ProfessionalInfo.Assistant != null) 
                        {
                            string assistant_Name = mContact.ProfessionalInfo.Assistant;
                            if (!String.IsNullOrEmpty(assistant_Name)) 
                                eContact.AssistantName = assistant_Name;
                        }
                    }
                    if (mContact.PersonalInfo != null)
                    {
                        if (mContact.PersonalInfo.BusinessHomePage != null) 
                        {
                            string businesshome_url = mContact.PersonalInfo.BusinessHomePage;
                            if (!String.IsNullOrEmpty(businesshome_url)) 
                                eContact.BusinessHomePage = businesshome_url;

                        }
                        if (mContact.PersonalInfo.SpouseName != null) 
                        { 
                            string spouse_Name = mContact.PersonalInfo.SpouseName;
                            if (!String.IsNullOrEmpty(spouse_Name)) 
                                eContact.SpouseName = spouse_Name;
                        
                        }
                    }
                    if (mContact.PhysicalAddresses != null)
                    {
                        if (mContact.PhysicalAddresses.HomeAddress != null)
                        {
                            if (mContact.PhysicalAddresses.HomeAddress.Address != null) 
                            {
                                string home_address = mContact.PhysicalAddresses.HomeAddress.Address;
                                if (!String.IsNullOrEmpty(home_address)) 
                                    HomeAddress.Street = home_address;
                            }
                            if (mContact.PhysicalAddresses.HomeAddress.City != null) 
                            {
                                string home_city = mContact.PhysicalAddresses.HomeAddress.City;
                                if (!String.IsNullOrEmpty(home_city))  
                                    HomeAddress.City = home_city;
                            }
                            if (mContact.PhysicalAddresses.HomeAddress.Country != null)
                            {
                                string home_country = mContact.PhysicalAddresses.HomeAddress.Country;
                                if (!String.IsNullOrEmpty(home_country)) 
                                    HomeAddress.CountryOrRegion = home_country;
                            }
                            if (mContact.PhysicalAddresses.HomeAddress.CountryCode != null) 
                            {
                                string home_countrycode = mContact.PhysicalAddresses.HomeAddress.CountryCode;
                                // The country code stands in only when no country name was given.
                                if (!String.IsNullOrEmpty(home_countrycode) && String.IsNullOrEmpty(HomeAddress.CountryOrRegion))
                                    HomeAddress.CountryOrRegion = home_countrycode;
                            }
                            if (mContact.PhysicalAddresses.HomeAddress.PostalCode != null) 
                            {
                                string home_postalcode = mContact.PhysicalAddresses.HomeAddress.PostalCode;
                                if (!String.IsNullOrEmpty(home_postalcode)) 
                                    HomeAddress.PostalCode = home_postalcode;
                            }
                            if (mContact.PhysicalAddresses.HomeAddress.StateOrProvince != null) 
                            {
                                string home_state = mContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                                if (!String.IsNullOrEmpty(home_state))
                                    HomeAddress.State = home_state;
                            }
                            // Street is read after Address and overwrites it when both are
                            // present.
                            if (mContact.PhysicalAddresses.HomeAddress.Street != null) 
                            {
                                string home_street = mContact.PhysicalAddresses.HomeAddress.Street;
                                if (!String.IsNullOrEmpty(home_street))
                                    HomeAddress.Street = home_street;
                            }

                        }
                        if (mContact.PhysicalAddresses.WorkAddress != null)
                        {
                            if (mContact.PhysicalAddresses.WorkAddress.Address != null) 
                            {
                                string work_address = mContact.PhysicalAddresses.WorkAddress.Address;
                                if (!String.IsNullOrEmpty(work_address)) 
                                    WorkAddress.Street = work_address;
                            }
                            if (mContact.PhysicalAddresses.WorkAddress.City != null) 
                            {
                                string work_city = mContact.PhysicalAddresses.WorkAddress.City;
                                if (!String.IsNullOrEmpty(work_city)) 
                                    WorkAddress.City = work_city;
                            }
                            if (mContact.PhysicalAddresses.WorkAddress.Country != null) 
                            {
                                string work_country = mContact.PhysicalAddresses.WorkAddress.Country;
                                if (!String.IsNullOrEmpty(work_country))
                                    WorkAddress.CountryOrRegion = work_country;
                            }
                            if (mContact.PhysicalAddresses.WorkAddress.PostalCode != null) 
                            {
                                string work_postalcode = mContact.PhysicalAddresses.WorkAddress.PostalCode;
                                if (!String.IsNullOrEmpty(work_postalcode)) 
                                    WorkAddress.PostalCode = work_postalcode;
                            }
                            if (mContact.PhysicalAddresses.WorkAddress.StateOrProvince != null) 
                            {
                                string work_state = mContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                                if (!String.IsNullOrEmpty(work_state))
                                    WorkAddress.State = work_state;
                            }
                            if (mContact.PhysicalAddresses.WorkAddress.Street != null) 
                            {
                                string work_street = mContact.PhysicalAddresses.WorkAddress.Street;
                                if (!String.IsNullOrEmpty(work_street)) 
                                    WorkAddress.Street = work_street;
                            }
                        }
                        if (mContact.PhysicalAddresses.OtherAddress != null)
                        {
                            if (mContact.PhysicalAddresses.OtherAddress.Address != null) 
                            {
                                string other_address = mContact.PhysicalAddresses.OtherAddress.Address;
                                if (!String.IsNullOrEmpty(other_address)) 
                                    OtherAddress.Street = other_address;
                            }
                            if (mContact.PhysicalAddresses.OtherAddress.City != null) 
                            {
                                string other_city = mContact.PhysicalAddresses.OtherAddress.City;
                                if (!String.IsNullOrEmpty(other_city)) 
                                    OtherAddress.City = other_city;
                            }
                            if (mContact.PhysicalAddresses.OtherAddress.Country != null) 
                            {
                                string other_country = mContact.PhysicalAddresses.OtherAddress.Country;
                                if (!String.IsNullOrEmpty(other_country))
                                    OtherAddress.CountryOrRegion = other_country;
                            }
                            if (mContact.PhysicalAddresses.OtherAddress.PostalCode != null) 
                            {
                                string other_postalcode = mContact.PhysicalAddresses.OtherAddress.PostalCode;
                                if (!String.IsNullOrEmpty(other_postalcode)) 
                                    OtherAddress.PostalCode = other_postalcode;
                            }
                            if (mContact.PhysicalAddresses.OtherAddress.StateOrProvince != null) 
                            {
                                string other_state = mContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                                if (!String.IsNullOrEmpty(other_state))
                                    OtherAddress.State = other_state;
                            }
                            if (mContact.PhysicalAddresses.OtherAddress.Street != null) 
                            {
                                string other_street = mContact.PhysicalAddresses.OtherAddress.Street;
                                if (!String.IsNullOrEmpty(other_street)) 
                                    OtherAddress.Street = other_street;
                            }

                        }

                        // SETTING VALUE FOR CONTACT PHYSICAL ADDRESS
                        eContact.PhysicalAddresses[PhysicalAddressKey.Home] = HomeAddress;
                        eContact.PhysicalAddresses[PhysicalAddressKey.Business] = WorkAddress;
                        eContact.PhysicalAddresses[PhysicalAddressKey.Other] = OtherAddress;
                    }

                }
                catch { }

                try
                {
                    // An email entry is stored only when it has an address. A display name alone
                    // sets the flag, but the null check below still drops it.
                    bool iSemail1 = false;
                    string email1Name = mContact.ElectronicAddresses.Email1.DisplayName;
                    if (!String.IsNullOrEmpty(email1Name))
                    {
                        Email1Address.Name = email1Name;
                        iSemail1 = true;
                    }
                    string email1Address = mContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!String.IsNullOrEmpty(email1Address))
                    {
                        Email1Address.Address = email1Address;
                        iSemail1 = true;
                    }
                    bool iSemail2 = false;
                    string email2Name = mContact.ElectronicAddresses.Email2.DisplayName;
                    if (!String.IsNullOrEmpty(email2Name))
                    {
                        Email2Address.Name = email2Name;
                        iSemail2 = true;
                    }
                    string email2Address = mContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!String.IsNullOrEmpty(email2Address))
                    {
                        Email2Address.Address = email2Address;
                        iSemail2 = true;
                    }
                    bool iSemail3 = false;
                    string email3Name = mContact.ElectronicAddresses.Email3.DisplayName;
                    if (!String.IsNullOrEmpty(email3Name))
                    {
                        Email3Address.Name = email3Name;
                        iSemail3 = true;
                    }
                    string email3Address = mContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!String.IsNullOrEmpty(email3Address))
                    {
                        Email3Address.Address = email3Address;
                        iSemail3 = true;
                    }
                    // ----------- SETTING EMAILS TO CONTACT STORE -----------

                    if (iSemail1 && Email1Address.Address != null)
                    {
                        eContact.EmailAddresses[EmailAddressKey.EmailAddress1] = Email1Address;
                    }
                    if (iSemail2 && Email2Address.Address != null)
                    {
                        eContact.EmailAddresses[EmailAddressKey.EmailAddress2] = Email2Address;
                    }
                    if (iSemail3 && Email3Address.Address != null)
                    {
                        eContact.EmailAddresses[EmailAddressKey.EmailAddress3] = Email3Address;
                    }
                }
                catch
                {
                }

                // ----------- SET PHONE NUMBER ------------
                try
                {
                    string assistantnumber = mContact.Telephones.AssistantTelephoneNumber;
                    if (!String.IsNullOrEmpty(assistantnumber))
                        eContact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantnumber;

                    string bstel2 = mContact.Telephones.Business2TelephoneNumber;
                    if (!String.IsNullOrEmpty(bstel2)) 
                        eContact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = bstel2;

                    string tel1 = mContact.Telephones.BusinessTelephoneNumber;
                    if (!String.IsNullOrEmpty(tel1)) 
                        eContact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = tel1;

                    string callbacktel = mContact.Telephones.CallbackTelephoneNumber;
                    if (!String.IsNullOrEmpty(callbacktel)) 
                        eContact.PhoneNumbers[PhoneNumberKey.Callback] = callbacktel;

                    string homefax = mContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!String.IsNullOrEmpty(homefax)) 
                        eContact.PhoneNumbers[PhoneNumberKey.HomeFax] = homefax;

                    string businessfax = mContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!String.IsNullOrEmpty(businessfax)) 
                        eContact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessfax;

                    string carno = mContact.Telephones.CarTelephoneNumber;
                    if (!String.IsNullOrEmpty(carno)) 
                        eContact.PhoneNumbers[PhoneNumberKey.CarPhone] = carno;

                    string compphone = mContact.Telephones.CompanyMainTelephoneNumber;
                    if (!String.IsNullOrEmpty(compphone)) 
                        eContact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = compphone;

                    string homephone2 = mContact.Telephones.Home2TelephoneNumber;
                    if (!String.IsNullOrEmpty(homephone2)) 
                        eContact.PhoneNumbers[PhoneNumberKey.HomePhone2] = homephone2;

                    string homehomephone = mContact.Telephones.HomeTelephoneNumber;
                    if (!String.IsNullOrEmpty(homehomephone)) 
                        eContact.PhoneNumbers[PhoneNumberKey.HomePhone] = homehomephone;

                    string isdn = mContact.Telephones.IsdnNumber;
                    if (!String.IsNullOrEmpty(isdn)) 
                        eContact.PhoneNumbers[PhoneNumberKey.Isdn] = isdn;

                    string mobilenumber = mContact.Telephones.MobileTelephoneNumber;
                    if (!String.IsNullOrEmpty(mobilenumber)) 
                        eContact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilenumber;

                    string othrphone = mContact.Telephones.OtherTelephoneNumber;
                    if (!String.IsNullOrEmpty(othrphone)) 
                        eContact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = othrphone;

                    string pagernumber = mContact.Telephones.PagerTelephoneNumber;
                    if (!String.IsNullOrEmpty(pagernumber)) 
                        eContact.PhoneNumbers[PhoneNumberKey.Pager] = pagernumber;

                    string prononnumber = mContact.Telephones.PrimaryTelephoneNumber;
                    if (!String.IsNullOrEmpty(prononnumber)) 
                        eContact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = prononnumber;

                    string radio = mContact.Telephones.RadioTelephoneNumber;
                    if (!String.IsNullOrEmpty(radio)) 
                        eContact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radio;

                    string telex = mContact.Telephones.TelexNumber;
                    if (!String.IsNullOrEmpty(telex)) 
                        eContact.PhoneNumbers[PhoneNumberKey.Telex] = telex;

                    string tdd = mContact.Telephones.TtyTddPhoneNumber;
                    if (!String.IsNullOrEmpty(tdd)) 
                        eContact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = tdd;

                    // Initials, nickname and body share this try with the phone numbers, so a
                    // throw from an earlier phone read skips them too.
                    string initials = mContact.NameInfo.Initials;
                    if (!String.IsNullOrEmpty(initials))
                        eContact.Initials = initials;

                    string nickname = mContact.NameInfo.Nickname;
                    if (!String.IsNullOrEmpty(nickname))
                        eContact.NickName = nickname;

                    string body = mContact.Body;
                    if (!String.IsNullOrEmpty(body))
                        eContact.Body = body;

                }
                catch
                {
                }
                try
                {
                    eContact.Save(folder);
                    return a.ch.aot();
                }
                catch (Exception ex)
                {
                    return a.ch.aow() + ex.Message;
                }
            }
            catch (Exception ex)
            {
                return a.ch.aow() + ex.Message;
            }
        }

        /// <summary>
        /// Builds an appointment from raw MIME text encoded as UTF-8. Empty input, or any failure,
        /// returns the same fallback text, and the exception is dropped.
        /// </summary>
        public string ImportAppointmentItems(Microsoft.Exchange.WebServices.Data.FolderId folder, String MimeContentData)
        {
            Microsoft.Exchange.WebServices.Data.Appointment eAppoitnment = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
            try
            {
                if (!String.IsNullOrEmpty(MimeContentData))
                {
                    byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(MimeContentData);
                    eAppoitnment.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent(a.ch.aos(), dataBytes);
                    eAppoitnment.Save(folder);
                    return a.ch.aot();
                }
            }
            catch (Exception)
            {

            }
            return a.ch.aox();
        }

        /// <summary>
        /// Rejects a date string that contains a fixed marker, then accepts anything
        /// DateTime.TryParse reads under the current culture.
        /// </summary>
        public bool validateTime(string dateInString)
        {
            if(dateInString.Contains(a.ch.aoy()))
            {
                return false;
            }
            DateTime date;
            if (DateTime.TryParse(dateInString, out date))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public string ImportAppointmentItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiCalendar mAppointment)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment eAppoitnment = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
                // Body, attachments, times, subject and location share one try, so the first
                // exception skips every field after it and the item is saved with what was set so
                // far.
                try
                {
                    if (!String.IsNullOrEmpty(mAppointment.BodyHtml))  // IF HTML BODY AVAILABLE
                    {
                        Microsoft.Exchange.WebServices.Data.MessageBody body = new Microsoft.Exchange.WebServices.Data.MessageBody();
                        body.BodyType = Microsoft.Exchange.WebServices.Data.BodyType.HTML;
                        body.Text = mAppointment.BodyHtml;
                        eAppoitnment.Body = body;
                    }
                    else
                    {
                        eAppoitnment.Body = mAppointment.Body;                      // IF TEXT ORIGINAL 
                    }
                    if (mAppointment.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment mApp in mAppointment.Attachments)
                        {
                            try
                            {
                                // One attachment that cannot be added is skipped without stopping
                                // the others.
                                eAppoitnment.Attachments.AddFileAttachment(mApp.FileName, mApp.BinaryData);
                            }
                            catch { }
                        }
                    }
                    // Start and End are set only when they pass validateTime. A failure leaves the
                    // server default in place.
                    if (validateTime(mAppointment.StartDate.ToString()))
                    {
                        eAppoitnment.Start = mAppointment.StartDate;
                    }
                    if (validateTime(mAppointment.EndDate.ToString()))
                    {
                        eAppoitnment.End = mAppointment.EndDate;
                    }
                    if (mAppointment.Subject != null)
                    {
                        eAppoitnment.Subject = mAppointment.Subject;
                    }
                    if (mAppointment.Location != null)
                    {
                        eAppoitnment.Location = mAppointment.Location;
                    }
                }
                catch { }
                try
                {
                    eAppoitnment.Save(folder);
                    return a.ch.aot();
                }
                catch (Exception ex)
                {
                    return a.ch.aow() + ex.Message;
                }
            }
            catch (Exception ex)
            {
                return a.ch.aow() + ex.Message;
            }
        }

        /// <summary>
        /// A note is uploaded as an email message whose item class is set to a fixed value, so the
        /// server files it as a note item.
        /// </summary>
        public string ImportStickyNoteItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiNote message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage eMessage = new Microsoft.Exchange.WebServices.Data.EmailMessage(exservices);
                try
                {
                    if (message.Body != null)
                    {
                        eMessage.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(Microsoft.Exchange.WebServices.Data.BodyType.Text, message.Body);
                    }
                    eMessage.ItemClass = a.ch.aoz();

                    if (message.Subject != null)
                    {
                        eMessage.Subject = message.Subject;
                    }
                }
                catch { }
                try
                {
                    eMessage.Save(folder);
                    return a.ch.aot();
                }
                catch (Exception ex)
                {
                    return a.ch.aow() + ex.Message;
                }
            }
            catch (Exception ex)
            {
                return a.ch.aow() + ex.Message;
            }
        }

        /// <summary>
        /// The task is created on the service passed in, not on exservices. message must convert to
        /// a MapiTask; any other item type throws on the cast and is returned as an error string.
        /// </summary>
        public string ImportActivityItems(ExchangeService service, Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                if (message != null)
                {
                    Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(service);

                    // The new MapiTask is replaced at once by the converted item.
                    Aspose.Email.Mapi.MapiTask taskContent = new Aspose.Email.Mapi.MapiTask();
                    taskContent = (MapiTask)(message.ToMapiMessageItem());

                    try
                    {
                        task.Body = taskContent.Body;

                        // attachment process
                        if (taskContent.Attachments.Count > 0)
                        {
                            foreach (Aspose.Email.Mapi.MapiAttachment mApp in taskContent.Attachments)
                            {
                                try
                                {
                                    task.Attachments.AddFileAttachment(mApp.FileName, mApp.BinaryData);
                                }
                                catch { }
                            }
                        }

                        task.StartDate = taskContent.StartDate;
                        task.Subject = taskContent.Subject;
                        task.DueDate = taskContent.DueDate;
                    }
                    catch { }
                    try
                    {
                        task.Save(folder);
                        return a.ch.aot();
                    }
                    catch (Exception ex)
                    {
                        return a.ch.aow() + ex.Message;
                    }
                }
                // A null message returns this text without contacting the server.
                return a.ch.apa();
            }
            catch (Exception ex)
            {
                return a.ch.aow() + ex.Message;
            }
        }

        /// <summary>
        /// Same field mapping as ImportActivityItems, but the task is taken directly and created on
        /// exservices.
        /// </summary>
        public string ImportTaskItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiTask mMapiTask)
        {
            try
            {
                if(mMapiTask != null)
                {
                    Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                    try
                    {
                        task.Body = mMapiTask.Body;
                        // attachment process
                        if (mMapiTask.Attachments.Count > 0)
                        {
                            foreach (Aspose.Email.Mapi.MapiAttachment mApp in mMapiTask.Attachments)
                            {
                                try
                                {
                                    task.Attachments.AddFileAttachment(mApp.FileName, mApp.BinaryData);
                                }
                                catch { }
                            }
                        }
                        task.StartDate = mMapiTask.StartDate;
                        task.Subject = mMapiTask.Subject;
                        task.DueDate = mMapiTask.DueDate;
                    }
                    catch { }
                    try
                    {
                        task.Save(folder);
                        return a.ch.aot();
                    }
                    catch (Exception ex)
                    {
                        return a.ch.aow() + ex.Message;
                    }
                }
                // A null task returns this text without contacting the server.
                return a.ch.apb();
            }
            catch (Exception ex)
            {
                return a.ch.aow() + ex.Message;
            }
        }


    }
}
