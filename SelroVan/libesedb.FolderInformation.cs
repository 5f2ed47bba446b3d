/*
 * Reads mailbox and folder records from an ESE database through this partial class's table
 * helpers, turns them into Mailbox and MailboxFolder objects, and shows them as WinForms tree
 * nodes. Load_ESEDB_MailInformation builds MailBoxList and gives each mailbox a root node. The
 * folder loaders for the 2003/2007, 2010 and 2013+ layouts depend on MailBoxList, so that method
 * has to run before them. Each loader reads folder rows, cleans the folder names, and hangs each
 * mailbox's folders under its node through CreateMailboxFolderTree. The fields MailBoxList,
 * MailBoxFolderList and treeView1 are shared by these methods, and every tree change here goes
 * through treeView1.Invoke when called off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Isam.Esent.Interop;
using System.IO;
using dramezo;
using System.Xml.Serialization;

namespace SelroVan
{
    public partial class libesedb
    {
        #region Function
        /// <summary>
        /// Builds the 2003/2007 public-folder list once, then attaches each mailbox's folders under
        /// RootNode. MailBoxFolderList works as a cache: when it is already non-null the folder
        /// table is not read again. The metadata pass and tree building still run on every call.
        /// </summary>
        public void Load_ESEDB_20032007_PublicFolderInformation(TreeNode RootNode)
        {
            // Only the first call reads the table. If the table, its columns or its rows are
            // missing, the list stays empty but non-null, so later calls do not try the read
            // again.
            if (MailBoxFolderList == null)
            {
                MailBoxFolderList = new List<MailboxFolder>();
                // A null lookup result skips all row reading; the method goes straight to metadata
                // and tree building with an empty list.
                Esedb_table_info fols_esedbtableinfo = GetTableName(Configuration.TABLE_PUBLIC_MAILBOX_FOLDER_INFORMATION, string.Empty);
                if (fols_esedbtableinfo != null)
                {
                    // Only the columns named in the comma-separated FOLDER_20032007_COLUMN string
                    // are requested. The returned descriptors decide which values
                    // ExtractMailBoxTableData reads for each row.
                    List<ColumnInfo> columnlist = TableColumnList(fols_esedbtableinfo.Table_Name, DatabaseHeaderInfo.FOLDER_20032007_COLUMN.Split(','));
                    if (columnlist != null)
                    {
                        List<Esedb_Data_Rows> fols_tabledatarowlist = ExtractMailBoxTableData(fols_esedbtableinfo.Table_Name, columnlist, false, string.Empty, String.Empty);
                        if (fols_tabledatarowlist != null)
                        {
                            // Each row yields one MailboxFolder. A row whose Rows collection is
                            // null is skipped and adds nothing.
                            foreach (Esedb_Data_Rows esedbtablerow in fols_tabledatarowlist)
                            {
                                MailboxFolder Fol = new MailboxFolder();
                                List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                if (rows != null)
                                {
                                    // These values, looked up by column in the row's hashtables,
                                    // become folder_id, parent_folder_id, mailbox_id, folder_name
                                    // and folder_class of the new folder.
                                    string folder_id = GetColumnValue(ColumnsInformation.PR_MAPPING_SIGNATURE, rows);
                                    string parent_folder_id = GetColumnValue(ColumnsInformation.PR_PARENT_FOLID, rows);
                                    string mailbox_id = GetColumnValue(ColumnsInformation.PR_MAILBOX_NUM, rows);
                                    string folder_name = GetColumnValue(ColumnsInformation.RESERVED1, rows);
                                    string folder_class = GetColumnValue(ColumnsInformation.RESERVED3, rows);
                                    string mailbox_name = Get_mailbox_name(mailbox_id);
                                    string table_name = string.Empty;

                                    if (!string.IsNullOrEmpty(mailbox_name))
                                    {
                                        // Removes trailing NUL ('\0') characters from the resolved
                                        // mailbox name. Null or empty names are left as they are.
                                        mailbox_name = mailbox_name.TrimEnd(Char.MinValue);
                                    }
                                    // Derives a per-folder table name from the hex text in
                                    // folder_id. Example: "1A000000000000F3" gives startid
                                    // "1A000000", which TrimEnd('0') turns into "1A" and parsing
                                    // turns into 26. lastid is "000000F3", which TrimStart('0')
                                    // turns into "F3". The candidate is "26-F3": the first half
                                    // becomes decimal while the second half stays hex.
                                    if (folder_id != null)
                                    {
                                        string startid = string.Empty;
                                        string lastid = string.Empty;
                                        // An id shorter than 8 characters leaves table_name empty.
                                        // An id of 8 to 15 characters gives an empty second half,
                                        // for example "26-".
                                        if (folder_id.Length >= 8)
                                        {
                                            if (folder_id.Length >= 8)
                                            {
                                                startid = folder_id.Substring(0, 8);
                                                // Trailing zeros are trimmed before parsing, so
                                                // "1A000000" parses as 0x1A = 26, not 0x1A000000. An
                                                // all-zero half becomes empty and is not parsed, so
                                                // the candidate then starts with "-".
                                                startid = startid.TrimEnd('0');
                                                if (!string.IsNullOrEmpty(startid))
                                                {
                                                    // NumberStyles.HexNumber accepts only hex digits and
                                                    // throws FormatException on anything else; nothing
                                                    // in this method catches it. Eight digits with the
                                                    // top bit set, such as "FFFFFFFF", parse to the
                                                    // negative int -1 rather than overflowing.
                                                    startid = int.Parse(startid, System.Globalization.NumberStyles.HexNumber).ToString();
                                                }
                                            }
                                            if (folder_id.Length >= 16)
                                            {
                                                // Characters 8 to 15 form the second half. Leading
                                                // zeros are removed and the remaining hex text is
                                                // kept as written, without parsing.
                                                lastid = folder_id.Substring(8, 8);
                                                lastid = lastid.TrimStart('0');
                                            }
                                            table_name = startid + "-" + lastid;
                                            // Both the candidate and the raw folder_id go to
                                            // GetTableName. A found table's real Table_Name
                                            // replaces the candidate; otherwise table_name is
                                            // cleared, so the folder records no table.
                                            Esedb_table_info tblconfigprop_propiddata_esedbtableinfo = GetTableName(table_name, folder_id);
                                            if (tblconfigprop_propiddata_esedbtableinfo != null)
                                            {
                                                table_name = tblconfigprop_propiddata_esedbtableinfo.Table_Name;
                                            }
                                            else
                                            {
                                                table_name = string.Empty;
                                            }
                                        }
                                    }

                                    // Strips a fixed set of marker strings from the display name.
                                    // Each Replace works on the result of the one before, so
                                    // reordering them can change the output when one marker
                                    // contains another. ReplaceInvalidChars runs last, leaving no
                                    // character that Path.GetInvalidFileNameChars lists.
                                    folder_name = folder_name.Replace(ColumnsInformation.PR_PUBLICFOLDER_ROOT, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._01PublicFolderRoot, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._01EFBF_BD, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._01VfB_18, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._01_18, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation.PR_TOM_INFO, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._95PublicFolder_95, string.Empty);
                                    folder_name = folder_name.Replace(ColumnsInformation._3, string.Empty);
                                    folder_name = ReplaceInvalidChars(folder_name);

                                    // Fields are copied even when table_name is empty or folder_id
                                    // is null, so every row with non-null Rows appears in
                                    // MailBoxFolderList.
                                    Fol.folder_id = folder_id;
                                    Fol.parent_folder_id = parent_folder_id;
                                    Fol.folder_name = folder_name;
                                    Fol.mailbox_id = mailbox_id;
                                    Fol.mailbox_name = mailbox_name;
                                    Fol.folder_class = folder_class;
                                    Fol.table_name = table_name;
                                    MailBoxFolderList.Add(Fol);
                                }
                            }
                        }
                    }
                }
            }
            // Runs for every cached folder on every call, before any folder node exists. It passes
            // the folder's mailbox id, parent id and cleaned name.
            foreach (MailboxFolder mbox in MailBoxFolderList)
            {
                ExtractMailBoxMetaData(mbox.mailbox_id, mbox.parent_folder_id, mbox.folder_name);
            }
            //Add Directories to Root
            if (MailBoxList != null)
            {
                // Mailboxes come from Load_ESEDB_MailInformation. When MailBoxList is null, no
                // tree nodes are created at all.
                foreach (Mailbox mailInfo in MailBoxList)
                {
                    string mailId = mailInfo.mailbox_id;
                    ShowLogMessage(Configuration.ADD_ROOT_MAILBOX_FOLDER + mailInfo.mailbox_name);
                    // Nodes must be created on the UI thread. Control.Invoke runs the delegate
                    // there and blocks until it finishes, so RootMailBoxNode is set before the
                    // folder tree below uses it.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                // A root node created earlier, for example by
                                // Load_ESEDB_MailInformation, is reused, so repeated calls do not
                                // add a second node for the same mailbox. New nodes go under
                                // RootNode.
                                if (mailInfo.RootMailBoxNode == null)
                                {
                                    mailInfo.RootMailBoxNode = RootNode.Nodes.Add(mailInfo.mailbox_name);
                                }
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (mailInfo.RootMailBoxNode == null)
                            {
                                mailInfo.RootMailBoxNode = RootNode.Nodes.Add(mailInfo.mailbox_name);
                            }
                        }
                        catch { }
                    }

                    // Get_MailBox_Folder_List is given the mailbox id. Its result is stored on the
                    // mailbox and handed to the string overload of CreateMailboxFolderTree
                    // together with the mailbox's root node.
                    List<MailboxFolder> filter_foldr = Get_MailBox_Folder_List(mailId);
                    mailInfo.FolderList = filter_foldr;
                    CreateMailboxFolderTree(filter_foldr, mailInfo.RootMailBoxNode, mailId);
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                        }));
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as the public-folder loader, for 2003/2007 private folders, with three
        /// differences. There is no ExtractMailBoxMetaData pass, new mailbox nodes go at the top
        /// level of treeView1 instead of under a given root, and the Mailbox overload of
        /// CreateMailboxFolderTree is used. Both 2003/2007 loaders test the same MailBoxFolderList,
        /// so whichever runs first fills it and the other reuses those rows.
        /// </summary>
        public void Load_ESEDB_20032007_PrivateFolderInformation()
        {
            if (MailBoxFolderList == null)
            {
                MailBoxFolderList = new List<MailboxFolder>();
                // If the private folder table is not found, the list stays empty and only mailbox
                // root nodes are created below.
                Esedb_table_info fols_esedbtableinfo = GetTableName(Configuration.TABLE_PRIVATE_MAILBOX_FOLDER_INFORMATION, string.Empty);
                if (fols_esedbtableinfo != null)
                {
                    List<ColumnInfo> columnlist = TableColumnList(fols_esedbtableinfo.Table_Name, DatabaseHeaderInfo.FOLDER_20032007_COLUMN.Split(','));
                    if (columnlist != null)
                    {
                        List<Esedb_Data_Rows> fols_tabledatarowlist = ExtractMailBoxTableData(fols_esedbtableinfo.Table_Name, columnlist, false, string.Empty, String.Empty);
                        if (fols_tabledatarowlist != null)
                        {
                            // Rows with null Rows are skipped. Every other row adds exactly one
                            // MailboxFolder, even if some of its values are empty.
                            foreach (Esedb_Data_Rows esedbtablerow in fols_tabledatarowlist)
                            {
                                MailboxFolder Fol = new MailboxFolder();
                                List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                if (rows != null)
                                {
                                    string row_folder_id = GetColumnValue(ColumnsInformation.PR_MAPPING_SIGNATURE, rows);
                                    string row_parent_folder_id = GetColumnValue(ColumnsInformation.PR_PARENT_FOLID, rows);
                                    string row_mailbox_id = GetColumnValue(ColumnsInformation.PR_MAILBOX_NUM, rows);
                                    string row_folder_name = GetColumnValue(ColumnsInformation.RESERVED1, rows);
                                    // Resolves the mailbox name from the row's own mailbox id, so
                                    // folders of one mailbox share the name that Get_mailbox_name
                                    // returns for that id.
                                    string mailbox_name = Get_mailbox_name(row_mailbox_id);
                                    string folder_class = GetColumnValue(ColumnsInformation.RESERVED3, rows);
                                    string table_name = string.Empty;

                                    if (!string.IsNullOrEmpty(mailbox_name))
                                    {
                                        mailbox_name = mailbox_name.TrimEnd(Char.MinValue);
                                    }
                                    // Same table-name derivation as the public loader. Example:
                                    // "0C00000000000A10" gives "0C000000", then "0C", then 12, and
                                    // "00000A10" gives "A10", for a candidate of "12-A10".
                                    if (row_folder_id != null)
                                    {
                                        string startid = string.Empty;
                                        string lastid = string.Empty;
                                        if (row_folder_id.Length >= 8)
                                        {
                                            if (row_folder_id.Length >= 8)
                                            {
                                                startid = row_folder_id.Substring(0, 8);
                                                startid = startid.TrimEnd('0');
                                                if (!string.IsNullOrEmpty(startid))
                                                {
                                                    // Only the first half is converted to decimal. A
                                                    // trimmed "10000000" becomes "1" and parses to 1.
                                                    startid = int.Parse(startid, System.Globalization.NumberStyles.HexNumber).ToString();
                                                }
                                            }
                                            if (row_folder_id.Length >= 16)
                                            {
                                                lastid = row_folder_id.Substring(8, 8);
                                                lastid = lastid.TrimStart('0');
                                            }
                                            table_name = startid + "-" + lastid;
                                            // A found table replaces the candidate with its real
                                            // name; otherwise table_name is cleared.
                                            Esedb_table_info esedb_tableinfo = GetTableName(table_name, row_folder_id);
                                            if (esedb_tableinfo != null)
                                            {
                                                table_name = esedb_tableinfo.Table_Name;
                                            }
                                            else
                                            {
                                                table_name = string.Empty;
                                            }
                                        }
                                    }

                                    // Uses the same marker removal as the public loader, including
                                    // the public-folder markers, and then ReplaceInvalidChars.
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation.PR_PUBLICFOLDER_ROOT, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._01PublicFolderRoot, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._01EFBF_BD, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._01VfB_18, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._01_18, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation.PR_TOM_INFO, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._95PublicFolder_95, string.Empty);
                                    row_folder_name = row_folder_name.Replace(ColumnsInformation._3, string.Empty);
                                    row_folder_name = ReplaceInvalidChars(row_folder_name);

                                    // Fills the folder even when table_name stayed empty, so
                                    // folders without a matching table still appear in the list.
                                    Fol.folder_id = row_folder_id;
                                    Fol.parent_folder_id = row_parent_folder_id;
                                    Fol.folder_name = row_folder_name;
                                    Fol.mailbox_id = row_mailbox_id;
                                    Fol.mailbox_name = mailbox_name;
                                    Fol.folder_class = folder_class;
                                    Fol.table_name = table_name;
                                    MailBoxFolderList.Add(Fol);
                                }
                            }
                        }
                    }
                }
            }
            //Add Directories to Root
            if (MailBoxList != null)
            {
                foreach (Mailbox mailInfo in MailBoxList)
                {
                    string mailId = mailInfo.mailbox_id;
                    ShowLogMessage(Configuration.ADD_ROOT_MAILBOX_FOLDER + mailInfo.mailbox_name);
                    // Invoke blocks until the node is added on the UI thread, so the folder tree
                    // below sees the new root node.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            // Creates a top-level node only when the mailbox has none, for example
                            // when creating it in Load_ESEDB_MailInformation failed.
                            if (mailInfo.RootMailBoxNode == null)
                            {
                                try
                                {
                                    mailInfo.RootMailBoxNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                }
                                catch { }
                            }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (mailInfo.RootMailBoxNode == null)
                            {
                                TreeNode RootPFNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                mailInfo.RootMailBoxNode = RootPFNode;
                            }
                        }
                        catch { }
                    }
                    // Unlike the public loader, a null folder list skips tree building and leaves
                    // FolderList unchanged.
                    List<MailboxFolder> filter_foldr = Get_MailBox_Folder_List(mailId);
                    if (filter_foldr != null)
                    {
                        mailInfo.FolderList = filter_foldr;
                        // The Mailbox overload looks up child folders by mailbox.mailbox_id and
                        // attaches them under RootMailBoxNode.
                        CreateMailboxFolderTree(filter_foldr, mailInfo.RootMailBoxNode, mailInfo);
                    }
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                        }));
                    }
                }
            }
        }
        /// <summary>
        /// 2010 layout: folder rows are read per mailbox, from the table GetTableName returns for
        /// TABLE_GETFOLDERPROPERTIES with the mailbox id as second argument, using the 2003/2007
        /// column list. No table name is derived from the folder id; every folder's table_name is
        /// simply its mailbox id. There is no cache, so every call reads every mailbox's table
        /// again.
        /// </summary>
        public void Load_ESEDB_2010_PrivateFolderInformation()
        {
            if (MailBoxList != null)
            {
                foreach (Mailbox mailInfo in MailBoxList)
                {
                    // A new list is made for each mailbox, so each mailbox's FolderList gets its
                    // own list. After the loop, MailBoxFolderList holds only the last mailbox's
                    // folders.
                    MailBoxFolderList = new List<MailboxFolder>();
                    // When no table is found for this mailbox, the empty list is still assigned
                    // and the mailbox still gets a root node.
                    Esedb_table_info foltables_esedbtableinfo = GetTableName(Configuration.TABLE_GETFOLDERPROPERTIES, mailInfo.mailbox_id);
                    if (foltables_esedbtableinfo != null)
                    {
                        List<ColumnInfo> foltablescolumnlist = TableColumnList(foltables_esedbtableinfo.Table_Name, DatabaseHeaderInfo.FOLDER_20032007_COLUMN.Split(','));
                        if (foltablescolumnlist != null)
                        {
                            List<Esedb_Data_Rows> foltablestabledatarowlist = ExtractMailBoxTableData(foltables_esedbtableinfo.Table_Name, foltablescolumnlist, false, string.Empty, String.Empty);
                            if (foltablestabledatarowlist != null)
                            {
                                foreach (Esedb_Data_Rows esedbtablerow in foltablestabledatarowlist)
                                {
                                    MailboxFolder Fol = new MailboxFolder();
                                    List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                    if (rows != null)
                                    {
                                        // The mailbox id is read from the row here rather than
                                        // taken from mailInfo, and Get_mailbox_name resolves the
                                        // name from that id.
                                        string foltablesfolder_id = GetColumnValue(ColumnsInformation.PR_MAPPING_SIGNATURE, rows);
                                        string foltablesparent_folder_id = GetColumnValue(ColumnsInformation.PR_PARENT_FOLID, rows);
                                        string foltablesmailbox_id = GetColumnValue(ColumnsInformation.PR_MAILBOX_NUM, rows);
                                        string foltablesfolder_name = GetColumnValue(ColumnsInformation.RESERVED1, rows);
                                        string foltablesfolder_class = GetColumnValue(ColumnsInformation.RESERVED3, rows);
                                        string foltablesmailbox_name = Get_mailbox_name(foltablesmailbox_id);

                                        // Uses the same ordered marker removal and
                                        // invalid-character stripping as the 2003/2007 loaders.
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation.PR_PUBLICFOLDER_ROOT, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01PublicFolderRoot, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01EFBF_BD, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01VfB_18, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01_18, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation.PR_TOM_INFO, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._95PublicFolder_95, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._3, string.Empty);
                                        foltablesfolder_name = ReplaceInvalidChars(foltablesfolder_name);

                                        Fol.folder_id = foltablesfolder_id;
                                        Fol.parent_folder_id = foltablesparent_folder_id;
                                        Fol.folder_name = foltablesfolder_name;
                                        Fol.mailbox_id = foltablesmailbox_id;
                                        Fol.mailbox_name = foltablesmailbox_name;
                                        Fol.folder_class = foltablesfolder_class;
                                        // table_name holds the mailbox id for every folder of this
                                        // mailbox, not a per-folder table.
                                        Fol.table_name = foltablesmailbox_id;
                                        MailBoxFolderList.Add(Fol);
                                    }
                                }
                            }
                        }
                    }
                    // FolderList points at the same list object that CreateMailboxFolderTree later
                    // walks, so the folder_node values set there are visible through
                    // mailInfo.FolderList.
                    mailInfo.FolderList = MailBoxFolderList;
                    // Invoke blocks until the node exists, so RootMailBoxNode is ready for the
                    // tree building below.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                if (mailInfo.RootMailBoxNode == null)
                                {
                                    TreeNode RootPFNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                    mailInfo.RootMailBoxNode = RootPFNode;
                                }
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (mailInfo.RootMailBoxNode == null)
                            {
                                TreeNode RootPFNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                mailInfo.RootMailBoxNode = RootPFNode;
                            }
                        }
                        catch { }
                    }
                    if (MailBoxFolderList != null)
                    {
                        mailInfo.FolderList = MailBoxFolderList;
                        // Hangs this mailbox's folders under its root node, looking them up by
                        // mailInfo.mailbox_id.
                        CreateMailboxFolderTree(MailBoxFolderList, mailInfo.RootMailBoxNode, mailInfo);
                    }
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                        }));
                    }
                }
            }
        }
        /// <summary>
        /// 2013 and later: for each mailbox, the folder table is found by appending the mailbox id
        /// to TABLE_GETPROPERTIESLIST, and the FOLDER_2013_2016_2019_COLUMN set is read. Ids come
        /// from PR_FOLDERID and PR_PARENT_FOLDERID, and the content count is kept as message_count.
        /// As in the 2010 loader, there is one new list per mailbox and no cache.
        /// </summary>
        public void Load_ESEDB_2013_2016_2016_PrivateFolderInformation()
        {
            if (MailBoxList != null)
            {
                foreach (Mailbox mailInfo in MailBoxList)
                {
                    MailBoxFolderList = new List<MailboxFolder>();
                    // The table name is built by string concatenation with the mailbox id; the
                    // second argument to GetTableName is empty here.
                    Esedb_table_info foltables_esedbtableinfo = GetTableName(Configuration.TABLE_GETPROPERTIESLIST + mailInfo.mailbox_id, string.Empty);
                    if (foltables_esedbtableinfo != null)
                    {
                        List<ColumnInfo> foltablescolumnlist = TableColumnList(foltables_esedbtableinfo.Table_Name, DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN.Split(','));
                        if (foltablescolumnlist != null)
                        {
                            List<Esedb_Data_Rows> foltablestabledatarowlist = ExtractMailBoxTableData(foltables_esedbtableinfo.Table_Name, foltablescolumnlist, false, string.Empty, String.Empty);
                            if (foltablestabledatarowlist != null)
                            {
                                foreach (Esedb_Data_Rows esedbtablerow in foltablestabledatarowlist)
                                {
                                    MailboxFolder Fol = new MailboxFolder();
                                    List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                    if (rows != null)
                                    {
                                        // These folders use different columns than the older
                                        // layouts. The mailbox id is taken from the mailbox being
                                        // processed rather than from the row.
                                        string foltablesfolder_id = GetColumnValue(ColumnsInformation.PR_FOLDERID, rows);
                                        string foltablesparent_folder_id = GetColumnValue(ColumnsInformation.PR_PARENT_FOLDERID, rows);
                                        string foltablesmailbox_id = mailInfo.mailbox_id;
                                        string foltablesfolder_name = GetColumnValue(ColumnsInformation.PR_DISPLAYNAME, rows);
                                        string foltablesfolder_class = GetColumnValue(ColumnsInformation.PR_CONTAINER_CLASS, rows);
                                        // The content count is stored as the text GetColumnValue
                                        // returns, without parsing.
                                        string foltablesmessage_count = GetColumnValue(ColumnsInformation.PR_CONTENT_COUNT, rows);
                                        string foltablesmailbox_name = Get_mailbox_name(foltablesmailbox_id);

                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation.PR_PUBLICFOLDER_ROOT, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01PublicFolderRoot, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01EFBF_BD, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01VfB_18, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01_18, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation.PR_TOM_INFO, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._95PublicFolder_95, string.Empty);
                                        foltablesfolder_name = foltablesfolder_name.Replace(ColumnsInformation._3, string.Empty);
                                        // Uses the same ordered marker removal and
                                        // invalid-character stripping as the other loaders.
                                        foltablesfolder_name = ReplaceInvalidChars(foltablesfolder_name);

                                        Fol.folder_id = foltablesfolder_id;
                                        Fol.parent_folder_id = foltablesparent_folder_id;
                                        Fol.folder_name = foltablesfolder_name;
                                        Fol.mailbox_id = foltablesmailbox_id;
                                        Fol.mailbox_name = foltablesmailbox_name;
                                        Fol.folder_class = foltablesfolder_class;
                                        Fol.message_count = foltablesmessage_count;
                                        // As in the 2010 loader, table_name is the mailbox id for
                                        // every folder of the mailbox.
                                        Fol.table_name = foltablesmailbox_id;
                                        MailBoxFolderList.Add(Fol);
                                    }
                                }
                            }
                        }
                    }
                    mailInfo.FolderList = MailBoxFolderList;
                    if (treeView1.InvokeRequired)
                    {
                        // Invoke blocks until the top-level node exists, so the tree building
                        // below has a parent node.
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                if (mailInfo.RootMailBoxNode == null)
                                {
                                    TreeNode RootPFNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                    mailInfo.RootMailBoxNode = RootPFNode;
                                }
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (mailInfo.RootMailBoxNode == null)
                            {
                                TreeNode RootPFNode = treeView1.Nodes.Add(mailInfo.mailbox_name);
                                mailInfo.RootMailBoxNode = RootPFNode;
                            }
                        }
                        catch { }
                    }
                    if (MailBoxFolderList != null)
                    {
                        mailInfo.FolderList = MailBoxFolderList;
                        // Attaches this mailbox's folders under its root node, matched by
                        // mailInfo.mailbox_id.
                        CreateMailboxFolderTree(MailBoxFolderList, mailInfo.RootMailBoxNode, mailInfo);
                    }
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                        }));
                    }
                }
            }
        }

        #endregion

        #region Common Function

        /// <summary>
        /// Splits on every character from Path.GetInvalidFileNameChars and joins the pieces with
        /// nothing, which deletes those characters. For example, "Inbox/a:b" becomes "Inboxab" on
        /// Windows. An empty string returns empty, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public string ReplaceInvalidChars(string filename)
        {
            return string.Join("", filename.Split(Path.GetInvalidFileNameChars()));
        }
        /// <summary>
        /// Rebuilds MailBoxList from the mailbox table on every call, choosing the column set by
        /// exchange_database_version, and adds one node per mailbox under RootNode. A missing
        /// table, or a version matching neither branch, leaves MailBoxList empty but non-null, so
        /// the folder loaders then add nothing.
        /// </summary>
        public void Load_ESEDB_MailInformation(TreeNode RootNode)
        {
            // The list is replaced on each call. Nodes added to the tree by an earlier call are
            // not removed here.
            MailBoxList = new List<Mailbox>();
            Esedb_table_info mbx_esedbtableinfo = GetTableName(Configuration.TABLE_MAILBOX_ACCOUNT_INPROPERTY07, string.Empty);
            if (mbx_esedbtableinfo != null)
            {
                // The three older version constants select MAILBOX_20032007_COLUMN. The name comes
                // from RESERVED1 and the id from PR_MAILBOX_NUM.
                if (exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_20003 || exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_2003 || exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_2007)
                {
                    List<ColumnInfo> mbxcolumnlist = TableColumnList(mbx_esedbtableinfo.Table_Name, DatabaseHeaderInfo.MAILBOX_20032007_COLUMN.Split(','));
                    if (mbxcolumnlist != null)
                    {
                        List<Esedb_Data_Rows> mbxtabledatarowlist = ExtractMailBoxTableData(mbx_esedbtableinfo.Table_Name, mbxcolumnlist, false, string.Empty, String.Empty);
                        if (mbxtabledatarowlist != null)
                        {
                            foreach (Esedb_Data_Rows esedbtablerow in mbxtabledatarowlist)
                            {
                                Mailbox MBX = new Mailbox();
                                List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                if (rows != null)
                                {
                                    // Only the name and id are kept for these versions;
                                    // message_count is not set.
                                    string strMailBoxName = GetColumnValue(ColumnsInformation.RESERVED1, rows);
                                    string mailbox_id = GetColumnValue(ColumnsInformation.PR_MAILBOX_NUM, rows);
                                    MBX.mailbox_id = mailbox_id;
                                    // Cleans the name in order: remove EX and a marker, turn
                                    // _01_18 into "-", remove MAILBOX_NAME_1, then strip invalid
                                    // file-name characters. The 2010+ branch applies _01_18 after
                                    // MAILBOX_NAME_1. Because each Replace works on the previous
                                    // result, this order can matter when the markers overlap.
                                    strMailBoxName = strMailBoxName.Replace(DatabaseHeaderInfo.EX, string.Empty);
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation._01_18, "-");
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation.MAILBOX_NAME_1, string.Empty);
                                    strMailBoxName = ReplaceInvalidChars(strMailBoxName);
                                    // Caps the name at 60 characters; a 75-character name keeps
                                    // its first 60. The capped text is both mailbox_name and the
                                    // node text, and the folder loaders later reuse it.
                                    if (strMailBoxName.Length > 60)
                                    {
                                        strMailBoxName = strMailBoxName.Substring(0, 60);
                                    }
                                    MBX.mailbox_name = strMailBoxName;
                                    // RootMBXNode is captured by the delegate. Because Invoke
                                    // waits for the delegate to finish, the value set inside it is
                                    // visible afterwards. If Nodes.Add throws, the node stays
                                    // null.
                                    TreeNode RootMBXNode = null;
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(new MethodInvoker(delegate ()
                                        {
                                            try
                                            {
                                                RootMBXNode = RootNode.Nodes.Add(strMailBoxName);
                                            }
                                            catch { }
                                        }));
                                    }
                                    else
                                    {
                                        try
                                        {
                                            RootMBXNode = RootNode.Nodes.Add(strMailBoxName);
                                        }
                                        catch { }
                                    }
                                    // A null node here makes the folder loaders create a fresh
                                    // node for this mailbox later, at the parent each loader
                                    // chooses.
                                    MBX.RootMailBoxNode = RootMBXNode;
                                    MailBoxList.Add(MBX);
                                }
                            }
                        }
                    }
                }
                else if (exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_2010 || exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_2013 || exchange_database_version == DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_2016)
                {
                    // The 2010, 2013 and 2016 versions read MAILBOX_2013_2016_2019_COLUMN. The
                    // name comes from PR_DISPLAYNAME, the id from RESERVED11, and a content count
                    // is kept too.
                    List<ColumnInfo> mbxcolumnlist = TableColumnList(mbx_esedbtableinfo.Table_Name, DatabaseHeaderInfo.MAILBOX_2013_2016_2019_COLUMN.Split(','));
                    if (mbxcolumnlist != null)
                    {
                        List<Esedb_Data_Rows> mbxtabledatarowlist = ExtractMailBoxTableData(mbx_esedbtableinfo.Table_Name, mbxcolumnlist, false, string.Empty, String.Empty);
                        if (mbxtabledatarowlist != null)
                        {
                            foreach (Esedb_Data_Rows esedbtablerow in mbxtabledatarowlist)
                            {
                                Mailbox MBX = new Mailbox();
                                List<System.Collections.Hashtable> rows = esedbtablerow.Rows;
                                if (rows != null)
                                {
                                    string strMailBoxName = GetColumnValue(ColumnsInformation.PR_DISPLAYNAME, rows);
                                    string mailbox_id = GetColumnValue(ColumnsInformation.RESERVED11, rows);
                                    string message_count = GetColumnValue(ColumnsInformation.PR_CONTENT_COUNT, rows);
                                    MBX.mailbox_id = mailbox_id;
                                    // Same cleaning steps as the older branch, except that _01_18
                                    // becomes "-" only after MAILBOX_NAME_1 has been removed.
                                    strMailBoxName = strMailBoxName.Replace(DatabaseHeaderInfo.EX, string.Empty);
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation._01EFBF_BDEFBF_BD, string.Empty);
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation.MAILBOX_NAME_1, string.Empty);
                                    strMailBoxName = strMailBoxName.Replace(ColumnsInformation._01_18, "-");
                                    strMailBoxName = ReplaceInvalidChars(strMailBoxName);
                                    // The same 60-character cap keeps node text and mailbox_name
                                    // identical to the older branch's rule.
                                    if (strMailBoxName.Length > 60)
                                    {
                                        strMailBoxName = strMailBoxName.Substring(0, 60);
                                    }
                                    MBX.mailbox_name = strMailBoxName;
                                    MBX.message_count = message_count;
                                    // Captured by the delegate below. Invoke blocks, so the node
                                    // is assigned before MBX.RootMailBoxNode reads it.
                                    TreeNode RootMBXNode = null;
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(new MethodInvoker(delegate ()
                                        {
                                            try
                                            {
                                                RootMBXNode = RootNode.Nodes.Add(strMailBoxName);
                                            }
                                            catch { }
                                        }));
                                    }
                                    else
                                    {
                                        try
                                        {
                                            RootMBXNode = RootNode.Nodes.Add(strMailBoxName);
                                        }
                                        catch { }
                                    }
                                    // A null node, left when Nodes.Add failed, lets the folder
                                    // loaders create one later.
                                    MBX.RootMailBoxNode = RootMBXNode;
                                    MailBoxList.Add(MBX);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Takes the folders that Get_Folder_List_By_Parent returns for the mailbox id and adds
        /// them under mainNode. Folders whose name matches one of the listed system-folder
        /// constants get no node, and no CreateFolderTree call is made for them from here. A DEPEND
        /// folder gets no node either, but its children are attached directly to mainNode. Every
        /// other folder gets a node and passes it to CreateFolderTree.
        /// </summary>
        private void CreateMailboxFolderTree(List<MailboxFolder> MailBoxFolderList, TreeNode mainNode, string mailbox)
        {
            // A null or empty result adds nothing under mainNode.
            List<MailboxFolder> drs = Get_Folder_List_By_Parent(MailBoxFolderList, mailbox);
            if (drs != null && drs.Count > 0)
            {
                foreach (MailboxFolder dr in drs)
                {
                    bool skipnode = false;
                    // String == in C# is an exact, case-sensitive ordinal comparison, so a name
                    // differing only in case or spacing is not skipped.
                    if (dr.folder_name == ColumnsInformation.FOLDERS)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.DEFERRED_ERROR)
                    {
                        skipnode = true;

                    }
                    else if (dr.folder_name == ColumnsInformation.CONFLICTS)
                    {
                        skipnode = true;

                    }
                    else if (dr.folder_name == ColumnsInformation.LOCAL_FAILURES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == (ColumnsInformation.BODYUTILS))
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.SERVER_FAILURES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.SYNC_ISSUES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.JUNK_EMAIL)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.RSS_SUBSCRIPTIONS)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.DEPEND)
                    {
                        // Flattens one level: DEPEND's children go straight under mainNode instead
                        // of under a DEPEND node.
                        CreateFolderTree(mainNode, dr.folder_id, MailBoxFolderList);
                        skipnode = true;
                    }
                    else
                    {
                        skipnode = false;
                    }
                    // Each kept folder's node uses folder_name as both key and text, with the
                    // image from GetFolderImageIndex for its class and name.
                    if (!skipnode)
                    {
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke(new MethodInvoker(delegate ()
                            {
                                try
                                {
                                    // Runs on the UI thread via Invoke. folder_node records the
                                    // new node on the shared MailboxFolder object, and
                                    // CreateFolderTree receives that node and the folder id so the
                                    // folder's children hang under it.
                                    int imageListIndex = GetFolderImageIndex(dr.folder_class, dr.folder_name);
                                    TreeNode childNode = mainNode.Nodes.Add(dr.folder_name, dr.folder_name, imageListIndex, imageListIndex);
                                    dr.folder_node = childNode;
                                    CreateFolderTree(childNode, dr.folder_id, MailBoxFolderList);
                                }
                                catch { }
                            }));
                        }
                        else
                        {
                            try
                            {
                                // Same steps when already on the UI thread: pick the image, add
                                // the node, record it in folder_node, then hand it to
                                // CreateFolderTree.
                                int imageListIndex = GetFolderImageIndex(dr.folder_class, dr.folder_name);
                                TreeNode childNode = mainNode.Nodes.Add(dr.folder_name, dr.folder_name, imageListIndex, imageListIndex);
                                dr.folder_node = childNode;
                                CreateFolderTree(childNode, dr.folder_id, MailBoxFolderList);
                            }
                            catch { }
                        }


                    }
                }
            }
        }
        /// <summary>
        /// Mailbox overload, looked up by mailbox.mailbox_id. It skips the same system names plus
        /// ROOT_PUBLIC_DATABASE. Here only folders named DEPEND or with an empty name lead to
        /// CreateFolderTree calls, and those attach their children directly to mainNode.
        /// </summary>
        private void CreateMailboxFolderTree(List<MailboxFolder> MailBoxFolderList, TreeNode mainNode, Mailbox mailbox)
        {
            // A null or empty result leaves mainNode without children from this call.
            List<MailboxFolder> drs = Get_Folder_List_By_Parent(MailBoxFolderList, mailbox.mailbox_id);
            if (drs != null && drs.Count > 0)
            {
                foreach (MailboxFolder dr in drs)
                {
                    bool skipnode = false;
                    if (dr.folder_name == ColumnsInformation.FOLDERS)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.DEFERRED_ERROR)
                    {
                        skipnode = true;

                    }
                    else if (dr.folder_name == ColumnsInformation.CONFLICTS)
                    {
                        skipnode = true;

                    }
                    else if (dr.folder_name == ColumnsInformation.LOCAL_FAILURES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == (ColumnsInformation.BODYUTILS))
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.SERVER_FAILURES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.SYNC_ISSUES)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.JUNK_EMAIL)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.RSS_SUBSCRIPTIONS)
                    {
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.ROOT_PUBLIC_DATABASE)
                    {
                        // Excludes the public-database root, so its name never appears as a node
                        // under a mailbox.
                        skipnode = true;
                    }
                    else if (dr.folder_name == ColumnsInformation.DEPEND)
                    {
                        // DEPEND's children are placed directly under mainNode; the DEPEND folder
                        // itself gets no node.
                        CreateFolderTree(mainNode, dr.folder_id, MailBoxFolderList);
                        skipnode = true;
                    }
                    else if (dr.folder_name == string.Empty)
                    {
                        // A folder with an empty name (for example one whose whole name was
                        // removed by the marker cleaning) is treated like DEPEND: its children go
                        // directly under mainNode.
                        CreateFolderTree(mainNode, dr.folder_id, MailBoxFolderList);
                        skipnode = true;
                    }
                    else
                    {
                        skipnode = true;
                    }
                    if (!skipnode)
                    {
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke(new MethodInvoker(delegate ()
                            {
                                try
                                {
                                    int imageListIndex = GetFolderImageIndex(dr.folder_class, dr.folder_name);
                                    TreeNode childNode = mainNode.Nodes.Add(dr.folder_name, dr.folder_name, imageListIndex, imageListIndex);
                                    dr.folder_node = childNode;
                                    CreateFolderTree(childNode, dr.folder_id, MailBoxFolderList);
                                }
                                catch { }
                            }));
                        }
                        else
                        {
                            try
                            {
                                int imageListIndex = GetFolderImageIndex(dr.folder_class, dr.folder_name);
                                TreeNode childNode = mainNode.Nodes.Add(dr.folder_name, dr.folder_name, imageListIndex, imageListIndex);
                                dr.folder_node = childNode;
                                CreateFolderTree(childNode, dr.folder_id, MailBoxFolderList);
                            }
                            catch { }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text between left and right, starting the search at beginIndex, and
        /// reports in lastLindex where the right delimiter starts. Example: text "a[b]c[d]", left
        /// "[", right "]", beginIndex 3. "[" is found at 5, so the start becomes 6; "]" is found at
        /// 7; the result is "d" and lastLindex is 7.
        /// </summary>
        public string StartFindTextBetween(string text, string left, string right, int beginIndex, out int lastLindex)
        {
            string result = string.Empty;
            // lastLindex stays 0 whenever nothing is found or an exception is caught, so 0 does
            // not by itself mean a match.
            lastLindex = 0;
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    if (!string.IsNullOrEmpty(left))
                    {
                        // Searching from beginIndex lets a caller skip earlier occurrences. A
                        // beginIndex past the end of the text makes IndexOf throw, and the catch
                        // turns that into an empty result.
                        beginIndex = text.IndexOf(left, beginIndex);
                        if (beginIndex == -1)
                        {
                            return string.Empty;
                        }
                    }
                    // Moves past the left delimiter so it is not part of the result. When left is
                    // empty, the search for right starts at beginIndex unchanged.
                    beginIndex += left.Length;
                    int endIndex = 0;
                    // An empty right delimiter means the result runs to the end of the text.
                    if (string.IsNullOrEmpty(right))
                    {
                        endIndex = text.Length;
                    }
                    else
                    {
                        endIndex = text.IndexOf(right, beginIndex);
                    }
                    if (endIndex == -1)
                    {
                        return string.Empty;
                    }
                    // lastLindex marks where the right delimiter starts, or text.Length when right
                    // is empty. When left and right are the same string, passing it back as
                    // beginIndex finds that same delimiter as the next left.
                    lastLindex = endIndex;
                    // Trim removes surrounding whitespace, so "[ d ]" also yields "d".
                    result = text.Substring(beginIndex, endIndex - beginIndex).Trim();
                }
                catch
                {
                }
            }
            return result;
        }
        /// <summary>
        /// Same delimiter search as StartFindTextBetween, but always from the start of the text and
        /// without reporting an index. Example: "Name: &lt;Bob&gt; x" with "&lt;" and "&gt;":
        /// "&lt;" is at 6, the start becomes 7, "&gt;" is at 10, and the result is "Bob". An empty
        /// or null text, or a missing delimiter, returns an empty string.
        /// </summary>
        public string FindTextBetween(string text, string left, string right)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    int index = 0;
                    if (!string.IsNullOrEmpty(left))
                    {
                        // Only the first occurrence of left counts; an empty left starts the
                        // search for right at index 0.
                        index = text.IndexOf(left);
                        if (index == -1)
                        {
                            return string.Empty;
                        }
                    }
                    // Skips past the left delimiter so the returned text begins right after it.
                    index += left.Length;
                    int endIndex = 0;
                    if (string.IsNullOrEmpty(right))
                    {
                        endIndex = text.Length;
                    }
                    else
                    {
                        // right is searched only after the left delimiter, so a right delimiter
                        // appearing earlier in the text is ignored.
                        endIndex = text.IndexOf(right, index);
                    }
                    if (endIndex == -1)
                    {
                        return string.Empty;
                    }
                    // The length is endIndex minus index, so adjacent delimiters such as "<>" give
                    // an empty string.
                    result = text.Substring(index, endIndex - index).Trim();
                }
                catch
                {
                }
            }
            return result;
        }
        #endregion
    }
}
