using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using dramezo;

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

        /// <summary>Drops the NUL characters that fill the unused part of a raw column.</summary>
        private string ReplaceMissingFieldInfo(string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Replace("\0", Const.EMPTY_CHAR);
        }

        /// <summary>Turns the control characters of a raw property block into spaces, so only its text is searched.</summary>
        private string ReplaceFromLPC(string content)
        {
            return new string(content.Select(ch => char.IsControl(ch) && ch != '\r' && ch != '\n' ? ' ' : ch).ToArray());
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

        public void ESELoadESE2013MessageData(MailBoxMessageHeader objheader, MailboxFolder currentSelectedFolder)
        {
            throw new NotImplementedException();
        }
    }
}
