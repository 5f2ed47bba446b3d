/*
 * Exports Aspose MAPI mail messages, tasks, calendar items and contacts into four CSV files, one
 * per item kind. A caller sets folderPath and calls CSVOpen, which builds the four file paths,
 * opens a UTF-8 StreamWriter for each, wraps each in a CsvHelper CsvWriter sharing one
 * configuration, and clears four per-kind flags. WriteCSVHeader then writes a title row to every
 * file, and each Write*Record call maps one item onto a row object, writes and flushes it, and
 * marks that kind as used. CSVClose disposes the writers and deletes every file whose kind never
 * received a record. The open, header, record and close methods catch exceptions and return false
 * instead of throwing.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Email.Mapi;
using CsvHelper.Configuration;
using CsvHelper;
using System.Net.Mail;

namespace SelroVan
{
    /// <summary>
    /// Holds the state of one export session: four file paths, four CsvWriter/TextWriter pairs and
    /// four flags that say whether each kind got a record. CSVOpen overwrites all of this state, so
    /// one instance serves one open session at a time. The record and header methods need CSVOpen
    /// to have succeeded first. Before that the writers are null, and each write fails inside its
    /// try block and returns false.
    /// </summary>
    public class ExportCSVLib
    {
        #region public memebers
        public string destonationPath
        {
            get { return _destonationPath; }
            set { _destonationPath = value; }
        }

        /// <summary>
        /// Directory that receives the four CSV files. It must be set before CSVOpen, which creates
        /// it when missing and joins each file name onto it through CombinePath.
        /// </summary>
        public string folderPath
        {
            get { return _folder_Path; }
            set { _folder_Path = value; }
        }

        /// <summary>
        /// Full path of the mail CSV. CSVOpen assigns it, and CSVClose reads it again to decide
        /// which file to delete. Changing it after CSVOpen does not move where rows go, because the
        /// stream is already open. It only changes which path CSVClose checks and deletes when no
        /// mail record was written.
        /// </summary>
        public string CsvMailFile
        {
            get { return _CsvMailFile; }
            set { _CsvMailFile = value; }
        }

        public string CsvContactFile
        {
            get { return _CsvContactFile; }
            set { _CsvContactFile = value; }
        }

        public string CsvCalendarFile
        {
            get { return _CsvCalendarFile; }
            set { _CsvCalendarFile = value; }
        }

        /// <summary>
        /// Task counterpart of CsvMailFile. It is set by CSVOpen and read by CSVClose when no task
        /// record was written. The contact and calendar path properties above follow the same
        /// pattern.
        /// </summary>
        public string CsvTaskFile
        {
            get { return _CsvTaskFile; }
            set { _CsvTaskFile = value; }
        }

        /// <summary>
        /// Public access to the mail CsvWriter held in _csv_MailWriter. WriteMailRecord and
        /// WriteCSVHeader both write through this property, so assigning another writer redirects
        /// their rows. CSVClose still closes mail_textWriter, the stream opened by CSVOpen,
        /// whatever writer this holds.
        /// </summary>
        public CsvWriter _csvMailWriter
        {
            get { return _csv_MailWriter; }
            set { _csv_MailWriter = value; }
        }

        public CsvWriter _csvContactWriter
        {
            get { return _csv_ContactWriter; }
            set { _csv_ContactWriter = value; }
        }

        /// <summary>
        /// Wraps the _csv_CalenderWriter field. WriteCalendarRecord uses that field directly while
        /// WriteCSVHeader and CSVClose go through this property, and both refer to the same writer.
        /// </summary>
        public CsvWriter _csv_CalendarWriter
        {
            get { return _csv_CalenderWriter; }
            set { _csv_CalenderWriter = value; }
        }

        /// <summary>
        /// Wraps _csv_Task_Writer. WriteTaskRecord, WriteCSVHeader and CSVClose all reach the task
        /// CsvWriter through this property.
        /// </summary>
        public CsvWriter _csv_TaskWriter
        {
            get { return _csv_Task_Writer; }
            set { _csv_Task_Writer = value; }
        }

        #endregion

        string _destonationPath;
        /// <summary>
        /// Backing field of folderPath. CSVOpen reads it both to create the directory and as the
        /// start of every CombinePath call.
        /// </summary>
        string _folder_Path;
        string _CsvMailFile;
        string _CsvContactFile;
        string _CsvCalendarFile;
        string _CsvTaskFile;
        /// <summary>
        /// These four flags record whether a non-null item of each kind has reached its
        /// Write*Record method since the last CSVOpen. CSVOpen clears them. Only the matching
        /// Write*Record sets each one, and WriteCSVHeader does not. CSVClose deletes the file of
        /// every kind whose flag is still false, so a file holding only its title row is removed.
        /// </summary>
        bool flag_mail;
        bool flag_contact;
        bool flag_calendar;
        bool flag_task;
        /// <summary>
        /// CsvHelper writers created in CSVOpen over the text writers below. Each is built with
        /// leaveOpen false, so disposing it in CSVClose also disposes the stream underneath.
        /// </summary>
        CsvHelper.CsvWriter _csv_MailWriter;
        CsvHelper.CsvWriter _csv_ContactWriter;
        CsvHelper.CsvWriter _csv_CalenderWriter;
        CsvHelper.CsvWriter _csv_Task_Writer;
        /// <summary>
        /// The raw StreamWriters are kept in their own fields so that CSVClose can close them, and
        /// the catch block of CSVOpen can dispose them, without going through the CsvWriter
        /// wrappers.
        /// </summary>
        System.IO.TextWriter mail_textWriter;
        System.IO.TextWriter contact_textWriter;
        System.IO.TextWriter calendar_textWriter;
        System.IO.TextWriter task_textWriter;

        #region private functions

        /// <summary>
        /// Joins a backslash-separated relative path onto startPath one segment at a time with
        /// Path.Combine and skips empty segments. For example, a Path value of "a\\\\b" splits into
        /// "a", "", "b" and yields startPath joined with a and then b. If Path is null, Split
        /// throws, the exception is swallowed, and startPath comes back unchanged. A failure
        /// partway through returns the segments combined so far.
        /// </summary>
        private string CombinePath(string startPath, string Path)
        {
            string _path = startPath;
            try
            {
                // Splitting only on backslash means that any forward slash stays inside a segment
                // and is handed to Path.Combine as is.
                string[] p = Path.Split('\\');
                foreach (string item in p)
                {
                    // Doubled or trailing backslashes produce empty strings from Split. Passing
                    // those to Path.Combine adds nothing, and skipping them keeps the loop to the
                    // real segments.
                    if (!string.IsNullOrEmpty(item))
                    {
                        _path = System.IO.Path.Combine(_path, item);
                    }
                }
            }
            catch { }
            // Reached both on success and after a swallowed exception. The caller cannot tell a
            // partial result from a full one.
            return _path;
        }
        private string HTMLBodyFromTNEFData(MapiMessage msg)
        {
            string _html = vc.ch.ald();
            try
            {
                string _tempfile = CombinePath(System.IO.Path.GetTempPath(), vc.ch.apc());
                try
                {
                    if (System.IO.File.Exists(_tempfile))
                    {
                        System.IO.File.Delete(_tempfile);
                    }
                }
                catch { }
                MailConversionOptions opts = new MailConversionOptions();
                opts.ConvertAsTnef = true;
                msg.ToMailMessage(opts).Save(_tempfile);
                if (System.IO.File.Exists(_tempfile))
                {
                    _html = System.IO.File.ReadAllText(_tempfile);
                }
                return _html;
            }
            catch { }
            return _html;
        }
        #endregion
        #region public function


        /// <summary>
        /// Writes one mail message as a row of _mapiMailItems to the mail CSV. SrNo is the caller's
        /// zero-based position and is shown one higher. A null message writes nothing, leaves
        /// flag_mail as it was and still returns true. False comes only from an exception outside
        /// the inner try blocks, for example a null mail writer or a failed write.
        /// </summary>
        public bool WriteMailRecord(Aspose.Email.Mapi.MapiMessage message, int SrNo)
        {
            try
            {
                if (message != null)
                {
                    // The flag is set before anything is written. If the write below throws, the
                    // method returns false but the flag stays true, so CSVClose keeps the mail
                    // file.
                    flag_mail = true;
                    // These three accumulators start from the value returned by vc.ch.ald(), and
                    // one text piece is appended for each matching recipient.
                    string _To = vc.ch.ald();
                    string _cc = vc.ch.ald();
                    string _Bcc = vc.ch.ald();
                    try
                    {
                        // Recipients is not null-checked here, unlike in the other record methods.
                        // A null or failing collection throws into the empty catch below. The
                        // address strings then keep whatever was built before the failure, and the
                        // row is still written.
                        foreach (MapiRecipient item in message.Recipients)
                        {
                            // These are three independent ifs rather than else-ifs. A recipient
                            // has a single RecipientType, so each recipient lands in at most one
                            // of To, Cc or Bcc. Other types are dropped.
                            if (item.RecipientType == MapiRecipientType.MAPI_TO)
                            {
                                // Each entry is DisplayName, then the vc.ch.apd() text, then
                                // EmailAddress, then the vc.ch.ape() text. With two To recipients
                                // the To column holds both entries back to back, in collection
                                // order. A null DisplayName or EmailAddress concatenates as an
                                // empty string.
                                _To += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                            }
                            if (item.RecipientType == MapiRecipientType.MAPI_CC)
                            {
                                _cc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                            }
                            if (item.RecipientType == MapiRecipientType.MAPI_BCC)
                            {
                                _Bcc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                            }
                        }
                    }
                    catch { }

                    // The index is shifted by one before formatting, so a caller passing 0 for the
                    // first message gets 1 in the SrNo column. The format pattern comes from
                    // vc.ch.apf(), and the other record kinds use their own patterns.
                    string _sr_no = string.Format(vc.ch.apf(), SrNo + 1);
                    _mapiMailItems fl = new _mapiMailItems();
                    fl.SrNo = _sr_no;
                    fl.From = message.SenderName;
                    fl.FromAddres = message.SenderSmtpAddress;
                    fl.Subject = message.Subject;
                    fl.SubjectPrefix = message.SubjectPrefix;
                    fl.To = _To;
                    fl.Cc = _cc;
                    fl.Bcc = _Bcc;
                    // DateTime.ToString() formats with the current thread culture, not with the
                    // invariant culture given to CsvConfiguration. The Date text therefore depends
                    // on the machine's regional settings. An unset DeliveryTime is written as
                    // well, because unlike the task and calendar dates it is not checked for year
                    // 1.
                    fl.Date = message.DeliveryTime.ToString();
                    fl.TXTBody = message.Body;
                    fl.HTMLBody = message.BodyHtml;
                    // When the plain-text body is null or empty, the column is filled from
                    // CommanFunction.HTMLFromRtf applied to BodyRtf. If that call throws, TXTBody
                    // keeps the original null or empty Body.
                    if (string.IsNullOrEmpty(fl.TXTBody))
                    {
                        try
                        {
                            fl.TXTBody = CommanFunction.HTMLFromRtf(message.BodyRtf);
                        }
                        catch { }
                    }
                    // Every row is written, ended with NextRecord and flushed to the StreamWriter
                    // at once. Rows written before a later failure or crash are therefore already
                    // handed on to the file stream rather than held in CsvHelper's buffer.
                    this._csvMailWriter.WriteRecord(fl);
                    this._csvMailWriter.NextRecord();
                    this._csvMailWriter.Flush();
                }
                // True covers both the written case and the null-message case, so callers cannot
                // tell from the result whether a row was produced.
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes one MAPI task as a _mapiTaskItems row to the task CSV, following the same steps
        /// as WriteMailRecord. A null task returns true with nothing written. Task rows also carry
        /// start and due dates, billing, mileage and subject. From, FromAddres, SubjectPrefix and
        /// Date are never assigned here, so those columns hold whatever the record type defaults
        /// to.
        /// </summary>
        public bool WriteTaskRecord(Aspose.Email.Mapi.MapiTask mapiTask, int SrNo)
        {
            try
            {
                if (mapiTask != null)
                {

                    // As in the mail path, the flag is raised before the write. A task whose write
                    // then fails still keeps the task file alive at CSVClose.
                    flag_task = true;
                    string _To = vc.ch.ald();
                    string _cc = vc.ch.ald();
                    string _Bcc = vc.ch.ald();
                    try
                    {

                        // A null Recipients collection is skipped, leaving all three address
                        // columns at the vc.ch.ald() value. Any exception during the loop is
                        // swallowed and keeps the partial strings.
                        if (mapiTask.Recipients != null)
                        {

                            foreach (MapiRecipient item in mapiTask.Recipients)
                            {
                                if (item.RecipientType == MapiRecipientType.MAPI_TO)
                                {
                                    _To += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_CC)
                                {
                                    _cc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_BCC)
                                {
                                    _Bcc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                            }
                        }
                    }
                    catch { }

                    // Same one-based numbering as mail, but formatted with the task pattern from
                    // vc.ch.apg(). For example, SrNo 4 is formatted with 5.
                    string _sr_no = string.Format(vc.ch.apg(), SrNo + 1);
                    _mapiTaskItems fl = new _mapiTaskItems();
                    fl.SrNo = _sr_no;
                    fl.To = _To;
                    fl.Cc = _cc;
                    fl.Bcc = _Bcc;
                    fl.TXTBody = mapiTask.Body;
                    fl.HTMLBody = mapiTask.BodyHtml;
                    if (string.IsNullOrEmpty(fl.TXTBody))
                    {
                        try
                        {
                            fl.TXTBody = CommanFunction.HTMLFromRtf(mapiTask.BodyRtf);
                        }
                        catch { }
                    }
                    // The column starts at the vc.ch.ald() value and is only replaced when the
                    // date is set. A DateTime whose Year is 1 is treated as unset.
                    // default(DateTime) and DateTime.MinValue both fall on 1 January of year 1, so
                    // such a StartDate keeps the starting value.
                    fl.StartDate = vc.ch.ald();
                    if (mapiTask.StartDate.Year != 1)
                    {
                        // A set date is written through DateTime.ToString() in the current
                        // culture. For example, a StartDate in 2021 produces that culture's
                        // general date-and-time text.
                        fl.StartDate = string.IsNullOrEmpty(mapiTask.StartDate.ToString()) ? vc.ch.ald() : mapiTask.StartDate.ToString();
                    }
                    fl.DueDate = vc.ch.ald();
                    if (mapiTask.DueDate.Year != 1)
                    {
                        fl.DueDate = string.IsNullOrEmpty(mapiTask.DueDate.ToString()) ? vc.ch.ald() : mapiTask.DueDate.ToString();
                    }
                    // Billing, Mileage and Subject use a null-or-empty test so that a missing
                    // value is written as the vc.ch.ald() value rather than as null.
                    fl.Billing = string.IsNullOrEmpty(mapiTask.Billing) ? vc.ch.ald() : mapiTask.Billing;
                    fl.Mileage = string.IsNullOrEmpty(mapiTask.Mileage) ? vc.ch.ald() : mapiTask.Mileage;
                    fl.Subject = string.IsNullOrEmpty(mapiTask.Subject) ? vc.ch.ald() : mapiTask.Subject;
                    // Written, ended and flushed one row at a time, like the mail rows. A null
                    // task writer throws here and the method returns false.
                    this._csv_TaskWriter.WriteRecord(fl);
                    this._csv_TaskWriter.NextRecord();
                    this._csv_TaskWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one MAPI calendar item as a _mapiCalendarItems row. messageHeader may be null and
        /// is read only for the From column. Besides the recipient columns, the row collects dates,
        /// attendees, categories, companies, time zones, recurrence bounds and several single text
        /// properties. Any exception outside the inner recipient and RTF blocks abandons the row
        /// and returns false before anything is written.
        /// </summary>
        public bool WriteCalendarRecord(Aspose.Email.Mapi.MapiCalendar mapiCalendar, int SrNo, dramezo.MailBoxMessageHeader messageHeader)
        {
            try
            {
                if (mapiCalendar != null)
                {

                    // Raised before the write, so CSVClose keeps the calendar file even if this
                    // item's write throws.
                    flag_calendar = true;
                    string _To = vc.ch.ald();
                    string _cc = vc.ch.ald();
                    string _Bcc = vc.ch.ald();
                    try
                    {

                        if (mapiCalendar.Recipients != null)
                        {

                            foreach (MapiRecipient item in mapiCalendar.Recipients)
                            {
                                if (item.RecipientType == MapiRecipientType.MAPI_TO)
                                {
                                    _To += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_CC)
                                {
                                    _cc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_BCC)
                                {
                                    _Bcc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                            }
                        }
                    }
                    catch { }

                    // Calendar rows number from 1 with their own pattern from vc.ch.aph(). The
                    // caller's zero-based SrNo is shifted by one.
                    string _sr_no = string.Format(vc.ch.aph(), SrNo + 1);
                    _mapiCalendarItems fl = new _mapiCalendarItems();
                    fl.SrNo = _sr_no;
                    fl.To = _To;
                    fl.Cc = _cc;
                    fl.Bcc = _Bcc;
                    fl.TXTBody = mapiCalendar.Body;
                    fl.HTMLBody = mapiCalendar.BodyHtml;
                    if (string.IsNullOrEmpty(fl.TXTBody))
                    {
                        try
                        {
                            fl.TXTBody = CommanFunction.HTMLFromRtf(mapiCalendar.BodyRtf);
                        }
                        catch { }
                    }
                    // Start and end dates follow the year-1 rule. An unset DateTime keeps the
                    // vc.ch.ald() value, and a set one is written in current-culture ToString
                    // form.
                    fl.StartDate = vc.ch.ald();
                    if (mapiCalendar.StartDate.Year != 1)
                    {
                        fl.StartDate = string.IsNullOrEmpty(mapiCalendar.StartDate.ToString()) ? vc.ch.ald() : mapiCalendar.StartDate.ToString();
                    }
                    fl.EndDate = vc.ch.ald();
                    if (mapiCalendar.EndDate.Year != 1)
                    {
                        fl.EndDate = string.IsNullOrEmpty(mapiCalendar.EndDate.ToString()) ? vc.ch.ald() : mapiCalendar.EndDate.ToString();
                    }
                    fl.Attendees = vc.ch.ald();
                    // Only Attendees itself is null-checked. If AppointmentRecipients is null, the
                    // foreach throws into the outer catch and the whole calendar item is skipped
                    // with false.
                    if (mapiCalendar.Attendees != null)
                    {
                        string _str = vc.ch.ald();
                        foreach (MapiRecipient item in mapiCalendar.Attendees.AppointmentRecipients)
                        {
                            // Attendee entries use the same DisplayName, vc.ch.apd(),
                            // EmailAddress, vc.ch.ape() layout as the To, Cc and Bcc columns,
                            // concatenated in collection order.
                            _str += item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape();
                        }
                        // An empty attendee list leaves _str at its starting value, so the column
                        // gets the vc.ch.ald() value whenever that text is null or empty.
                        fl.Attendees = string.IsNullOrEmpty(_str) ? vc.ch.ald() : _str;
                    }
                    fl.Billing = string.IsNullOrEmpty(mapiCalendar.Billing) ? vc.ch.ald() : mapiCalendar.Billing;
                    fl.Categories = vc.ch.ald();
                    // Categories are joined by appending the vc.ch.api() text after every entry,
                    // trailing one included. That is the same text CSVOpen sets as the CSV
                    // delimiter. For entries A and B the column is A, delimiter, B, delimiter.
                    // Every field is quoted, so those delimiters stay inside the one Categories
                    // field.
                    if (mapiCalendar.Categories != null)
                    {
                        string _str = vc.ch.ald();
                        foreach (string item in mapiCalendar.Categories)
                        {
                            _str += item + vc.ch.api();
                        }
                        fl.Categories = string.IsNullOrEmpty(_str) ? vc.ch.ald() : _str;
                    }
                    // Companies are joined the same way as Categories, with each entry followed by
                    // the vc.ch.api() text.
                    fl.Companies = vc.ch.ald();
                    if (mapiCalendar.Companies != null)
                    {
                        string _str = vc.ch.ald();
                        foreach (string item in mapiCalendar.Companies)
                        {
                            _str += item + vc.ch.api();
                        }
                        fl.Companies = string.IsNullOrEmpty(_str) ? vc.ch.ald() : _str;
                    }

                    fl.StartDateTimeZone = vc.ch.ald();
                    // Time zones are written through their ToString() text when present. A null
                    // zone keeps the vc.ch.ald() value.
                    if (mapiCalendar.StartDateTimeZone != null)
                    {
                        fl.StartDateTimeZone = string.IsNullOrEmpty(mapiCalendar.StartDateTimeZone.ToString()) ? vc.ch.ald() : mapiCalendar.StartDateTimeZone.ToString();
                    }
                    fl.EndDateTimeZone = vc.ch.ald();
                    if (mapiCalendar.EndDateTimeZone != null)
                    {
                        fl.EndDateTimeZone = string.IsNullOrEmpty(mapiCalendar.EndDateTimeZone.ToString()) ? vc.ch.ald() : mapiCalendar.EndDateTimeZone.ToString();
                    }
                    fl.KeyWords = string.IsNullOrEmpty(mapiCalendar.KeyWords) ? vc.ch.ald() : mapiCalendar.KeyWords;
                    fl.Location = string.IsNullOrEmpty(mapiCalendar.Location) ? vc.ch.ald() : mapiCalendar.Location;
                    fl.Mileage = string.IsNullOrEmpty(mapiCalendar.Mileage) ? vc.ch.ald() : mapiCalendar.Mileage;
                    fl.From = vc.ch.ald();
                    // From is taken from the separate messageHeader argument rather than from the
                    // calendar item. FromAddres, SubjectPrefix and Date are never assigned here,
                    // so those columns hold the record type's defaults.
                    if (messageHeader != null)
                    {
                        fl.From = string.IsNullOrEmpty(messageHeader.message_from) ? vc.ch.ald() : messageHeader.message_from;
                    }
                    fl.Recurrence_ClipStart = vc.ch.ald();
                    fl.Recurrence_ClipEnd = vc.ch.ald();
                    // Both recurrence columns start at the vc.ch.ald() value. They change only
                    // when a Recurrence object exists and the matching clip date is not in year 1.
                    if (mapiCalendar.Recurrence != null)
                    {
                        if (mapiCalendar.Recurrence.ClipStart.Year != 1)
                        {
                            fl.Recurrence_ClipStart = string.IsNullOrEmpty(mapiCalendar.Recurrence.ClipStart.ToString()) ? vc.ch.ald() : mapiCalendar.Recurrence.ClipStart.ToString();
                        }
                        if (mapiCalendar.Recurrence.ClipEnd.Year != 1)
                        {
                            fl.Recurrence_ClipEnd = string.IsNullOrEmpty(mapiCalendar.Recurrence.ClipEnd.ToString()) ? vc.ch.ald() : mapiCalendar.Recurrence.ClipEnd.ToString();
                        }
                    }
                    fl.Subject = string.IsNullOrEmpty(mapiCalendar.Subject) ? vc.ch.ald() : mapiCalendar.Subject;
                    // This uses the backing field directly, the same object the
                    // _csv_CalendarWriter property returns, and flushes each row as it is written.
                    this._csv_CalenderWriter.WriteRecord(fl);
                    this._csv_CalenderWriter.NextRecord();
                    this._csv_CalenderWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one MAPI contact as a _mapiContactItems row with name, work, address, e-mail,
        /// fax, personal, event and phone columns. Each text value goes through a null-or-empty
        /// test that writes the vc.ch.ald() value for missing text. The nested info objects
        /// (NameInfo, ProfessionalInfo, PhysicalAddresses, ElectronicAddresses, PersonalInfo,
        /// Events, Telephones) are not null-checked. If any of them is null, the access throws, no
        /// row is written and the method returns false.
        /// </summary>
        public bool WriteContactRecord(Aspose.Email.Mapi.MapiContact mapiContact, int SrNo)
        {
            try
            {
                if (mapiContact != null)
                {
                    // Set before any nested property is read. A contact that later fails on a null
                    // info object still marks the contact file as used.
                    flag_contact = true;
                    string _To = vc.ch.ald();
                    string _cc = vc.ch.ald();
                    string _Bcc = vc.ch.ald();
                    try
                    {
                        // Contact recipients go through the same null check and To, Cc, Bcc split
                        // as tasks and calendar items, with failures swallowed.
                        if (mapiContact.Recipients != null)
                        {
                            foreach (MapiRecipient item in mapiContact.Recipients)
                            {
                                if (item.RecipientType == MapiRecipientType.MAPI_TO)
                                {
                                    _To += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_CC)
                                {
                                    _cc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                                if (item.RecipientType == MapiRecipientType.MAPI_BCC)
                                {
                                    _Bcc += (item.DisplayName + vc.ch.apd() + item.EmailAddress + vc.ch.ape());
                                }
                            }
                        }
                    }
                    catch { }

                    // One-based row number, formatted with the contact pattern from vc.ch.apj().
                    string _sr_no = string.Format(vc.ch.apj(), SrNo + 1);

                    _mapiContactItems fl = new _mapiContactItems();
                    #region contact items
                    fl.SrNo = _sr_no;
                    fl.To = _To;
                    fl.Cc = _cc;
                    fl.Bcc = _Bcc;
                    fl.TXTBody = mapiContact.Body;
                    fl.HTMLBody = mapiContact.BodyHtml;
                    if (string.IsNullOrEmpty(fl.TXTBody))
                    {
                        try
                        {
                            fl.TXTBody = CommanFunction.HTMLFromRtf(mapiContact.BodyRtf);
                        }
                        catch { }
                    }
                    // ShortName and Nickname are both filled from NameInfo.Nickname, so the two
                    // columns always carry the same text.
                    fl.ShortName = string.IsNullOrEmpty(mapiContact.NameInfo.Nickname) ? vc.ch.ald() : mapiContact.NameInfo.Nickname;
                    fl.DisplayName = string.IsNullOrEmpty(mapiContact.NameInfo.DisplayName) ? vc.ch.ald() : mapiContact.NameInfo.DisplayName;
                    fl.FileUnder = string.IsNullOrEmpty(mapiContact.NameInfo.FileUnder) ? vc.ch.ald() : mapiContact.NameInfo.FileUnder;
                    fl.GivenName = string.IsNullOrEmpty(mapiContact.NameInfo.GivenName) ? vc.ch.ald() : mapiContact.NameInfo.GivenName;
                    fl.Initials = string.IsNullOrEmpty(mapiContact.NameInfo.Initials) ? vc.ch.ald() : mapiContact.NameInfo.Initials;
                    fl.MiddleName = string.IsNullOrEmpty(mapiContact.NameInfo.MiddleName) ? vc.ch.ald() : mapiContact.NameInfo.MiddleName;
                    fl.Nickname = string.IsNullOrEmpty(mapiContact.NameInfo.Nickname) ? vc.ch.ald() : mapiContact.NameInfo.Nickname;
                    fl.Surname = string.IsNullOrEmpty(mapiContact.NameInfo.Surname) ? vc.ch.ald() : mapiContact.NameInfo.Surname;
                    // The professional fields come from ProfessionalInfo. Its null-or-empty tests
                    // guard only the string values, not the ProfessionalInfo object itself.
                    fl.CompanyName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.CompanyName) ? vc.ch.ald() : mapiContact.ProfessionalInfo.CompanyName;
                    fl.Assistant = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Assistant) ? vc.ch.ald() : mapiContact.ProfessionalInfo.Assistant;
                    fl.DepartmentName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.DepartmentName) ? vc.ch.ald() : mapiContact.ProfessionalInfo.DepartmentName;
                    fl.ManagerName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.ManagerName) ? vc.ch.ald() : mapiContact.ProfessionalInfo.ManagerName;
                    fl.OfficeLocation = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.OfficeLocation) ? vc.ch.ald() : mapiContact.ProfessionalInfo.OfficeLocation;
                    fl.Profession = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Profession) ? vc.ch.ald() : mapiContact.ProfessionalInfo.Profession;
                    fl.Title = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Title) ? vc.ch.ald() : mapiContact.ProfessionalInfo.Title;
                    // Home, other and work addresses each map the same eight address fields in the
                    // same order. The matching title cells in WriteCSVHeader follow that order
                    // too.
                    fl.HomeAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Address) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.Address;
                    fl.HomeAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.City) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.City;
                    fl.HomeAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Country) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.Country;
                    fl.HomeAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.CountryCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                    fl.HomeAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.PostalCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                    fl.HomeAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                    fl.HomeAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    fl.HomeAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Street) ? vc.ch.ald() : mapiContact.PhysicalAddresses.HomeAddress.Street;
                    fl.OtherAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Address) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.Address;
                    fl.OtherAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.City) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.City;
                    fl.OtherAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Country) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.Country;
                    fl.OtherAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.CountryCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                    fl.OtherAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.PostalCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                    fl.OtherAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                    fl.OtherAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    fl.OtherAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Street) ? vc.ch.ald() : mapiContact.PhysicalAddresses.OtherAddress.Street;
                    fl.WorkAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Address) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.Address;
                    fl.WorkAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.City) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.City;
                    fl.WorkAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Country) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.Country;
                    fl.WorkAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.CountryCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                    fl.WorkAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.PostalCode) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                    fl.WorkAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                    fl.WorkAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    fl.WorkAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Street) ? vc.ch.ald() : mapiContact.PhysicalAddresses.WorkAddress.Street;
                    // The default e-mail address reads two levels down, through
                    // DefaultEmailAddress and then EmailAddress. A null DefaultEmailAddress throws
                    // and drops the whole contact.
                    fl.DefaultEmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress;
                    // Email1 to Email3 and the three fax entries each supply DisplayName,
                    // EmailAddress, FaxNumber and OriginalDisplayName, so there are four columns
                    // per entry.
                    fl.Email1_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email1.DisplayName;
                    fl.Email1_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email1.EmailAddress;
                    fl.Email1_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email1.FaxNumber;
                    fl.Email1_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email1.OriginalDisplayName;
                    fl.Email2_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email2.DisplayName;
                    fl.Email2_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email2.EmailAddress;
                    fl.Email2_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email2.FaxNumber;
                    fl.Email2_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email2.OriginalDisplayName;
                    fl.Email3_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email3.DisplayName;
                    fl.Email3_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email3.EmailAddress;
                    fl.Email3_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email3.FaxNumber;
                    fl.Email3_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.Email3.OriginalDisplayName;
                    fl.HomeFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.HomeFax.DisplayName;
                    fl.HomeFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.HomeFax.EmailAddress;
                    fl.HomeFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                    fl.HomeFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.HomeFax.OriginalDisplayName;
                    fl.BusinessFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.BusinessFax.DisplayName;
                    fl.BusinessFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.BusinessFax.EmailAddress;
                    fl.BusinessFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    fl.BusinessFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.BusinessFax.OriginalDisplayName;
                    fl.PrimaryFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.DisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.PrimaryFax.DisplayName;
                    fl.PrimaryFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.EmailAddress) ? vc.ch.ald() : mapiContact.ElectronicAddresses.PrimaryFax.EmailAddress;
                    fl.PrimaryFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber) ? vc.ch.ald() : mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber;
                    fl.PrimaryFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.OriginalDisplayName) ? vc.ch.ald() : mapiContact.ElectronicAddresses.PrimaryFax.OriginalDisplayName;
                    // Personal details come from PersonalInfo. Gender and UseAutocomplete, which
                    // have titles in the header row, are never assigned in this method, so their
                    // data cells hold the record type's defaults.
                    fl.Account = string.IsNullOrEmpty(mapiContact.PersonalInfo.Account) ? vc.ch.ald() : mapiContact.PersonalInfo.Account;
                    fl.BusinessHomePage = string.IsNullOrEmpty(mapiContact.PersonalInfo.BusinessHomePage) ? vc.ch.ald() : mapiContact.PersonalInfo.BusinessHomePage;
                    // Only the first entry of Children is written. When Children is null or empty
                    // the column keeps the default value of the record type.
                    if (mapiContact.PersonalInfo.Children != null && mapiContact.PersonalInfo.Children.Length > 0)
                    {
                        fl.Children = string.IsNullOrEmpty(mapiContact.PersonalInfo.Children[0]) ? vc.ch.ald() : mapiContact.PersonalInfo.Children[0];
                    }
                    fl.ComputerNetworkName = string.IsNullOrEmpty(mapiContact.PersonalInfo.ComputerNetworkName) ? vc.ch.ald() : mapiContact.PersonalInfo.ComputerNetworkName;
                    fl.CustomerId = string.IsNullOrEmpty(mapiContact.PersonalInfo.CustomerId) ? vc.ch.ald() : mapiContact.PersonalInfo.CustomerId;
                    fl.FreeBusyLocation = string.IsNullOrEmpty(mapiContact.PersonalInfo.FreeBusyLocation) ? vc.ch.ald() : mapiContact.PersonalInfo.FreeBusyLocation;
                    fl.FtpSite = string.IsNullOrEmpty(mapiContact.PersonalInfo.FtpSite) ? vc.ch.ald() : mapiContact.PersonalInfo.FtpSite;
                    fl.GovernmentIdNumber = string.IsNullOrEmpty(mapiContact.PersonalInfo.GovernmentIdNumber) ? vc.ch.ald() : mapiContact.PersonalInfo.GovernmentIdNumber;
                    fl.Hobbies = string.IsNullOrEmpty(mapiContact.PersonalInfo.Hobbies) ? vc.ch.ald() : mapiContact.PersonalInfo.Hobbies;
                    fl.Html = string.IsNullOrEmpty(mapiContact.PersonalInfo.Html) ? vc.ch.ald() : mapiContact.PersonalInfo.Html;
                    fl.InstantMessagingAddress = string.IsNullOrEmpty(mapiContact.PersonalInfo.InstantMessagingAddress) ? vc.ch.ald() : mapiContact.PersonalInfo.InstantMessagingAddress;
                    fl.Language = string.IsNullOrEmpty(mapiContact.PersonalInfo.Language) ? vc.ch.ald() : mapiContact.PersonalInfo.Language;
                    fl.Location = string.IsNullOrEmpty(mapiContact.PersonalInfo.Location) ? vc.ch.ald() : mapiContact.PersonalInfo.Location;
                    fl.Notes = string.IsNullOrEmpty(mapiContact.PersonalInfo.Notes) ? vc.ch.ald() : mapiContact.PersonalInfo.Notes;
                    fl.OrganizationalIdNumber = string.IsNullOrEmpty(mapiContact.PersonalInfo.OrganizationalIdNumber) ? vc.ch.ald() : mapiContact.PersonalInfo.OrganizationalIdNumber;
                    fl.ReferredByName = string.IsNullOrEmpty(mapiContact.PersonalInfo.ReferredByName) ? vc.ch.ald() : mapiContact.PersonalInfo.ReferredByName;
                    fl.PersonalHomePage = string.IsNullOrEmpty(mapiContact.PersonalInfo.PersonalHomePage) ? vc.ch.ald() : mapiContact.PersonalInfo.PersonalHomePage;
                    fl.SpouseName = string.IsNullOrEmpty(mapiContact.PersonalInfo.SpouseName) ? vc.ch.ald() : mapiContact.PersonalInfo.SpouseName;
                    // Birthday and WeddingAnniversary use the same year-1 test as the task and
                    // calendar dates. A set date is written in current-culture ToString form, and
                    // an unset one as the vc.ch.ald() value.
                    if (mapiContact.Events.Birthday.Year != 1)
                    {
                        fl.Birthday = mapiContact.Events.Birthday.ToString();
                    }
                    else
                    {
                        fl.Birthday = vc.ch.ald();
                    }
                    if (mapiContact.Events.WeddingAnniversary.Year != 1)
                    {
                        fl.WeddingAnniversary = mapiContact.Events.WeddingAnniversary.ToString();
                    }
                    else
                    {
                        fl.WeddingAnniversary = vc.ch.ald();
                    }
                    // Each phone number is copied when present, otherwise the vc.ch.ald() value is
                    // written. There is no formatting or normalisation of numbers.
                    fl.AssistantTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.AssistantTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.AssistantTelephoneNumber;
                    fl.Business2TelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.Business2TelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.Business2TelephoneNumber;
                    fl.BusinessTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.BusinessTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.BusinessTelephoneNumber;
                    fl.CallbackTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CallbackTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.CallbackTelephoneNumber;
                    fl.CarTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CarTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.CarTelephoneNumber;
                    fl.CompanyMainTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CompanyMainTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.CompanyMainTelephoneNumber;
                    fl.DefaultTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.DefaultTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.DefaultTelephoneNumber;
                    fl.Home2TelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.Home2TelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.Home2TelephoneNumber;
                    fl.HomeTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.HomeTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.HomeTelephoneNumber;
                    fl.IsdnNumber = string.IsNullOrEmpty(mapiContact.Telephones.IsdnNumber) ? vc.ch.ald() : mapiContact.Telephones.IsdnNumber;
                    fl.MobileTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.MobileTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.MobileTelephoneNumber;
                    fl.OtherTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.OtherTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.OtherTelephoneNumber;
                    fl.PagerTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.PagerTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.PagerTelephoneNumber;
                    fl.PrimaryTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.PrimaryTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.PrimaryTelephoneNumber;
                    fl.RadioTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.RadioTelephoneNumber) ? vc.ch.ald() : mapiContact.Telephones.RadioTelephoneNumber;
                    fl.TelexNumber = string.IsNullOrEmpty(mapiContact.Telephones.TelexNumber) ? vc.ch.ald() : mapiContact.Telephones.TelexNumber;
                    fl.TtyTddPhoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.TtyTddPhoneNumber) ? vc.ch.ald() : mapiContact.Telephones.TtyTddPhoneNumber;
                    fl.Subject = string.IsNullOrEmpty(mapiContact.Subject) ? vc.ch.ald() : mapiContact.Subject;
                    #endregion
                    // Like the other kinds, the contact row is written, ended and flushed
                    // immediately after the object is filled.
                    this._csvContactWriter.WriteRecord(fl);
                    this._csvContactWriter.NextRecord();
                    this._csvContactWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one title row to each of the four files, in the order mail, contact, calendar,
        /// task. Each title row is an instance of the same record type as the data rows, with its
        /// properties set to column titles. The titles therefore fall in the same column order as
        /// the data. The method does not raise any flag, so a file that gets only its title row is
        /// deleted by CSVClose. If one step throws, the files already done keep their row and the
        /// later ones get none.
        /// </summary>
        public bool WriteCSVHeader()
        {
            try
            {
                #region mail header
                // Mail title row. SrNo, Subject, To, Cc, Bcc, TXTBody and HTMLBody use the same
                // vc.ch calls (apk, apo, app, apq, apr, apt, apu) as the matching cells of the
                // other three header rows.
                _mapiMailItems writemailprop = new _mapiMailItems()
                {
                    SrNo = vc.ch.apk(),
                    From = vc.ch.apl(),
                    FromAddres = vc.ch.apm(),
                    SubjectPrefix = vc.ch.apn(),
                    Subject = vc.ch.apo(),
                    To = vc.ch.app(),
                    Cc = vc.ch.apq(),
                    Bcc = vc.ch.apr(),
                    Date = vc.ch.aps(),
                    TXTBody = vc.ch.apt(),
                    HTMLBody = vc.ch.apu()
                };
                // Flushed at once, so the title row comes before any data row written by
                // WriteMailRecord.
                this._csvMailWriter.WriteRecord(writemailprop);
                this._csvMailWriter.NextRecord();
                this._csvMailWriter.Flush();
                #endregion
                #region contact header
                // Contact title row. Its title values are built from calls matching the
                // assignments in WriteContactRecord. Gender and UseAutocomplete have titles here
                // but are never filled for data rows.
                _mapiContactItems writecontactprop = new _mapiContactItems()
                {
                    SrNo = vc.ch.apk(),
                    ShortName = vc.ch.apv(),
                    DisplayName = vc.ch.apw(),
                    FileUnder = vc.ch.apx(),
                    GivenName = vc.ch.apy(),
                    Initials = vc.ch.apz(),
                    MiddleName = vc.ch.aqa(),
                    Nickname = vc.ch.aqb(),
                    Surname = vc.ch.aqc(),
                    CompanyName = vc.ch.aqd(),
                    Assistant = vc.ch.aqe(),
                    DepartmentName = vc.ch.aqf(),
                    ManagerName = vc.ch.aqg(),
                    OfficeLocation = vc.ch.aqh(),
                    Profession = vc.ch.aqi(),
                    Title = vc.ch.aqj(),
                    HomeAddress_Address = vc.ch.aqk(),
                    HomeAddress_City = vc.ch.aql(),
                    HomeAddress_Country = vc.ch.aqm(),
                    HomeAddress_CountryCode = vc.ch.aqn(),
                    HomeAddress_PostalCode = vc.ch.aqo(),
                    HomeAddress_PostOfficeBox = vc.ch.aqp(),
                    HomeAddress_StateOrProvince = vc.ch.aqq(),
                    HomeAddress_Street = vc.ch.aqr(),
                    OtherAddress_Address = vc.ch.aqs(),
                    OtherAddress_City = vc.ch.aqt(),
                    OtherAddress_Country = vc.ch.aqu(),
                    OtherAddress_CountryCode = vc.ch.aqv(),
                    OtherAddress_PostalCode = vc.ch.aqw(),
                    OtherAddress_PostOfficeBox = vc.ch.aqx(),
                    OtherAddress_StateOrProvince = vc.ch.aqy(),
                    OtherAddress_Street = vc.ch.aqz(),
                    WorkAddress_Address = vc.ch.ara(),
                    WorkAddress_City = vc.ch.arb(),
                    WorkAddress_Country = vc.ch.arc(),
                    WorkAddress_CountryCode = vc.ch.ard(),
                    WorkAddress_PostalCode = vc.ch.are(),
                    WorkAddress_PostOfficeBox = vc.ch.arf(),
                    WorkAddress_StateOrProvince = vc.ch.arg(),
                    WorkAddress_Street = vc.ch.arh(),
                    DefaultEmailAddress = vc.ch.ari(),
                    Email1_DisplayName = vc.ch.arj(),
                    Email1_EmailAddress = vc.ch.ark(),
                    Email1_FaxNumber = vc.ch.arl(),
                    Email1_OriginalDisplayName = vc.ch.arm(),
                    Email2_DisplayName = vc.ch.arn(),
                    Email2_EmailAddress = vc.ch.aro(),
                    Email2_FaxNumber = vc.ch.arp(),
                    Email2_OriginalDisplayName = vc.ch.arq(),
                    Email3_DisplayName = vc.ch.arr(),
                    Email3_EmailAddress = vc.ch.ars(),
                    Email3_FaxNumber = vc.ch.art(),
                    Email3_OriginalDisplayName = vc.ch.aru(),
                    HomeFax_DisplayName = vc.ch.arv(),
                    HomeFax_EmailAddress = vc.ch.arw(),
                    HomeFax_FaxNumber = vc.ch.arx(),
                    HomeFax_OriginalDisplayName = vc.ch.ary(),
                    BusinessFax_DisplayName = vc.ch.arz(),
                    BusinessFax_EmailAddress = vc.ch.asa(),
                    BusinessFax_FaxNumber = vc.ch.asb(),
                    BusinessFax_OriginalDisplayName = vc.ch.asc(),
                    PrimaryFax_DisplayName = vc.ch.asd(),
                    PrimaryFax_EmailAddress = vc.ch.ase(),
                    PrimaryFax_FaxNumber = vc.ch.asf(),
                    PrimaryFax_OriginalDisplayName = vc.ch.asg(),
                    Account = vc.ch.ash(),
                    BusinessHomePage = vc.ch.asi(),
                    Children = vc.ch.asj(),
                    ComputerNetworkName = vc.ch.ask(),
                    CustomerId = vc.ch.asl(),
                    FreeBusyLocation = vc.ch.asm(),
                    FtpSite = vc.ch.asn(),
                    Gender = vc.ch.aso(),
                    GovernmentIdNumber = vc.ch.asp(),
                    Hobbies = vc.ch.asq(),
                    Html = vc.ch.asr(),
                    InstantMessagingAddress = vc.ch.ass(),
                    Language = vc.ch.ast(),
                    Location = vc.ch.asu(),
                    Notes = vc.ch.asv(),
                    OrganizationalIdNumber = vc.ch.asw(),
                    ReferredByName = vc.ch.asx(),
                    PersonalHomePage = vc.ch.asy(),
                    SpouseName = vc.ch.asz(),
                    Birthday = vc.ch.ata(),
                    WeddingAnniversary = vc.ch.atb(),
                    AssistantTelephoneNumber = vc.ch.atc(),
                    Business2TelephoneNumber = vc.ch.atd(),
                    BusinessTelephoneNumber = vc.ch.ate(),
                    CallbackTelephoneNumber = vc.ch.atf(),
                    CarTelephoneNumber = vc.ch.atg(),
                    CompanyMainTelephoneNumber = vc.ch.ath(),
                    DefaultTelephoneNumber = vc.ch.ati(),
                    Home2TelephoneNumber = vc.ch.atj(),
                    HomeTelephoneNumber = vc.ch.atk(),
                    IsdnNumber = vc.ch.atl(),
                    MobileTelephoneNumber = vc.ch.atm(),
                    OtherTelephoneNumber = vc.ch.atn(),
                    PagerTelephoneNumber = vc.ch.ato(),
                    PrimaryTelephoneNumber = vc.ch.atp(),
                    RadioTelephoneNumber = vc.ch.atq(),
                    TelexNumber = vc.ch.atr(),
                    TtyTddPhoneNumber = vc.ch.ats(),
                    UseAutocomplete = vc.ch.att(),
                    Subject = vc.ch.apo(),
                    To = vc.ch.app(),
                    Cc = vc.ch.apq(),
                    Bcc = vc.ch.apr(),
                    TXTBody = vc.ch.apt(),
                    HTMLBody = vc.ch.apu()
                };
                // A failure writing the contact title skips the calendar and task titles too,
                // because everything shares one try block.
                this._csvContactWriter.WriteRecord(writecontactprop);
                this._csvContactWriter.NextRecord();
                this._csvContactWriter.Flush();
                #endregion
                #region calender header
                // Calendar title row. It gives titles to From, FromAddres, SubjectPrefix and Date
                // as well, which WriteCalendarRecord either fills from messageHeader (From) or
                // never assigns.
                _mapiCalendarItems writecalenderprop = new _mapiCalendarItems()
                {
                    SrNo = vc.ch.apk(),
                    From = vc.ch.apl(),
                    FromAddres = vc.ch.apm(),
                    SubjectPrefix = vc.ch.apn(),
                    Subject = vc.ch.apo(),
                    StartDate = vc.ch.atu(),
                    EndDate = vc.ch.atv(),
                    Attendees = vc.ch.atw(),
                    Billing = vc.ch.atx(),
                    Categories = vc.ch.aty(),
                    Recurrence_ClipStart = vc.ch.atz(),
                    Recurrence_ClipEnd = vc.ch.aua(),
                    Mileage = vc.ch.aub(),
                    Location = vc.ch.asu(),
                    KeyWords = vc.ch.auc(),
                    Companies = vc.ch.aud(),
                    StartDateTimeZone = vc.ch.aue(),
                    EndDateTimeZone = vc.ch.auf(),
                    To = vc.ch.app(),
                    Cc = vc.ch.apq(),
                    Bcc = vc.ch.apr(),
                    Date = vc.ch.aps(),
                    TXTBody = vc.ch.apt(),
                    HTMLBody = vc.ch.apu()
                };

                // Written through the _csv_CalendarWriter property, which WriteCalendarRecord's
                // field writes share.
                this._csv_CalendarWriter.WriteRecord(writecalenderprop);
                this._csv_CalendarWriter.NextRecord();
                this._csv_CalendarWriter.Flush();
                #endregion
                #region task header
                // Task title row. From, FromAddres, SubjectPrefix and Date get titles here but are
                // not assigned by WriteTaskRecord.
                _mapiTaskItems writetaskheader = new _mapiTaskItems()
                {
                    SrNo = vc.ch.apk(),
                    From = vc.ch.apl(),
                    FromAddres = vc.ch.apm(),
                    SubjectPrefix = vc.ch.apn(),
                    Subject = vc.ch.apo(),
                    StartDate = vc.ch.atu(),
                    DueDate = vc.ch.aug(),
                    Billing = vc.ch.atx(),
                    Mileage = vc.ch.aub(),
                    To = vc.ch.app(),
                    Cc = vc.ch.apq(),
                    Bcc = vc.ch.apr(),
                    Date = vc.ch.aps(),
                    TXTBody = vc.ch.apt(),
                    HTMLBody = vc.ch.apu()
                };
                // The task title is the last step. Reaching the return below means all four files
                // received their title row.
                this._csv_TaskWriter.WriteRecord(writetaskheader);
                this._csv_TaskWriter.NextRecord();
                this._csv_TaskWriter.Flush();
                #endregion
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Starts an export session. It makes sure folderPath exists and derives the four file
        /// names by appending a per-kind suffix from vc.ch to foldername. It clears the used flags,
        /// then opens all four files and their CsvWriters. It must precede WriteCSVHeader, the
        /// Write*Record methods and CSVClose. It returns false if any step throws, for example when
        /// folderPath is null or a file cannot be created.
        /// </summary>
        public bool CSVOpen(string foldername)
        {
            try
            {
                // Directory.CreateDirectory also creates any missing parent directories. A null
                // folderPath makes CreateDirectory throw, which leads to false.
                if (!System.IO.Directory.Exists(this.folderPath))
                {
                    System.IO.Directory.CreateDirectory(this.folderPath);
                }
                // The four files share the foldername stem and differ only in the suffix from auh,
                // aui, auj and auk. foldername is passed through CombinePath, so backslashes
                // inside it become subdirectory segments under folderPath.
                this.CsvMailFile = CombinePath(folderPath, foldername + vc.ch.auh());
                this.CsvContactFile = CombinePath(folderPath, foldername + vc.ch.aui());
                this.CsvCalendarFile = CombinePath(folderPath, foldername + vc.ch.auj());
                this.CsvTaskFile = CombinePath(folderPath, foldername + vc.ch.auk());
                // Cleared before the files are opened, so a reused instance does not carry used
                // flags from an earlier session into this one.
                this.flag_mail = false;
                this.flag_contact = false;
                this.flag_calendar = false;
                this.flag_task = false;
                // One configuration is shared by all four writers. The invariant culture applies
                // to values CsvHelper converts itself. The delimiter comes from vc.ch.api(), the
                // same text used to join Categories and Companies, and every field is quoted.
                CsvConfiguration config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
                {
                    Delimiter = vc.ch.api(),
                    ShouldQuote = (s) => true
                };
                // With append false, each StreamWriter creates or overwrites its file, so an
                // earlier export with the same names is replaced. Encoding.UTF8 makes StreamWriter
                // emit a byte order mark at the start of each file.
                mail_textWriter = new StreamWriter(CsvMailFile, false, Encoding.UTF8);
                contact_textWriter = new StreamWriter(CsvContactFile, false, Encoding.UTF8);
                calendar_textWriter = new StreamWriter(CsvCalendarFile, false, Encoding.UTF8);
                task_textWriter = new StreamWriter(CsvTaskFile, false, Encoding.UTF8);
                // The third argument is leaveOpen false, so each CsvWriter owns its TextWriter and
                // disposes it along with itself.
                this._csvMailWriter = new CsvWriter(mail_textWriter, config, false);
                this._csvContactWriter = new CsvWriter(contact_textWriter, config, false);
                this._csv_CalendarWriter = new CsvWriter(calendar_textWriter, config, false);
                this._csv_TaskWriter = new CsvWriter(task_textWriter, config, false);

                // True only after all four streams and writers exist. A failure partway leaves the
                // files created so far on disk.
                return true;
            }
            catch
            {
                // Writers opened before the failure are closed again.
                mail_textWriter?.Dispose();
                contact_textWriter?.Dispose();
                calendar_textWriter?.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Ends the session. It disposes the four CsvWriters, closes the four streams, then deletes
        /// each file whose flag shows that no item of that kind was written. For example, after
        /// only mail and contact records, the calendar and task files (header rows only) are
        /// removed and the other two remain. Any exception stops the remaining steps and returns
        /// false. Calling it before a successful CSVOpen throws on a null writer and returns false.
        /// </summary>
        public bool CSVClose()
        {
            try
            {
                // The CsvWriters are disposed first because they own the streams (leaveOpen
                // false). Disposing them also disposes the StreamWriters, and the explicit Close
                // calls below then act on already disposed writers.
                this._csvMailWriter.Dispose();
                this._csvContactWriter.Dispose();
                this._csv_CalendarWriter.Dispose();
                this._csv_TaskWriter.Dispose();
                // Every stream is released before any File.Delete below. Windows refuses to delete
                // a file that a StreamWriter still holds open.
                mail_textWriter.Close();
                contact_textWriter.Close();
                calendar_textWriter.Close();
                task_textWriter.Close();
                // A file is removed only when its flag is still false, meaning no non-null item of
                // that kind reached its Write*Record method. The File.Exists test skips the delete
                // when the file is already gone.
                if (!this.flag_mail)
                {
                    if (System.IO.File.Exists(this.CsvMailFile))
                    {
                        System.IO.File.Delete(this.CsvMailFile);
                    }
                }
                if (!this.flag_contact)
                {
                    if (System.IO.File.Exists(this.CsvContactFile))
                    {
                        System.IO.File.Delete(this.CsvContactFile);
                    }
                }
                if (!this.flag_calendar)
                {
                    if (System.IO.File.Exists(this.CsvCalendarFile))
                    {
                        System.IO.File.Delete(this.CsvCalendarFile);
                    }
                }
                if (!this.flag_task)
                {
                    if (System.IO.File.Exists(this.CsvTaskFile))
                    {
                        System.IO.File.Delete(this.CsvTaskFile);
                    }
                }
                // Returning true means the writers were closed and the unused files removed. A
                // false result can leave some writers open or some unused files still on disk.
                return true;
            }
            catch
            {
                // Any exception from disposing, closing or deleting ends here. The fields keep
                // their disposed writers, so a later record call fails and returns false.
                return false;
            }
        }
        private string[] mail_helper = new string[]
        { 
            vc.ch.apl(),
            vc.ch.apm(),
            vc.ch.app(),
            vc.ch.apq(),
            vc.ch.apr(),
            vc.ch.aps(),
            vc.ch.apt(),
            vc.ch.apu(),
        };
        private string[] contact_email_helper = new string[]
        { 
            vc.ch.apl(),
            vc.ch.apm(),
            vc.ch.app(),
            vc.ch.apq(),
            vc.ch.apr(),
            vc.ch.aps(),
            vc.ch.apt(),
            vc.ch.apu(),
        };
        private string[] calendar_email_helper = new string[]
        { 
            vc.ch.apl(),
            vc.ch.apm(),
            vc.ch.app(),
            vc.ch.apq(),
            vc.ch.apr(),
            vc.ch.aps(),
            vc.ch.apt(),
            vc.ch.apu(),
        };
        private string[] task_email_helper = new string[]
        { 
            vc.ch.apl(),
            vc.ch.apm(),
            vc.ch.app(),
            vc.ch.apq(),
            vc.ch.apr(),
            vc.ch.aps(),
            vc.ch.apt(),
            vc.ch.apu(),
        };
        #endregion
    }
}
