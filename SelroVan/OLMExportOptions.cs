using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using dramezo;

namespace SelroVan
{
    /// <summary>
    /// The "Export As" dialog: exports the checked folders of every mailbox to CSV files
    /// (ExportCSVLib) or to a Lotus Notes NSF store (ExportNSFLib) in a destination folder. In
    /// trial mode at most 30 items of each folder are exported.
    /// </summary>
    public class OLMExportOptions : Form
    {
        /// <summary>
        /// CSV starts checked. Both radio buttons sit directly on the form, so checking one
        /// unchecks the other, and Export always takes exactly one path.
        /// </summary>
        private readonly RadioButton rdoCsv = new RadioButton { Text = "CSV files", Location = new Point(12, 12), AutoSize = true, Checked = true };
        private readonly RadioButton rdoNsf = new RadioButton { Text = "Lotus Notes (NSF)", Location = new Point(120, 12), AutoSize = true };
        private readonly TextBox txtDestination = new TextBox { Name = "txtDestination", Location = new Point(12, 60), Width = 330 };
        private readonly Button btnBrowse = new Button { Text = "Browse...", Location = new Point(348, 58) };
        private readonly Button btnExport = new Button { Name = "btnExport", Text = "Export", Location = new Point(267, 124) };
        private readonly Button btnClose = new Button { Text = "Close", Location = new Point(348, 124), DialogResult = DialogResult.Cancel };
        private readonly Label lblStatus = new Label { Name = "lblStatus", Location = new Point(12, 94), Size = new Size(411, 20), AutoEllipsis = true };

        /// <summary>
        /// MailBoxList, _libesedb and SoftwareAs are read by Export without null checks, so the
        /// caller must set them before the dialog is shown.
        /// </summary>
        public List<Mailbox> MailBoxList { get; set; }
        public List<MailboxFolder> MailBoxFolderList { get; set; }
        public string SoftwareAs { get; set; }
        public string tempPath { get; set; }
        public string EDBFilePath { get; set; }
        public libesedb _libesedb { get; set; }

