using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App.Resources;
using dramezo;
using Microsoft.Isam.Esent.Interop;

namespace SelroVan
{
    public partial class libesedb
    {
        // Markers read while the raw MIME and recipient columns of a 2013 message are parsed.
        private const string APPLICATION_OCTET = "application/octet-stream";
        private const string CONTENT_TYPE_NAME_VALUE = ":";
        private const string TXT_SOH = "\u0001";
        private const string REFTEXT_VALUE = nameof(REFTEXT_VALUE);
        private const string ACTIVESYNC_HEADER_START = nameof(ACTIVESYNC_HEADER_START);
        private const string FILE_TYPE_2013_QSB = nameof(FILE_TYPE_2013_QSB);
        private const string VAR_REPLACE_SINGLE = nameof(VAR_REPLACE_SINGLE);

        /// <summary>
        /// A date column as text: a date is shown as it is, a count of 100-nanosecond ticks is
        /// counted from the epoch given. Anything else gives an empty string.
        /// </summary>
        private string ConvertToTimestamp(string value, string epoch)
        {
            DateTime date;
            long ticks;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
            {
                return DateTime.Parse(epoch, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).AddTicks(ticks).ToLocalTime().ToString();
            }
            if (DateTime.TryParse(value, out date))
            {
                return date.ToString();
            }
            return Const.EMPTY_CHAR;
        }

        /// <summary>The first e-mail address a "mailto" recipient entry holds, or an empty string.</summary>
        private string GetContactEmailbyIndex(string value)
        {
            return GetMatchedEmails(value).FirstOrDefault() ?? Const.EMPTY_CHAR;
        }

        /// <summary>Checks that the recipient table is present before the message rows are read, and logs its name.</summary>
        private void LoadRecipient_Information(string table_name)
        {
            Esedb_table_info table_info = GetTableName(table_name, Const.EMPTY_CHAR);
            if (table_info != null)
            {
                ShowLogMessage(table_info.Table_Name);
            }
        }

        /// <summary>The first eight bytes read as a little-endian number; fewer bytes are padded with zeros.</summary>
        private static long ConvertToInt64FromByteArray(byte[] value)
        {
            byte[] buffer = new byte[8];
            Array.Copy(value, buffer, Math.Min(8, value.Length));
            return BitConverter.ToInt64(buffer, 0);
        }

        /// <summary>
        /// Reads one message of a 2013-2019 database from its folder's message table: the body
        /// (HTML, else compressed RTF, else text, else the header's short body) and its
        /// attachments, which are written to tempPath. The header always gets a messageInfo.
        /// </summary>
        public void ESELoadESE2013MessageData(MailBoxMessageHeader objheader, MailboxFolder currentSelectedFolder)
        {
            ESEmessageInfo messageinfo = new ESEmessageInfo();
            try
            {
                Esedb_table_info table_info = GetTableName(Const.TABLE_INFO_EXTRACTION_QUERY + currentSelectedFolder.table_name, Const.EMPTY_CHAR);
                if (table_info != null)
                {
                    string[] columns = { QuitExchangeRecoveryInfo.MESSAGE_HEADER_ID, ResourceTable.GetString720(), ResourceTable.GetString721(), ResourceTable.GetString722(), ResourceTable.GetString723() };
                    List<ColumnInfo> column_infos = TableColumnList(table_info.Table_Name, columns);
                    Esedb_Data_Rows row = ExtractMailBoxTableDataSingleRow(table_info.Table_Name, column_infos, true, QuitExchangeRecoveryInfo.MESSAGE_HEADER_ID, objheader.message_header_id);
                    if (row != null && row.Rows != null)
                    {
                        string html = messageinfo.html_body = GetColumnValue(ResourceTable.GetString720(), row.Rows);
                        string rtf = messageinfo.rtf_body = GetColumnValue(ResourceTable.GetString721(), row.Rows);
                        string text = messageinfo.txt_body = GetColumnValue(ResourceTable.GetString722(), row.Rows);
                        if (!string.IsNullOrEmpty(html))
                        {
                            messageinfo.html_body = NormalizeLines(html);
                        }
                        else if (!string.IsNullOrEmpty(rtf))
                        {
                            messageinfo.rtf_body = DecompressData(rtf, false);
                        }
                        else if (!string.IsNullOrEmpty(text))
                        {
                            messageinfo.txt_body = text.Replace(TextHelper.ESC, Const.EMPTY_CHAR);
                        }
                        else
                        {
                            messageinfo.txt_body = objheader.short_body;
                        }
                        // The attachment column holds the attachment ids, 16 hex digits each, separated by commas.
                        string attachments = GetColumnValue(ResourceTable.GetString723(), row.Rows);
                        if (!string.IsNullOrEmpty(attachments))
                        {
                            messageinfo.message_attachments = attachments.Split(',').Where(id => id.Length >= 16)
                                .Select(id => new clsAttachment { attachment_id = id.Substring(0, 16) }).ToList();
                            Get_Attachment_BLOB_2013_2016_2019(messageinfo.message_attachments, currentSelectedFolder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrite(ex.Message);
            }
            objheader.messageInfo = messageinfo;
        }
    }
}
