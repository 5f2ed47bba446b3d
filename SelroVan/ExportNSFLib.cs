/*
 * Copies calendar entries, mail messages and contacts read through Aspose's MAPI types into Notes
 * databases that it creates from templates through the Domino COM interface. Callers go in order:
 * initSession opens the session, BasicFirstTimeInit creates the main and address book databases
 * under destonationPath, and set_notes_folder enables and records a folder. Then _set_calendar,
 * _set_mail and _set_contact each build one document, save it and file it in that folder. The
 * session, both databases, the folder name and the per-item body fields are shared instance state.
 * Most methods report failure by returning false rather than throwing.
 */
using Aspose.Email.Mapi;
using Domino;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace SelroVan
{
    /// <summary>
    /// Holds one session and the databases made from it as fields, with public properties over
    /// each. Nothing resets db or addressdb, so calling BasicFirstTimeInit again replaces them with
    /// newly created databases.
    /// </summary>
    public class ExportNSFLib
    {
        /// <summary>
        /// Folder in which new databases are created. GetStorePath joins store names onto it, so it
        /// must be set before BasicFirstTimeInit.
        /// </summary>
        string _destonationPath;
        NotesSession _nSession;
        NotesDbDirectory _dir;
        NotesDatabase _db;
        /// <summary>
        /// Mail template found by the fallback chain in BasicFirstTimeInit. If no name opens, it
        /// keeps its earlier value, which is null on a first call.
        /// </summary>
        NotesDatabase _template;
        NotesDatabase _addressBookTemplate;
        NotesDatabase _addressdb;
        /// <summary>
        /// Scratch value chosen per item by _set_mail and _set_contact. It is meaningful only
        /// during that call, and the next item overwrites it.
        /// </summary>
        string _bodytype;
        /// <summary>
        /// Body text of the current item, paired with bodytype and overwritten on each call.
        /// </summary>
        string _szBodyContent;
        string _mainStrorePath;
        string _addressBookStrorePath;
        /// <summary>
        /// Folder name used by every PutInFolder call. Only set_notes_folder sets it, and only
        /// after EnableFolder succeeds.
        /// </summary>
        string _folderPath;
        public string destonationPath
        {
            get => _destonationPath;
            set => _destonationPath = value;
        }
        public NotesSession nSession
        {
            get => _nSession;
            set => _nSession = value;
        }
        public NotesDbDirectory dir
        {
            get => _dir;
            set => _dir = value;
        }
        public NotesDatabase db
        {
            get => _db;
            set => _db = value;
        }
        public NotesDatabase template
        {
            get => _template;
            set => _template = value;
        }
        public NotesDatabase AddressBooktemplate
        {
            get => _addressBookTemplate;
            set => _addressBookTemplate = value;
        }
        public NotesDatabase addressdb
        {
            get => _addressdb;
            set => _addressdb = value;
        }
        public string bodytype
        {
            get => _bodytype;
            set => _bodytype = value;
        }
        public string szBodyContent
        {
            get => _szBodyContent;
            set => _szBodyContent = value;
        }
        public string mainStrorePath
        {
            get => _mainStrorePath;
            set => _mainStrorePath = value;
        }
        public string AddressBookStrorePath
        {
            get => _addressBookStrorePath;
            set => _addressBookStrorePath = value;
        }
        public string _folder_path
        {
            get => _folderPath;
            set => _folderPath = value;
        }
        /// <summary>
        /// Null or empty messages are ignored, so no blank box is ever shown.
        /// </summary>
        public void ShowErrorMessage(string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, Constants.ank(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Only clears the reference. No method is called on the session, so releasing the COM
        /// object is left to the runtime.
        /// </summary>
        public void disconnect()
        {
            try
            {
                if (nSession != null)
                {
                    nSession = null;
                }
            }
            catch (Exception ee)
            {
                ShowErrorMessage(ee.Message);
            }
        }
        /// <summary>
        /// Splits relativePath on backslashes and joins each non-empty piece in turn, so doubled or
        /// trailing separators drop out. For example, base C:\out with a\\b\ gives C:\out\a\b. Any
        /// exception, such as a null relativePath, is swallowed and the path built so far is
        /// returned.
        /// </summary>
        string CombinePath(string basePath, string relativePath)
        {
            string _path = basePath;
            try
            {
                string[] parts = relativePath.Split('\\');
                foreach (string subPath in parts)
                {
                    if (!string.IsNullOrEmpty(subPath))
                    {
                        _path = System.IO.Path.Combine(_path, subPath);
                    }
                }
            }
            catch
            {

            }
            return _path;
        }
        /// <summary>
        /// Builds the file path as name, then suffix, then extension. The suffix is the empty
        /// constant for the main store and a different constant for the address book, so the two
        /// files do not collide.
        /// </summary>
        string GetStorePath(string storeName, bool isAddressBook)
        {
            string suffix = Constants.ald();
            if (isAddressBook)
            {
                suffix = Constants.aul();
            }
            string storePath = CombinePath(destonationPath, storeName + suffix + Constants.aum());
            // If the file already exists, a 14-digit time stamp goes between the name and the
            // suffix. The stamped path is not checked again.
            if (File.Exists(storePath))
            {
                // The stamp is written in a fixed form of digits only, so it can sit in a file name
                // whatever the culture. Two exports to the same name within one second still
                // produce the same path.
                string stamp = System.DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                stamp = stamp.Replace(Constants.aun(), Constants.ald());
                storePath = CombinePath(destonationPath, storeName + stamp + suffix + Constants.aum());
            }
            return storePath;
        }
        /// <summary>
        /// Each group of fields sits in its own try, so a field that fails is left unset and the
        /// entry is still saved. False comes back only when creating, the first item write,
        /// computing, saving or filing throws. SenderEmailAddress is optional.
        /// </summary>
        public bool _set_calendar(MapiCalendar mapiCalendar2, string SenderEmailAddress = "")
        {
            try
            {
                NotesDocument _notesDocument = db.CreateDocument();
                _notesDocument.ReplaceItemValue(Constants.apl(), Constants.auo());
                try
                {
                    _notesDocument.ReplaceItemValue(Constants.aup(), Constants.auq());
                    _notesDocument.ReplaceItemValue(Constants.aur(), Constants.aus());
                }
                catch
                {

                }
                try
                {
                    // The one converted start value goes into three items. If the conversion
                    // throws, none of the three is written.
                    DateTime startDate = Convert.ToDateTime(mapiCalendar2.StartDate);
                    _notesDocument.ReplaceItemValue(Constants.aut(), startDate);
                    _notesDocument.ReplaceItemValue(Constants.atu(), startDate);
                    _notesDocument.ReplaceItemValue(Constants.auu(), startDate);
                }
                catch
                {

                }
                try
                {
                    DateTime endDate = Convert.ToDateTime(mapiCalendar2.EndDate);
                    _notesDocument.ReplaceItemValue(Constants.auv(), endDate);
                }
                catch
                {

                }
                try
                {
                    _notesDocument.ReplaceItemValue(Constants.apo(), mapiCalendar2.Subject);
                }
                catch
                {

                }
                try
                {
                    _notesDocument.ReplaceItemValue(Constants.asu(), mapiCalendar2.Location);
                }
                catch
                {

                }
                // One try covers the recipients, body, sender and user items. The first failure
                // here skips everything after it in this group, including the sender override.
                try
                {
                    string toList = Constants.ald();
                    string ccList = Constants.ald();
                    string bccList = Constants.ald();
                    // Each recipient is appended as name, separator, address and terminator.
                    foreach (MapiRecipient rec in mapiCalendar2.Recipients)
                    {
                        if (rec.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            toList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                        }
                        if (rec.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            ccList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                        }
                        if (rec.RecipientType == MapiRecipientType.MAPI_BCC)
                        {
                            bccList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                        }
                    }
                    // Here the body is written as a plain item value, not as a MIME entity as in
                    // _set_mail.
                    _notesDocument.ReplaceItemValue(Constants.auw(), mapiCalendar2.Body);
                    _notesDocument.ReplaceItemValue(Constants.aux(), toList);
                    _notesDocument.ReplaceItemValue(Constants.avi(), ccList);
                    _notesDocument.ReplaceItemValue(Constants.avj(), bccList);
                    // A given sender address replaces the constant set when the entry was created.
                    if (!string.IsNullOrEmpty(SenderEmailAddress))
                    {
                        _notesDocument.ReplaceItemValue(Constants.apl(), SenderEmailAddress);
                    }
                    _notesDocument.ReplaceItemValue(Constants.asu(), mapiCalendar2.Location);
                    string szVal = nSession.UserName;
                    // The replace sets the item to a single constant, and the append then adds the
                    // session's user name. This leaves a two-value item with the constant first.
                    _notesDocument.ReplaceItemValue(Constants.auy(), Constants.auz());
                    _notesDocument.AppendItemValue(Constants.auy(), szVal);
                    _notesDocument.ReplaceItemValue(Constants.asu(), mapiCalendar2.Location);
                }
                catch
                {

                }
                // Runs the form's formulas over the document. The result is not checked, so save
                // and filing still happen.
                _notesDocument.ComputeWithForm(true, false);
                _notesDocument.Save(true, true, false);
                // The second argument asks Notes to create the folder if it does not exist in this
                // database.
                _notesDocument.PutInFolder(_folder_path, true);
                _notesDocument = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Picks the body source by type, where anything that is neither HTML nor plain text is
        /// taken as RTF. It builds a MIME body with subject, recipient and sender headers, adds
        /// attachments as embedded files and saves into db. On any failure outside the
        /// per-attachment try, the document is never saved and false is returned.
        /// </summary>
        public bool _set_mail(MapiMessage message)
        {
            NotesStream destStream = null;
            try
            {
                string _tempPath = System.IO.Path.GetTempPath();
                if (message.BodyType == BodyContentType.Html)
                {
                    _tempPath += Constants.ava();
                    bodytype = Constants.avb();
                    szBodyContent = message.BodyHtml;
                }
                else if (message.BodyType == BodyContentType.PlainText)
                {
                    bodytype = Constants.avc();
                    _tempPath += Constants.avd();
                    szBodyContent = message.Body;
                }
                else
                {
                    bodytype = Constants.ave();
                    _tempPath += Constants.ava();
                    szBodyContent = message.BodyRtf;
                }
                string senderName = message.SenderName;
                // The address is appended to the display name only when it is neither null nor the
                // empty constant. Otherwise the sender header carries the name alone.
                if (message.SenderEmailAddress != Constants.ald() && message.SenderEmailAddress != null)
                {
                    senderName += Constants.apd() + message.SenderEmailAddress + Constants.avf();
                }
                string toList = Constants.ald();
                string ccList = Constants.ald();
                string bccList = Constants.ald();
                foreach (MapiRecipient rec in message.Recipients)
                {
                    if (rec.RecipientType == MapiRecipientType.MAPI_TO)
                    {
                        toList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                    }
                    if (rec.RecipientType == MapiRecipientType.MAPI_CC)
                    {
                        ccList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                    }
                    if (rec.RecipientType == MapiRecipientType.MAPI_BCC)
                    {
                        bccList += rec.DisplayName + Constants.apd() + rec.EmailAddress + Constants.ape();
                    }
                }
                // The stream comes from the session and is filled only once the headers exist. Its
                // text becomes the MIME body at SetContentFromText.
                destStream = nSession.CreateStream();
                NotesDocument destDoc = null;
                NotesMIMEEntity destMimePart = null;
                destDoc = db.CreateDocument();
                destDoc.ReplaceItemValue(Constants.avg(), Constants.avh());
                // The MIME entity is created under the body item's name. The headers below are
                // attached to that entity, not written as ordinary document items.
                destMimePart = ((IDocument)destDoc).CreateMIMEEntity(Constants.auw());
                destMimePart.CreateHeader(Constants.apo()).SetHeaderVal(message.Subject);
                destMimePart.CreateHeader(Constants.aux()).SetHeaderVal(toList);
                destMimePart.CreateHeader(Constants.avi()).SetHeaderVal(ccList);
                destMimePart.CreateHeader(Constants.avj()).SetHeaderVal(bccList);
                destMimePart.CreateHeader(Constants.apl()).SetHeaderVal(senderName);
                // Delivery time goes into a regular item, not a MIME header.
                destDoc.ReplaceItemValue(Constants.avk(), message.DeliveryTime);
                destStream.WriteText(szBodyContent, EOL_TYPE.EOL_ANY);
                MIME_ENCODING mimeEncoding = default(MIME_ENCODING);
                // Both RTF and plain text take the else branch, so only HTML uses the default
                // encoding and the other content type.
                if (bodytype == Constants.avb())
                {
                    destMimePart.SetContentFromText(destStream, Constants.avl(), mimeEncoding);
                    // ConvertMime is a session-wide setting. Once an HTML item sets it, it stays
                    // true for every later document in this session, contacts included.
                    nSession.ConvertMime = true;
                }
                else
                {
                    destMimePart.SetContentFromText(destStream, Constants.avm(), MIME_ENCODING.ENC_NONE);
                }
                // The stream is closed only after SetContentFromText has read it. If an exception
                // comes earlier, the catch below closes it.
                destStream.Close();
                if (message.Attachments.Count > 0)
                {
                    // All attachments go into one rich text item, which is created only when there
                    // is at least one attachment.
                    NotesRichTextItem richText = destDoc.CreateRichTextItem(Constants.avn());
                    foreach (MapiAttachment attachment in message.Attachments)
                    {
                        try
                        {
                            string tempFolder = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath());
                            // Only the file-name part of the attachment name is kept. A name like
                            // ..\x therefore resolves to x inside the temp folder, and a null name
                            // makes Combine throw, so that attachment is skipped by the catch.
                            string attPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(tempFolder, System.IO.Path.GetFileName(attachment.FileName)));
                            // Skips any path that resolves outside the temp folder, or to the
                            // folder itself as happens with an empty name. This keeps writes
                            // inside the temp folder.
                            if (!attPath.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase) || attPath.Length <= tempFolder.Length)
                            {
                                continue;
                            }
                            // The file stays in the temp folder after embedding. A later
                            // attachment with the same name overwrites it. One whose file cannot
                            // be written is skipped, so no earlier file is embedded in its place.
                            if (!WriteFile(attPath, attachment.BinaryData))
                            {
                                continue;
                            }
                            // Embeds the file written just above, with an empty class name and the
                            // same constant used as the item name.
                            richText.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, Constants.ald(), attPath, Constants.avn());
                        }
                        catch
                        {

                        }
                    }
                }
                // The same save and filing as in _set_calendar. Mail documents are not run through
                // ComputeWithForm.
                destDoc.Save(true, true, false);
                destDoc.PutInFolder(_folder_path, true);
                return true;
            }
            catch
            {
                // The null check covers a failure before CreateStream. A failure after the normal
                // Close calls Close again on the same stream.
                destStream?.Close();
                return false;
            }
        }
        /// <summary>
        /// Overwrites filePath with data. On failure it writes to the console and returns false.
        /// A null data throws inside the try and returns false; the file is closed either way.
        /// </summary>
        private bool WriteFile(string filePath, byte[] data)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(Constants.avo(), ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Writes into addressdb, so the address book step of BasicFirstTimeInit must have
        /// succeeded. If addressdb is null, CreateDocument throws and false is returned. All fields
        /// share one try, so a single null sub-object such as a missing address or fax entry loses
        /// the whole contact.
        /// </summary>
        public bool _set_contact(MapiContact mContact)
        {
            try
            {
                // Same three-way body choice as in _set_mail, but no temp path is involved here.
                if (mContact.BodyType == BodyContentType.Html)
                {
                    bodytype = Constants.avb();
                    szBodyContent = mContact.BodyHtml;
                }
                else if (mContact.BodyType == BodyContentType.PlainText)
                {
                    bodytype = Constants.avc();
                    szBodyContent = mContact.Body;
                }
                else
                {
                    bodytype = Constants.ave();
                    szBodyContent = mContact.BodyRtf;
                }
                NotesStream destStream = nSession.CreateStream();
                NotesDocument destDoc = null;
                NotesMIMEEntity destMimePart = null;
                destDoc = addressdb.CreateDocument();
                destDoc.ReplaceItemValue(Constants.avg(), Constants.avp());
                destDoc.ReplaceItemValue(Constants.aur(), Constants.aus());
                // The MIME body holds the body chosen by type. The plain Body property is also
                // stored in a separate item further down, whatever the type.
                destMimePart = ((IDocument)destDoc).CreateMIMEEntity(Constants.auw());
                destStream.WriteText(szBodyContent, EOL_TYPE.EOL_ANY);
                MIME_ENCODING mimeEncoding = default(MIME_ENCODING);
                if (bodytype == Constants.avb())
                {
                    destMimePart.SetContentFromText(destStream, Constants.avl(), mimeEncoding);
                    nSession.ConvertMime = true;
                }
                else
                {
                    destMimePart.SetContentFromText(destStream, Constants.avm(), MIME_ENCODING.ENC_NONE);
                }
                destStream.Close();
                // The field writes below copy each value directly. Several values are stored under
                // two item names: given name, surname, display name, home page and office
                // location.
                destDoc.ReplaceItemValue(Constants.apv(), mContact.NameInfo.Nickname);
                destDoc.ReplaceItemValue(Constants.aqd(), mContact.ProfessionalInfo.CompanyName);
                destDoc.ReplaceItemValue(Constants.avq(), mContact.ProfessionalInfo.Title);
                destDoc.ReplaceItemValue(Constants.avr(), mContact.ProfessionalInfo.DepartmentName);
                destDoc.ReplaceItemValue(Constants.asu(), mContact.ProfessionalInfo.OfficeLocation);
                destDoc.ReplaceItemValue(Constants.avs(), mContact.Body);
                destDoc.ReplaceItemValue(Constants.aqe(), mContact.ProfessionalInfo.Assistant);
                destDoc.ReplaceItemValue(Constants.avt(), mContact.ProfessionalInfo.ManagerName);
                destDoc.ReplaceItemValue(Constants.avu(), mContact.PersonalInfo.SpouseName);
                destDoc.ReplaceItemValue(Constants.asj(), mContact.PersonalInfo.Children);
                destDoc.ReplaceItemValue(Constants.avv(), mContact.Telephones.OtherTelephoneNumber);
                destDoc.ReplaceItemValue(Constants.avw(), mContact.ElectronicAddresses.BusinessFax.FaxNumber);
                destDoc.ReplaceItemValue(Constants.avx(), mContact.Telephones.CarTelephoneNumber);
                destDoc.ReplaceItemValue(Constants.avy(), mContact.Telephones.CompanyMainTelephoneNumber);
                destDoc.ReplaceItemValue(Constants.avz(), mContact.Telephones.DefaultTelephoneNumber);
                destDoc.ReplaceItemValue(Constants.awa(), mContact.ElectronicAddresses.HomeFax.FaxNumber);
                destDoc.ReplaceItemValue(Constants.awb(), mContact.PersonalInfo.PersonalHomePage);
                destDoc.ReplaceItemValue(Constants.awc(), mContact.PhysicalAddresses.WorkAddress.PostalCode);
                destDoc.ReplaceItemValue(Constants.awd(), mContact.PhysicalAddresses.WorkAddress.Country);
                destDoc.ReplaceItemValue(Constants.awe(), mContact.PhysicalAddresses.HomeAddress.PostalCode);
                destDoc.ReplaceItemValue(Constants.awf(), mContact.PhysicalAddresses.HomeAddress.Country);
                destDoc.ReplaceItemValue(Constants.awg(), mContact.PhysicalAddresses.HomeAddress.Address);
                destDoc.ReplaceItemValue(Constants.awh(), mContact.NameInfo.GivenName);
                destDoc.ReplaceItemValue(Constants.awi(), mContact.PhysicalAddresses.HomeAddress.CountryCode);
                destDoc.ReplaceItemValue(Constants.awj(), mContact.NameInfo.DisplayName);
                destDoc.ReplaceItemValue(Constants.aqj(), mContact.NameInfo.Initials);
                destDoc.ReplaceItemValue(Constants.awk(), mContact.NameInfo.Surname);
                destDoc.ReplaceItemValue(Constants.awl(), mContact.PhysicalAddresses.WorkAddress.Street);
                destDoc.ReplaceItemValue(Constants.awm(), mContact.PhysicalAddresses.WorkAddress.City);
                destDoc.ReplaceItemValue(Constants.awn(), mContact.PhysicalAddresses.WorkAddress.StateOrProvince);
                destDoc.ReplaceItemValue(Constants.awo(), mContact.PhysicalAddresses.HomeAddress.Street);
                destDoc.ReplaceItemValue(Constants.awp(), mContact.PhysicalAddresses.HomeAddress.City);
                destDoc.ReplaceItemValue(Constants.awq(), mContact.PhysicalAddresses.HomeAddress.StateOrProvince);
                destDoc.ReplaceItemValue(Constants.awr(), mContact.NameInfo.GivenName);
                destDoc.ReplaceItemValue(Constants.aws(), mContact.NameInfo.MiddleName);
                destDoc.ReplaceItemValue(Constants.awt(), mContact.NameInfo.Surname);
                // The first of Email1, Email2 and Email3 that is neither null nor the empty
                // constant is stored.
                if (mContact.ElectronicAddresses.Email1.EmailAddress != Constants.ald() && mContact.ElectronicAddresses.Email1.EmailAddress != null)
                {
                    destDoc.ReplaceItemValue(Constants.awu(), mContact.ElectronicAddresses.Email1.EmailAddress);
                }
                else if (mContact.ElectronicAddresses.Email2.EmailAddress != Constants.ald() && mContact.ElectronicAddresses.Email2.EmailAddress != null)
                {
                    destDoc.ReplaceItemValue(Constants.awu(), mContact.ElectronicAddresses.Email2.EmailAddress);
                }
                else
                {
                    // Email3 is written even when it is null or empty, so the email item is always
                    // replaced.
                    destDoc.ReplaceItemValue(Constants.awu(), mContact.ElectronicAddresses.Email3.EmailAddress);
                }
                destDoc.ReplaceItemValue(Constants.awv(), mContact.NameInfo.DisplayName);
                destDoc.ReplaceItemValue(Constants.aww(), mContact.PersonalInfo.PersonalHomePage);
                destDoc.ReplaceItemValue(Constants.awx(), mContact.ProfessionalInfo.OfficeLocation);
                destDoc.Save(true, true, false);
                // Contacts are filed by the same folder name as mail. That folder was enabled in
                // db, so here the create-if-missing flag is what makes it exist in the address
                // book.
                destDoc.PutInFolder(_folder_path, true);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// EnableFolder creates the folder in db if it is missing. The field changes only after
        /// that call succeeds, so a failed call keeps the earlier folder. It needs db, so it must
        /// follow BasicFirstTimeInit.
        /// </summary>
        public bool set_notes_folder(string _path)
        {
            try
            {
                db.EnableFolder(_path);
                _folder_path = _path;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Needs an initialized session and returns false without one. It opens a mail template
        /// through a chain of fallbacks, creates the address book and then the main database as
        /// files under destonationPath, and titles each with the store name.
        /// </summary>
        public bool BasicFirstTimeInit(string DestinationStoreName)
        {
            try
            {
                if (nSession != null)
                {
                    // A directory for the server named by the constant. Each template name below
                    // is opened through it, and the failover flag is set on each call.
                    dir = nSession.GetDbDirectory(Constants.ald());
                    try
                    {
                        // Nine template names are tried in order, and the first that opens wins.
                        // If all of them fail, a message is shown but the method goes on, and it
                        // then fails at CreateFromTemplate below unless template holds an earlier
                        // value.
                        template = dir.OpenDatabase(Constants.awy(), true);
                    }
                    catch
                    {
                        try
                        {
                            template = dir.OpenDatabase(Constants.awz(), true);
                        }
                        catch
                        {
                            try
                            {
                                template = dir.OpenDatabase(Constants.axa(), true);
                            }
                            catch
                            {
                                try
                                {
                                    template = dir.OpenDatabase(Constants.axb(), true);
                                }
                                catch
                                {
                                    try
                                    {
                                        template = dir.OpenDatabase(Constants.axc(), true);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            template = dir.OpenDatabase(Constants.axd(), true);
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                template = dir.OpenDatabase(Constants.axe(), true);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    template = dir.OpenDatabase(Constants.axf(), true);
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        template = dir.OpenDatabase(Constants.axg(), true);
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Constants.axh(), Constants.axi(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Any failure in the address book step is swallowed, so the main database is
                    // still created. In that case addressdb stays null or keeps its earlier value,
                    // and _set_contact will fail or write to the old book.
                    try
                    {
                        AddressBookStrorePath = GetStorePath(DestinationStoreName, true);
                        AddressBooktemplate = dir.OpenDatabase(Constants.axj(), true);
                        // Creates a new database file from the template at the computed path, with
                        // inheritance on and no size limit.
                        addressdb = AddressBooktemplate.CreateFromTemplate(Constants.ald(), AddressBookStrorePath, true, 0);
                        addressdb.Title = DestinationStoreName;
                        // Gives the entry named by the constant reader access to the new database.
                        addressdb.GrantAccess(Constants.axk(), ACLLEVEL.ACLLEVEL_READER);
                    }
                    catch
                    {

                    }
                    // The main store path is computed after the address book's. Both use the same
                    // store name, and the suffix and existence check keep them apart.
                    mainStrorePath = GetStorePath(DestinationStoreName, false);
                    db = template.CreateFromTemplate(Constants.ald(), mainStrorePath, true, 0);
                    db.Title = DestinationStoreName;
                    db.GrantAccess(Constants.axk(), ACLLEVEL.ACLLEVEL_READER);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Creates the session COM object from the class id held in a constant, then initializes it
        /// with the password. If Initialize throws, nSession still holds the created object, so a
        /// later BasicFirstTimeInit sees a non-null session.
        /// </summary>
        public bool initSession(string password)
        {
            try
            {
                Type type = Type.GetTypeFromCLSID(new Guid(Constants.axl()));
                nSession = (NotesSession)Activator.CreateInstance(type);
                nSession.Initialize(password);
                return true;
            }
            catch (Exception e)
            {
                // A message containing the constant text gets a four-line explanation built from
                // constants. Any other message is shown as it is.
                if (e.Message.Contains(Constants.axm()))
                {
                    string err = Constants.axn() + System.Environment.NewLine;
                    err = err + Constants.axo() + System.Environment.NewLine;
                    err = err + Constants.axp() + System.Environment.NewLine;
                    err = err + Constants.axq() + System.Environment.NewLine;
                    ShowErrorMessage(err);
                }
                else
                {
                    ShowErrorMessage(e.Message);
                }
                return false;
            }
        }
    }
}
