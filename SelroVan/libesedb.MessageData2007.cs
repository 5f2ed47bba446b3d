/*
 * Loads the stored detail of one message into a MailBoxMessageHeader. It picks a column list by
 * the header's message_type, reads the one matching row through ExtractMailBoxTableDataSingleRow,
 * and copies column values into a new ESEmessageInfo that ends up on objheader.messageInfo.
 * Recipients come from a MIME column, which is written to a file under tempPath and parsed, or,
 * when that column is empty, from up to four address columns tried in turn. Then the bodies,
 * attachment ids and the appointment, task or contact fields are read, each trying a chain of
 * columns until one gives a non-empty value; attachment data is loaded last.
 */
using System;
using SelroVan;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Security.Cryptography;
using Microsoft.Isam.Esent.Interop;
using App.Resources;
using dramezo;

namespace SelroVan
{
    public partial class libesedb
    {
		/// <summary>
		/// The header is both input and output: message_type picks the columns, message_header_id
		/// picks the row, and short_body and message_subject serve as fallbacks. The method writes
		/// message_to, message_cc, message_bcc, message_emlPath and messageInfo back onto it and
		/// returns nothing, so callers read the result from the same object they passed in.
		/// </summary>
		public void ESELoadESE2007MessageData(MailBoxMessageHeader objheader)
        {
            // These three locals keep the raw html, rtf and text column values so that the body
            // step further down can test them in a fixed order (html, then rtf, then text) and
            // process only the first non-empty one.
            string body = null;
            string rtfBody = null;
            string textBody = null;

            // Stays null unless the MIME column has a value and Mime.Parse returns an object. The
            // To, Cc and Bcc step only runs when it is non-null.
            Mime mimeBody = null;

            // Collects addresses from the address columns when the MIME column is empty. It is
            // also read again near the end, where it supplies email1 to email3 for contacts whose
            // own e-mail columns are empty. On the MIME path nothing is added, so that later
            // fallback adds nothing either.
            List<string> lstEmailIds = new List<string>();

            // Created up front and assigned to objheader.messageInfo at the very end, so the
            // header receives an ESEmessageInfo even when no column list or row is found; in that
            // case it holds only what its constructor sets.
            ESEmessageInfo messageinfo = new ESEmessageInfo();

            if (objheader != null)
            {
                // Starts as null and is set by exactly one branch of the chain below. The null
                // test after the chain covers the case where TableColumnList itself gives back
                // null.
                List<Microsoft.Isam.Esent.Interop.ColumnInfo> collist = null;
                // Every comparison lower-cases message_type first, so the stored type matches
                // regardless of case. The same ToLower comparisons come back later to choose the
                // appointment, task and contact blocks, so a type that matches here also picks the
                // matching block there.
                if (objheader.message_type.ToLower() == ResourceTable.GetString701())
                {
                    // Every branch reads from the table named by GetString702. Only the column
                    // list changes. Each list is a comma-separated constant on DatabaseHeaderInfo,
                    // split into names before it is passed in.
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN.Split(','));
                }
                else if (objheader.message_type.ToLower() == ResourceTable.GetString703())
                {
                    // The GetString703 and GetString704 types share the CONTACT column list. Both
                    // are handled later by the same contact block, which reads its fields from
                    // these columns.
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_CONTACT.Split(','));
                }
                else if (objheader.message_type.ToLower() == ResourceTable.GetString704())
                {                          
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_CONTACT.Split(','));
                }
                else if (objheader.message_type.ToLower() == ResourceTable.GetString570())
                {
                    // The GetString570 type gets the APPOINTMENT columns. The timezone, location,
                    // show-as, start and end fallbacks in the appointment block further down
                    // depend on these being in the list.
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_APPOINTMENT.Split(','));
                }
                else if (objheader.message_type.ToLower() == ResourceTable.GetString571())
                {
                    // The GetString571 type gets the TASK columns. The owner, category, start, due
                    // and reminder reads in the task block rely on them.
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_TASK.Split(','));
                }
                else
                {
                    // Any type not matched above falls back to the same plain
                    // MESSAGE_20032007_COLUMN list used for GetString701. Such a message gets
                    // recipients, bodies and attachments but no appointment, task or contact
                    // block.
                    collist = TableColumnList(ResourceTable.GetString702(), DatabaseHeaderInfo.MESSAGE_20032007_COLUMN.Split(','));
                }
                // If no column list comes back, nothing below runs. objheader.messageInfo still
                // gets the empty ESEmessageInfo at the end.
                if (collist!=null)
                {
                    // Asks for one row of the GetString702 table whose GetString705 column matches
                    // this header's message_header_id. Only the selected columns are read. A null
                    // result skips all field extraction.
                    Esedb_Data_Rows mailBoxTabRows = ExtractMailBoxTableDataSingleRow(ResourceTable.GetString702(), collist, true, ResourceTable.GetString705(), objheader.message_header_id);
                    if (mailBoxTabRows!=null)
                    {
                        // The row data is a list of Hashtables. Every GetColumnValue call below
                        // takes this list with a column name and returns a string, tested with
                        // string.IsNullOrEmpty throughout.
                        List<Hashtable> mboxrows = mailBoxTabRows.Rows;
                        if (mboxrows!=null)
                        {
                            // This column decides how recipients are found. An empty value leads
                            // to the chain of four address columns. A non-empty value is treated
                            // as a MIME message, written to disk and parsed.
                            string mimePropertyValue = GetColumnValue(ResourceTable.GetString706(), mboxrows);
                            if (string.IsNullOrEmpty(mimePropertyValue))
                            {
                                // First of four address columns, tried in the order GetString707,
                                // GetString716, GetString717, GetString718. Each later column is
                                // read only while lstEmailIds is still empty. So if this column
                                // yields, for example, two addresses, the other three are never
                                // read.
                                string Emailid3 = this.GetColumnValue(ResourceTable.GetString707(), mboxrows);
                                // NormalizeLines cleans the column text before it is split on the
                                // GetString708 to GetString711 separators. StringSplitOptions.None
                                // keeps empty pieces. They are dropped by the IsNullOrEmpty test
                                // after the replacements below.
                                foreach (string address in NormalizeLines(Emailid3).Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                {
                                    // Each piece is rewritten in two steps before matching.
                                    // GetString712 becomes GetString713. Then GetString362 is
                                    // replaced either with the default string, when the piece
                                    // contains GetString714, or with GetString346 otherwise. So
                                    // the same GetString362 text turns into different output
                                    // depending on that test.
                                    string addrs2 = address.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                    if (addrs2.Contains(ResourceTable.GetString714()))
                                    {
                                        addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetDefaultString());
                                    }
                                    else
                                    {
                                        addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetString346());
                                    }
                                    // Pieces left empty after the replacements are skipped, so
                                    // GetMatchedEmails never sees an empty string.
                                    if (!string.IsNullOrEmpty(addrs2))
                                    {
                                        // GetMatchedEmails may return null or an empty list for a
                                        // piece. Both cases are skipped, so a piece with no
                                        // matching address adds nothing.
                                        List<string> emailvalue = GetMatchedEmails(addrs2);
                                        if (emailvalue != null && emailvalue.Count > 0)
                                        {
                                            foreach (string email in emailvalue)
                                            {
                                            	// StringArrayContains prevents duplicates within
                                            	// lstEmailIds. The test uses the address as matched,
                                            	// before the GetString715 rewrite below is applied.
                                            	if (!StringArrayContains(lstEmailIds, email))
                                            	{
                                                    // Addresses whose lower-cased form contains
                                                    // GetString715 are rewritten before they are stored.
                                                    // All others are added unchanged.
                                                    if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                    {
                                                        // Both GetString713 and GetString715 are replaced by
                                                        // GetString566, in that order, so the second
                                                        // replacement works on the output of the first.
                                                        string newemail = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                        newemail = newemail.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                        // Takes the last character of the rewritten address.
                                                        // GetString567 is appended only when that character
                                                        // is not GetString261, so running the same address
                                                        // through twice does not append it a second time.
                                                        if (newemail.Substring(newemail.Length - 1, 1) != ResourceTable.GetString261())
                                                        {
                                                            newemail = newemail + ResourceTable.GetString567();
                                                        }
                                                        // The rewritten form goes into lstEmailIds. It is
                                                        // this form that later ends up in message_to and in
                                                        // the contact e-mail fallbacks.
                                                        lstEmailIds.Add(newemail);
                                                    }
                                                    else
                                                    {
                                                        lstEmailIds.Add(email);
                                                    }
                                            	}
                                                
                                            }
                                        }
                                    }
                                }

                                // Second column, read only when the first produced no address. The
                                // splitting, replacements, matching, duplicate test and
                                // GetString715 rewrite are the same as for the first column.
                                if (lstEmailIds.Count == 0)
                                {
                                    // Reads GetString716. If this column produces any address, the
                                    // GetString717 and GetString718 columns are skipped.
                                    string Emailid1 = this.GetColumnValue(ResourceTable.GetString716(), mboxrows);
                                    foreach (string address in NormalizeLines(Emailid1).Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                    {
                                        string addrs2 = address.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                        if (addrs2.Contains(ResourceTable.GetString714()))
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetDefaultString());
                                        }
                                        else
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetString346());
                                        }
                                        if (!string.IsNullOrEmpty(addrs2))
                                        {
                                            List<string> emailvalue = GetMatchedEmails(addrs2);
                                            if (emailvalue != null && emailvalue.Count > 0)
                                            {
                                                foreach (string email in emailvalue)
                                                {
                                                	if (!StringArrayContains(lstEmailIds, email))
                                                	{
                                                        if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                        {
                                                            string newemail = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                            newemail = newemail.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                            if (newemail.Substring(newemail.Length - 1, 1) != ResourceTable.GetString261())
                                                            {
                                                                newemail = newemail + ResourceTable.GetString567();
                                                            }
                                                            lstEmailIds.Add(newemail);
                                                        }
                                                        else
                                                        {
                                                            lstEmailIds.Add(email);
                                                        }
                                                	}
                                                    
                                                }
                                            }
                                        }
                                    }
                                }

                                // Third column, read only when both earlier columns produced no
                                // address. It is processed the same way.
                                if (lstEmailIds.Count == 0)
                                {
                                    // Reads GetString717 and feeds it through the same split and
                                    // rewrite steps.
                                    string Emailid2 = this.GetColumnValue(ResourceTable.GetString717(), mboxrows);
                                    foreach (string address in NormalizeLines(Emailid2).Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                    {
                                        string addrs2 = address.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                        if (addrs2.Contains(ResourceTable.GetString714()))
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetDefaultString());
                                        }
                                        else
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetString346());
                                        }
                                        if (!string.IsNullOrEmpty(addrs2))
                                        {
                                            List<string> emailvalue = GetMatchedEmails(addrs2);
                                            if (emailvalue != null && emailvalue.Count > 0)
                                            {
                                                foreach (string email in emailvalue)
                                                {
                                                    
                                                    if (!StringArrayContains(lstEmailIds, email))
                                                    {
                                                        if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                        {
                                                            string newemail = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                            newemail = newemail.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                            if (newemail.Substring(newemail.Length - 1, 1) != ResourceTable.GetString261())
                                                            {
                                                                newemail = newemail + ResourceTable.GetString567();
                                                            }
                                                            lstEmailIds.Add(newemail);
                                                        }
                                                        else
                                                        {
                                                            lstEmailIds.Add(email);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Fourth and last address column, read only when all three earlier
                                // ones gave nothing.
                                if (lstEmailIds.Count == 0)
                                {
                                    string Emailid = this.GetColumnValue(ResourceTable.GetString718(), mboxrows);
                                    // Unlike the three earlier columns, this split uses only
                                    // GetString708 to GetString710 as separators. Text joined by
                                    // GetString711 stays in one piece and is handed to
                                    // GetMatchedEmails as a whole.
                                    foreach (string address in NormalizeLines(Emailid).Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710() }, StringSplitOptions.None))
                                    {
                                        string addrs2 = address.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                        if (addrs2.Contains(ResourceTable.GetString714()))
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetDefaultString());
                                        }
                                        else
                                        {
                                            addrs2 = addrs2.Replace(ResourceTable.GetString362(), ResourceTable.GetString346());
                                        }
                                        if (!string.IsNullOrEmpty(addrs2))
                                        {
                                            List<string> emailvalue = GetMatchedEmails(addrs2);
                                            if (emailvalue != null && emailvalue.Count > 0)
                                            {
                                                foreach (string email in emailvalue)
                                                {
                                                    if (!StringArrayContains(lstEmailIds, email))
                                                    {
                                                        if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                        {
                                                            string newemail = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                            newemail = newemail.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                            if (newemail.Substring(newemail.Length - 1, 1) != ResourceTable.GetString261())
                                                            {
                                                                newemail = newemail + ResourceTable.GetString567();
                                                            }
                                                            lstEmailIds.Add(newemail);
                                                        }
                                                        else
                                                        {
                                                            lstEmailIds.Add(email);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // message_to is set only when at least one address was found.
                                // Otherwise whatever value the header already had is kept.
                                if (lstEmailIds.Count > 0)
                                {
                                    // All collected addresses are joined with GetString108, in the
                                    // order they were found. With two addresses A and B the result
                                    // is A, then GetString108, then B.
                                    objheader.message_to = string.Join(ResourceTable.GetString108(), lstEmailIds.ToArray());
                                }
                            }
                            else
                            {
                                // tempPath is a member of the partial class set elsewhere. The
                                // directory is created when it is missing so that the write below
                                // has somewhere to go.
                                if (!Directory.Exists(tempPath))
                                {
                                    Directory.CreateDirectory(tempPath);
                                }
                                // The file name part is the same fixed GetString719 on every call.
                                // With an unchanged tempPath, each message's MIME text goes to one
                                // path, and a later call replaces the file an earlier header's
                                // message_emlPath points at.
                                string mimePath = tempPath + ResourceTable.GetString719();
                                // Any file left from an earlier call is removed before the new
                                // MIME text is written.
                                if (File.Exists(mimePath))
                                {
                                    File.Delete(mimePath);
                                }

                                // Writes the column's text to disk unchanged, because Mime.Parse
                                // is called with a file path rather than with the string.
                                File.WriteAllText(mimePath, mimePropertyValue);
                                // When parsing gives back null, the recipient fields and
                                // message_emlPath keep their prior values and MimeMessage stays
                                // unset. The body and later steps still run either way.
                                mimeBody = Mime.Parse(mimePath);
                                if (mimeBody != null)
                                {
                                    // message_emlPath is set only after a successful parse, so it
                                    // points at the written file only when a Mime object exists.
                                    objheader.message_emlPath = mimePath;
                                    messageinfo.MimeMessage = mimeBody;
                                    // The To, Cc and Bcc blocks follow the same pattern. Each runs
                                    // only when its address list is present, fills in missing
                                    // display names, then writes the list string onto the header.
                                    if (mimeBody.MainEntity.To != null)
                                    {
                                        // The empty catch swallows any exception from walking
                                        // Mailboxes or setting DisplayName. The
                                        // ToAddressListString call after it runs outside the try
                                        // and is not covered.
                                        try
                                        {
                                            if (mimeBody.MainEntity.To.Mailboxes != null)
                                            {
                                                foreach (MailboxAddress children in mimeBody.MainEntity.To.Mailboxes)
                                                {
                                                    if (children != null)
                                                    {
                                                        // A mailbox with no display name gets its e-mail
                                                        // address as its display name. This changes the
                                                        // parsed Mime object itself, which is the same
                                                        // object stored in messageinfo.MimeMessage.
                                                        if (string.IsNullOrEmpty(children.DisplayName))
                                                        {
                                                            children.DisplayName = children.EmailAddress;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // The string is built after the display names are filled
                                        // in, so every mailbox in it has a name, even if that name
                                        // is just its address.
                                        objheader.message_to = mimeBody.MainEntity.To.ToAddressListString();                                        
                                    }
                                    // Cc gets the same display-name fill and list string as To,
                                    // and the result goes to message_cc.
                                    if (mimeBody.MainEntity.Cc != null)
                                    {
                                        try
                                        {
                                            if (mimeBody.MainEntity.Cc.Mailboxes != null)
                                            {
                                                foreach (MailboxAddress children in mimeBody.MainEntity.Cc.Mailboxes)
                                                {
                                                    if (children != null)
                                                    {
                                                        if (string.IsNullOrEmpty(children.DisplayName))
                                                        {
                                                            children.DisplayName = children.EmailAddress;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }                                      
                                        // Runs after the try/catch, so message_cc is set even when
                                        // filling the display names failed partway through.
                                        objheader.message_cc = mimeBody.MainEntity.Cc.ToAddressListString();
                                    }
                                    // Bcc is treated the same way, with the result going to
                                    // message_bcc.
                                    if (mimeBody.MainEntity.Bcc != null)
                                    {
                                        try
                                        {
                                            if (mimeBody.MainEntity.Bcc.Mailboxes != null)
                                            {
                                                foreach (MailboxAddress children in mimeBody.MainEntity.Bcc.Mailboxes)
                                                {
                                                    if (children != null)
                                                    {
                                                        if (string.IsNullOrEmpty(children.DisplayName))
                                                        {
                                                            children.DisplayName = children.EmailAddress;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }                                        
                                        // As for To and Cc, this runs even if the loop above threw
                                        // an exception.
                                        objheader.message_bcc = mimeBody.MainEntity.Bcc.ToAddressListString();
                                    }
                                }
                            }
                            // All three body columns are first stored as read. The chain below
                            // then replaces at most one of them: the first non-empty one in the
                            // order html, rtf, text. The others keep their raw values. For
                            // example, with html and rtf both present, only html_body goes through
                            // NormalizeLines and rtf_body stays undecompressed.
                            messageinfo.html_body = body = this.GetColumnValue(ResourceTable.GetString720(), mboxrows);
                            messageinfo.rtf_body = rtfBody = this.GetColumnValue(ResourceTable.GetString721(), mboxrows);
                            messageinfo.txt_body = textBody = this.GetColumnValue(ResourceTable.GetString722(), mboxrows);
                            if (!string.IsNullOrEmpty(body))
                            {
                                // The html body goes through the same NormalizeLines step used on
                                // the address columns.
                                messageinfo.html_body = NormalizeLines(body);
                            }
                            else if (!string.IsNullOrEmpty(rtfBody))
                            {
                                // Only when there is no html body is the rtf column passed through
                                // DecompressData with false as its second argument, and the result
                                // replaces the raw rtf_body.
                                messageinfo.rtf_body = DecompressData(rtfBody, false);
                            }
                            else if (!string.IsNullOrEmpty(textBody))
                            {
                                // The text body has GetString362 replaced with the default string,
                                // the same substitution used on address pieces that contain
                                // GetString714.
                                messageinfo.txt_body = textBody.Replace(ResourceTable.GetString362(), ResourceTable.GetDefaultString());
                            }
                            else
                            {
                                // When all three body columns are empty, the header's short_body
                                // becomes the text body, so a message with no stored body still
                                // shows its short text.
                                messageinfo.txt_body = objheader.short_body;
                            }
                            // The attachment column is cleaned with three replacements and split
                            // on commas. Each piece of at least 16 characters gives one attachment
                            // id.
                            string attachmentsvalue = this.GetColumnValue(ResourceTable.GetString723(), mboxrows);
                            // The null test on message_attachments means a list already present on
                            // messageinfo is never replaced.
                            if (!string.IsNullOrEmpty(attachmentsvalue) && messageinfo.message_attachments == null)
                            {
                                // The three replacements run in this order, and the second turns
                                // GetString726 into GetString108. Which pieces the comma split
                                // then yields depends on what these substitutions leave.
                                attachmentsvalue = attachmentsvalue.Replace(ResourceTable.GetString724(), ResourceTable.GetString725());
                                attachmentsvalue = attachmentsvalue.Replace(ResourceTable.GetString726(), ResourceTable.GetString108());
                                attachmentsvalue = attachmentsvalue.Replace(ResourceTable.GetString727(), ResourceTable.GetString728());
                                // The split keeps empty pieces. They are dropped by the
                                // IsNullOrEmpty and length test below.
                                string[] strattachment = attachmentsvalue.Split(',');
                                List<clsAttachment> lstattach = new List<clsAttachment>();
                                foreach (string attchmn in strattachment)
                                {
                                    // Pieces shorter than 16 characters are skipped. Longer ones
                                    // are cut to their first 16. For example, a 20-character piece
                                    // gives an id of its first 16 characters, a 10-character piece
                                    // gives nothing, and an empty piece between two commas gives
                                    // nothing.
                                    if (!string.IsNullOrEmpty(attchmn) && attchmn.Length >= 16)
                                    {
                                        clsAttachment objattach = new clsAttachment();
                                        // Only attachment_id is set here. Further attachment data
                                        // is filled in by Get_Attachment_BLOB_2003_2007 at the end
                                        // of the method.
                                        objattach.attachment_id = attchmn.Substring(0, 16);
                                        lstattach.Add(objattach);
                                    }
                                }
                                // The list is stored even when no piece qualified. An empty but
                                // non-null list still triggers the BLOB call at the end.
                                messageinfo.message_attachments = lstattach;
                            }
                            // The appointment block is a separate if, not part of the task and
                            // contact chain below. It matches only the same GetString570 type that
                            // chose the APPOINTMENT columns.
                            if (objheader.message_type.ToLower() == ResourceTable.GetString570())
                            {
                                clsAppointment objappointment = new clsAppointment();
                                // The timezone tries five columns in order (GetString729 to
                                // GetString733) and keeps the first non-empty value. If all five
                                // are empty, it ends up with whatever the last read returned.
                                objappointment.appointment_timezone = this.GetColumnValue(ResourceTable.GetString729(), mboxrows);
                                if (string.IsNullOrEmpty(objappointment.appointment_timezone))
                                {
                                    objappointment.appointment_timezone = this.GetColumnValue(ResourceTable.GetString730(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_timezone))
                                {
                                    objappointment.appointment_timezone = this.GetColumnValue(ResourceTable.GetString731(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_timezone))
                                {
                                    objappointment.appointment_timezone = this.GetColumnValue(ResourceTable.GetString732(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_timezone))
                                {
                                    objappointment.appointment_timezone = this.GetColumnValue(ResourceTable.GetString733(), mboxrows);  
                                }
                                
                                // The location tries four columns, GetString734 to GetString737,
                                // with the same first-non-empty rule.
                                objappointment.appointment_location = this.GetColumnValue(ResourceTable.GetString734(), mboxrows);
                                if (string.IsNullOrEmpty(objappointment.appointment_location))
                                {
                                    objappointment.appointment_location = this.GetColumnValue(ResourceTable.GetString735(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_location))
                                {
                                    objappointment.appointment_location = this.GetColumnValue(ResourceTable.GetString736(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_location))
                                {
                                    objappointment.appointment_location = this.GetColumnValue(ResourceTable.GetString737(), mboxrows);
                                }

                                // The subject comes from GetString738, the same column used for
                                // task and contact subjects. If it is empty, it is replaced by the
                                // header subject further down.
                                objappointment.appointment_subject = this.GetColumnValue(ResourceTable.GetString738(), mboxrows);
                                // Show-as tries GetString739, GetString740 and GetString741 in
                                // turn.
                                objappointment.appointment_showas = this.GetColumnValue(ResourceTable.GetString739(), mboxrows);
                                if (string.IsNullOrEmpty(objappointment.appointment_showas))
                                {
                                    objappointment.appointment_showas = this.GetColumnValue(ResourceTable.GetString740(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_showas))
                                {
                                    objappointment.appointment_showas = this.GetColumnValue(ResourceTable.GetString741(), mboxrows);
                                }
                                // The start tries ten columns, GetString742 to GetString752 except
                                // GetString743, which is the format argument. Each value goes
                                // through FormatDateValue with GetString743 before the emptiness
                                // test, so a column whose value formats to empty also moves on to
                                // the next column, not only a missing one.
                                objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString742(), mboxrows);
                                objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                // Each fallback reads one more column and formats it the same way,
                                // stopping at the first formatted value that is not empty.
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString744(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString745(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString746(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString747(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString748(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString749(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString750(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString751(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_start))
                                {
                                    objappointment.appointment_start = this.GetColumnValue(ResourceTable.GetString752(), mboxrows);
                                    objappointment.appointment_start = FormatDateValue(objappointment.appointment_start, ResourceTable.GetString743());
                                }

                                // The end follows the same pattern over nine columns, GetString753
                                // to GetString761. Its second column, GetString754, is also the
                                // first column the task due date reads.
                                objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString753(), mboxrows);
                                objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString754(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString755(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString756(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString757(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString758(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString759(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString760(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objappointment.appointment_end))
                                {
                                    objappointment.appointment_end = this.GetColumnValue(ResourceTable.GetString761(), mboxrows);
                                    objappointment.appointment_end = FormatDateValue(objappointment.appointment_end, ResourceTable.GetString743());
                                }



                                // The appointment subject falls back to the header's
                                // message_subject, so an appointment always has at least the
                                // header's subject.
                                if (string.IsNullOrEmpty(objappointment.appointment_subject))
                                {
                                    objappointment.appointment_subject = objheader.message_subject;
                                }

                                // The appointment is attached only for the GetString570 type.
                                // Other types leave calendar as the constructor set it.
                                messageinfo.calendar = objappointment;
                            }
                            // Task and contact form one if/else-if chain, so a message gets at
                            // most one of them. A contact type is never also treated as a task.
                            if (objheader.message_type.ToLower() == ResourceTable.GetString571())
                            {
                                clsTask objtask = new clsTask();



                                // The owner falls back from GetString762 to GetString763.
                                // GetString763 is also the second column tried for a contact's
                                // email2.
                                objtask.task_owner = this.GetColumnValue(ResourceTable.GetString762(), mboxrows);

                                if (string.IsNullOrEmpty(objtask.task_owner))
                                {
                                    objtask.task_owner = this.GetColumnValue(ResourceTable.GetString763(), mboxrows);
                                }

                                // Task categories come from GetString764, which the contact block
                                // also reads for its categories.
                                objtask.task_category = this.GetColumnValue(ResourceTable.GetString764(), mboxrows);
                                // The task start tries four columns, GetString765 to GetString768.
                                // Each value is formatted with FormatDateValue before the
                                // emptiness test, as in the appointment dates.
                                objtask.task_start = this.GetColumnValue(ResourceTable.GetString765(), mboxrows);
                                objtask.task_start = FormatDateValue(objtask.task_start, ResourceTable.GetString743());
                                if (string.IsNullOrEmpty(objtask.task_start))
                                {
                                    objtask.task_start = this.GetColumnValue(ResourceTable.GetString766(), mboxrows);
                                    objtask.task_start = FormatDateValue(objtask.task_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objtask.task_start))
                                {
                                    objtask.task_start = this.GetColumnValue(ResourceTable.GetString767(), mboxrows);
                                    objtask.task_start = FormatDateValue(objtask.task_start, ResourceTable.GetString743());
                                }
                                if (string.IsNullOrEmpty(objtask.task_start))
                                {
                                    objtask.task_start = this.GetColumnValue(ResourceTable.GetString768(), mboxrows);
                                    objtask.task_start = FormatDateValue(objtask.task_start, ResourceTable.GetString743());
                                }

                                // The due date tries GetString754 and then GetString769, with each
                                // value formatted before it is tested.
                                objtask.task_due = this.GetColumnValue(ResourceTable.GetString754(), mboxrows);
                                objtask.task_due = FormatDateValue(objtask.task_due, ResourceTable.GetString743());
                                if (string.IsNullOrEmpty(objtask.task_due))
                                {
                                    objtask.task_due = this.GetColumnValue(ResourceTable.GetString769(), mboxrows);
                                    objtask.task_due = FormatDateValue(objtask.task_due, ResourceTable.GetString743());
                                }

                                // The reminder has a single column, GetString749, which is also
                                // the eighth fallback for the appointment start. It is formatted
                                // the same way but has no fallback column.
                                objtask.task_reminder = this.GetColumnValue(ResourceTable.GetString749(), mboxrows);
                                objtask.task_reminder = FormatDateValue(objtask.task_reminder, ResourceTable.GetString743());
                                // The subject uses GetString738 and falls back to the header's
                                // message_subject when empty.
                                objtask.task_subject = this.GetColumnValue(ResourceTable.GetString738(), mboxrows);
                                if (string.IsNullOrEmpty(objtask.task_subject))
                                {
                                    objtask.task_subject = objheader.message_subject;
                                }
                                // The task object is attached only for the GetString571 type.
                                messageinfo.task = objtask;
                            }
                            else if (objheader.message_type.ToLower() == ResourceTable.GetString703() || objheader.message_type.ToLower() == ResourceTable.GetString704())
                            {
                                // Matches both contact types, GetString703 and GetString704, which
                                // share the CONTACT column list. The fields below each read one
                                // column or a chain of columns with the first-non-empty rule.
                                clsContact objcontact = new clsContact();
                                // The full name tries GetString770, then GetString771.
                                objcontact.fullname = this.GetColumnValue(ResourceTable.GetString770(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.fullname))
                                {
                                    objcontact.fullname = this.GetColumnValue(ResourceTable.GetString771(), mboxrows);
                                }
                                // The contact subject is read from GetString738 with no fallback.
                                // Unlike appointments and tasks, the header subject is not used
                                // here.
                                objcontact.subject = this.GetColumnValue(ResourceTable.GetString738(), mboxrows);
                                // Display-as tries four columns, GetString772 to GetString775.
                                objcontact.display_as = this.GetColumnValue(ResourceTable.GetString772(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.display_as))
                                {
                                    objcontact.display_as = this.GetColumnValue(ResourceTable.GetString773(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.display_as))
                                {
                                    objcontact.display_as = this.GetColumnValue(ResourceTable.GetString774(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.display_as))
                                {
                                    objcontact.display_as = this.GetColumnValue(ResourceTable.GetString775(), mboxrows);
                                }
                                // Only file_as1 is read from GetString776. When it is empty, the
                                // GetString738 subject column goes into file_as2, not file_as1, so
                                // file_as1 stays empty in that case.
                                objcontact.file_as1 = this.GetColumnValue(ResourceTable.GetString776(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.file_as1))
                                {
                                    objcontact.file_as2 = this.GetColumnValue(ResourceTable.GetString738(), mboxrows);
                                }
                                // email1 tries the columns from GetString777 to GetString784 in
                                // the order written, including repeated reads of GetString778 and
                                // GetString780. If all of them are empty, the address list
                                // collected at the top supplies a value near the end.
                                objcontact.email1 = this.GetColumnValue(ResourceTable.GetString777(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString778(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString779(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString780(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString781(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString782(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString783(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString778(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString780(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email1))
                                {
                                    objcontact.email1 = this.GetColumnValue(ResourceTable.GetString784(), mboxrows);
                                }
                                // email2 tries GetString785, GetString763, GetString786,
                                // GetString787, GetString783, GetString782 and GetString788.
                                // GetString783 and GetString782 are also on the email1 chain, so
                                // the same column can fill both fields when email1 took its value
                                // from an earlier column.
                                objcontact.email2 = this.GetColumnValue(ResourceTable.GetString785(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString763(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString786(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString787(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString783(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString782(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.email2))
                                {
                                    objcontact.email2 = this.GetColumnValue(ResourceTable.GetString788(), mboxrows);
                                }
                                // E-mail 3 falls back to a second column further down.
                                objcontact.email3 = this.GetColumnValue(ResourceTable.GetString789(), mboxrows);
                                // Birthday and anniversary are formatted only when a value was
                                // read. Unlike the appointment and task dates, there is no
                                // fallback column if formatting returns empty.
                                objcontact.birthday = this.GetColumnValue(ResourceTable.GetString790(), mboxrows);
                                if (!string.IsNullOrEmpty(objcontact.birthday))
                                {
                                    objcontact.birthday = FormatDateValue(objcontact.birthday, ResourceTable.GetString743());
                                }
                                objcontact.anniversary = this.GetColumnValue(ResourceTable.GetString791(), mboxrows);
                                if (!string.IsNullOrEmpty(objcontact.anniversary))
                                {
                                    objcontact.anniversary = FormatDateValue(objcontact.anniversary, ResourceTable.GetString743());
                                }
                                // The second display-as tries GetString792, GetString793 and
                                // GetString794.
                                objcontact.display_as2 = this.GetColumnValue(ResourceTable.GetString792(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.display_as2))
                                {
                                    objcontact.display_as2 = this.GetColumnValue(ResourceTable.GetString793(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.display_as2))
                                {
                                    objcontact.display_as2 = this.GetColumnValue(ResourceTable.GetString794(), mboxrows);
                                }
                                // This is the second column for email3, read here only when
                                // GetString789 gave nothing.
                                if (string.IsNullOrEmpty(objcontact.email3))
                                {
                                    objcontact.email3 = this.GetColumnValue(ResourceTable.GetString795(), mboxrows);
                                }
                                // From here on, most fields read a single column with no fallback.
                                // Empty columns simply leave the field empty or null, as
                                // GetColumnValue returned it.
                                objcontact.displayas3 = this.GetColumnValue(ResourceTable.GetString796(), mboxrows);
                                objcontact.state = this.GetColumnValue(ResourceTable.GetString797(), mboxrows);
                                objcontact.city = this.GetColumnValue(ResourceTable.GetString798(), mboxrows);
                                objcontact.country = this.GetColumnValue(ResourceTable.GetString799(), mboxrows);
                                objcontact.job_title = this.GetColumnValue(ResourceTable.GetString800(), mboxrows);
                                // The fallback reads the same column, GetString801, again, so it
                                // yields the same value as the first read.
                                objcontact.mobile_no = this.GetColumnValue(ResourceTable.GetString801(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.mobile_no))
                                {
                                    objcontact.mobile_no = this.GetColumnValue(ResourceTable.GetString801(), mboxrows);
                                }
                                // The home address tries GetString802, GetString803 and
                                // GetString804.
                                objcontact.home_address = this.GetColumnValue(ResourceTable.GetString802(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.home_address))
                                {
                                    objcontact.home_address = this.GetColumnValue(ResourceTable.GetString803(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.home_address))
                                {
                                    objcontact.home_address = this.GetColumnValue(ResourceTable.GetString804(), mboxrows);
                                }
                                // The street tries GetString805, then GetString806.
                                objcontact.home_address_street = this.GetColumnValue(ResourceTable.GetString805(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.home_address_street))
                                {
                                    objcontact.home_address_street = this.GetColumnValue(ResourceTable.GetString806(), mboxrows);
                                }
                                objcontact.home_address_state = this.GetColumnValue(ResourceTable.GetString807(), mboxrows);
                                objcontact.home_address_city = this.GetColumnValue(ResourceTable.GetString808(), mboxrows);
                                objcontact.home_address_postal_code = this.GetColumnValue(ResourceTable.GetString809(), mboxrows);
                                objcontact.home_address_country = this.GetColumnValue(ResourceTable.GetString810(), mboxrows);
                                // The home phone tries GetString811, then GetString812.
                                objcontact.home_phone = this.GetColumnValue(ResourceTable.GetString811(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.home_phone))
                                {
                                    objcontact.home_phone = this.GetColumnValue(ResourceTable.GetString812(), mboxrows);
                                }
                                // The business address and street have one column each. The city,
                                // state and country below each have one fallback column.
                                objcontact.business_address = this.GetColumnValue(ResourceTable.GetString813(), mboxrows);
                                objcontact.business_street = this.GetColumnValue(ResourceTable.GetString814(), mboxrows);
                                objcontact.business_city = this.GetColumnValue(ResourceTable.GetString815(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.business_city))
                                {
                                    objcontact.business_city = this.GetColumnValue(ResourceTable.GetString816(), mboxrows);
                                }
                                objcontact.business_state = this.GetColumnValue(ResourceTable.GetString817(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.business_state))
                                {
                                    objcontact.business_state = this.GetColumnValue(ResourceTable.GetString818(), mboxrows);
                                }
                                // The postal code falls back through three columns.
                                objcontact.business_postal_code = this.GetColumnValue(ResourceTable.GetString819(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.business_postal_code))
                                {
                                    objcontact.business_postal_code = this.GetColumnValue(ResourceTable.GetString820(), mboxrows);
                                }
                                objcontact.business_country = this.GetColumnValue(ResourceTable.GetString821(), mboxrows);
                                if (string.IsNullOrEmpty(objcontact.business_country))
                                {
                                    objcontact.business_country = this.GetColumnValue(ResourceTable.GetString822(), mboxrows);
                                }
                                if (string.IsNullOrEmpty(objcontact.business_postal_code))
                                {
                                    objcontact.business_postal_code = this.GetColumnValue(ResourceTable.GetString823(), mboxrows);
                                }
                                // From here to the end of the block, each field reads one column
                                // with no fallback, apart from categories, which reuses the task
                                // category column.
                                objcontact.business_phone = this.GetColumnValue(ResourceTable.GetString824(), mboxrows);
                                objcontact.business_phone2 = this.GetColumnValue(ResourceTable.GetString825(), mboxrows);
                                objcontact.business_fax_number = this.GetColumnValue(ResourceTable.GetString826(), mboxrows);
                                objcontact.personal_homepage = this.GetColumnValue(ResourceTable.GetString827(), mboxrows);
                                objcontact.business_homepage = this.GetColumnValue(ResourceTable.GetString828(), mboxrows);
                                objcontact.company_name = this.GetColumnValue(ResourceTable.GetString829(), mboxrows);
                                objcontact.title_nick_name = this.GetColumnValue(ResourceTable.GetString830(), mboxrows);
                                objcontact.nickname = this.GetColumnValue(ResourceTable.GetString831(), mboxrows);
                                objcontact.initials = this.GetColumnValue(ResourceTable.GetString832(), mboxrows);
                                objcontact.middle_name = this.GetColumnValue(ResourceTable.GetString833(), mboxrows);
                                objcontact.last_name = this.GetColumnValue(ResourceTable.GetString834(), mboxrows);
                                objcontact.first_name = this.GetColumnValue(ResourceTable.GetString835(), mboxrows);
                                objcontact.suffix = this.GetColumnValue(ResourceTable.GetString836(), mboxrows);
                                // Categories are read from the same column as the task
                                // categories.
                                objcontact.categories = this.GetColumnValue(ResourceTable.GetString764(), mboxrows);
                                objcontact.office_location = this.GetColumnValue(ResourceTable.GetString837(), mboxrows);
                                objcontact.department = this.GetColumnValue(ResourceTable.GetString838(), mboxrows);
                                objcontact.profession = this.GetColumnValue(ResourceTable.GetString839(), mboxrows);
                                objcontact.otherphoneno = this.GetColumnValue(ResourceTable.GetString840(), mboxrows);
                                objcontact.otherfaxno = this.GetColumnValue(ResourceTable.GetString841(), mboxrows);
                                objcontact.homephone2 = this.GetColumnValue(ResourceTable.GetString842(), mboxrows);
                                objcontact.fallowupflag = this.GetColumnValue(ResourceTable.GetString843(), mboxrows);
                                // The addresses collected from the address columns are used only
                                // for e-mail fields still empty after their own columns. The first
                                // goes to email1, the second to email2 and the third to email3,
                                // and the count checks keep the indexes in range. For example,
                                // with two collected addresses and all three fields empty, email1
                                // and email2 are filled and email3 stays empty.
                                if (string.IsNullOrEmpty(objcontact.email1) && lstEmailIds.Count > 0)
                                {
                                    objcontact.email1 = lstEmailIds[0];
                                }
                                if (string.IsNullOrEmpty(objcontact.email2) && lstEmailIds.Count > 1)
                                {
                                    objcontact.email2 = lstEmailIds[1];
                                }
                                if (string.IsNullOrEmpty(objcontact.email3) && lstEmailIds.Count > 2)
                                {
                                    objcontact.email3 = lstEmailIds[2];
                                }
                                // The contact object is attached only for the two contact types.
                                messageinfo.contact = objcontact;
                            }
                            // The attachment step runs for every message type whose attachment
                            // column produced a list, including an empty list.
                            if (messageinfo.message_attachments != null)
                            {
                                // The list of 16-character ids collected above is passed in, and
                                // this call is what loads each attachment's data for the ids.
                                this.Get_Attachment_BLOB_2003_2007(messageinfo.message_attachments);
                            }
                        }
                    }
                }
            }
            // This runs after every path through the nested collist, row and Rows null checks. The
            // header always receives this messageinfo, filled as far as the data allowed.
            objheader.messageInfo = messageinfo;
        }
    }
}