        public OLMExportOptions()
        {
            Text = "Export As";
            ClientSize = new Size(435, 159);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { rdoCsv, rdoNsf, new Label { Text = "Destination folder:", Location = new Point(12, 40), AutoSize = true }, txtDestination, btnBrowse, lblStatus, btnExport, btnClose });
            CancelButton = btnClose;
            btnBrowse.Click += delegate
            {
                using (FolderBrowserDialog folder = new FolderBrowserDialog())
                {
                    if (folder.ShowDialog(this) == DialogResult.OK)
                    {
                        txtDestination.Text = folder.SelectedPath;
                    }
                }
            };
            // The whole export runs on the UI thread inside this handler. The window only stays
            // responsive through the DoEvents call in ExportFolder.
            btnExport.Click += delegate
            {
                if (string.IsNullOrEmpty(txtDestination.Text))
                {
                    MessageBox.Show(this, "Choose a destination folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // CreateDirectory also creates missing parent folders and does nothing when the
                // folder already exists.
                Directory.CreateDirectory(txtDestination.Text);
                // Disabling the button matters because DoEvents in ExportFolder pumps messages.
                // Without it, a second click could start a nested export into the same files.
                btnExport.Enabled = false;
                // The count is the sum of items the writers accepted, not of items read. Failed
                // writes and NSF tasks are not included.
                int count = rdoCsv.Checked ? ExportToCsv(txtDestination.Text) : ExportToNsf(txtDestination.Text);
                lblStatus.Text = count + " items exported.";
                btnExport.Enabled = true;
            };
        }

        /// <summary>The checked folders of a mailbox, in tree order.</summary>
        private List<MailboxFolder> CheckedFolders(Mailbox mailbox)
        {
            // A mailbox's own FolderList is preferred. The shared MailBoxFolderList is filtered by
            // mailbox_id, so it never yields another mailbox's folders. Folders that never got a
            // tree node have folder_node null and are never exported.
            return (mailbox.FolderList ?? MailBoxFolderList ?? new List<MailboxFolder>())
                .Where(f => f.mailbox_id == mailbox.mailbox_id && f.folder_node != null && f.folder_node.Checked).ToList();
        }

        /// <summary>
        /// Loads each message of the folder and hands it on as the MAPI item of its type; stops
        /// after 30 items in trial mode. Returns the number of items handed on.
        /// </summary>
        private int ExportFolder(Mailbox mailbox, MailboxFolder folder, Func<MailBoxMessageHeader, object, int, bool> write)
        {
            int counter = 0;
            foreach (MailBoxMessageHeader header in _libesedb.getFolderHeaderList(folder, mailbox))
            {
                // Loading must happen before the item is built. The Create* calls below read the
                // data these loaders put on the header. Every version that is not 2007 or 2010
                // takes the 2013 loader.
                if (_libesedb.exchange_database_version == form_refs.DatabaseVersion2007() || _libesedb.exchange_database_version == form_refs.DatabaseVersion2007Alt())
                {
                    _libesedb.ESELoadESE2007MessageData(header);
                }
                else if (_libesedb.exchange_database_version == form_refs.DatabaseVersion2010())
                {
                    _libesedb.ESELoadESE2010MessageData(header, folder, mailbox);
                }
                else
                {
                    _libesedb.ESELoadESE2013MessageData(header, folder);
                }
                // A null type becomes empty, matches none of the checks below, and is exported as
                // a plain message. The checks run contact, appointment, task, so a type containing
                // two markers takes the first.
                string type = (header.message_type ?? string.Empty).ToLower();
                object item = type.Contains(form_refs.ContactMessageType()) ? _libesedb.CreateMapiContact(header)
                    : type.Contains(form_refs.AppointmentMessageType()) ? _libesedb.CreateMapiAppointment(header)
                    : type.Contains(form_refs.TaskMessageType()) ? (object)_libesedb.CreateMapiTask(header)
                    : _libesedb.CreateMapiMessage(header);
                // The writer gets counter + 1 as the 1-based record number. The counter only grows
                // on success, so after a failed write the next item reuses the same number.
                if (write(header, item, counter + 1))
                {
                    counter++;
                }
                // The loaded message data is dropped from the header once written, so a large
                // folder does not keep every message body referenced.
                header.messageInfo = null;
                lblStatus.Text = folder.folder_name + ": " + counter;
                // DoEvents repaints lblStatus and handles clicks between items. Any handler that
                // runs here sees the export half done.
                Application.DoEvents();
                // counter > 29 stops after the 30th accepted item. Rejected items do not count, so
                // more than 30 messages may be loaded before the limit is reached.
                if (SoftwareAs == form_refs.DemoEditionName() && counter > 29)
                {
                    break;
                }
            }
            return counter;
        }

        private int ExportToCsv(string destination)
        {
            int total = 0;
            foreach (Mailbox mailbox in MailBoxList)
            {
                foreach (MailboxFolder folder in CheckedFolders(mailbox))
                {
                    // A fresh writer per folder gives each folder its own CSV file, named from the
                    // mailbox and folder names after ReplaceInvalidChars.
                    ExportCSVLib csv = new ExportCSVLib { folderPath = destination };
                    // A folder whose file cannot be opened, or whose header row cannot be written,
                    // is skipped and adds nothing to the total.
                    if (!csv.CSVOpen(_libesedb.ReplaceInvalidChars(mailbox.mailbox_name + "_" + folder.folder_name)) || !csv.WriteCSVHeader())
                    {
                        continue;
                    }
                    // Anything that is not a contact, calendar or task is cast to MapiMessage. A
                    // fifth item type from ExportFolder would throw InvalidCastException here.
                    total += ExportFolder(mailbox, folder, (header, item, number) =>
                        item is MapiContact contact ? csv.WriteContactRecord(contact, number)
                        : item is MapiCalendar calendar ? csv.WriteCalendarRecord(calendar, number, header)
                        : item is MapiTask task ? csv.WriteTaskRecord(task, number)
                        : csv.WriteMailRecord((MapiMessage)item, number));
                    // CSVClose runs only after ExportFolder returns normally.
                    csv.CSVClose();
                }
            }
            return total;
        }

        /// <summary>One NSF store per mailbox, one Notes folder per exported folder. Tasks have no NSF form and are left out.</summary>
        private int ExportToNsf(string destination)
        {
            int total = 0;
            // One NSF session serves all mailboxes. BasicFirstTimeInit then switches it to a store
            // per mailbox.
            ExportNSFLib nsf = new ExportNSFLib { destonationPath = destination };
            // If the session cannot start, nothing is exported and the dialog reports 0 items.
            if (!nsf.initSession(string.Empty))
            {
                return total;
            }
            foreach (Mailbox mailbox in MailBoxList)
            {
                // A mailbox whose store cannot be prepared is skipped along with all its folders.
                if (!nsf.BasicFirstTimeInit(_libesedb.ReplaceInvalidChars(mailbox.mailbox_name)))
                {
                    continue;
                }
                foreach (MailboxFolder folder in CheckedFolders(mailbox))
                {
                    // A folder that cannot be created or selected in the store is skipped without
                    // message.
                    if (nsf.set_notes_folder(folder.folder_name))
                    {
                        // A task fails every test in this chain and yields false. So tasks are not
                        // counted in the total and do not use up the trial limit.
                        total += ExportFolder(mailbox, folder, (header, item, number) =>
                            item is MapiContact contact ? nsf._set_contact(contact)
                            : item is MapiCalendar calendar ? nsf._set_calendar(calendar)
                            : item is MapiMessage message && nsf._set_mail(message));
                    }
                }
            }
            // disconnect runs once after all mailboxes and is not reached if an export step
            // throws.
            nsf.disconnect();
            return total;
        }
    }
}
