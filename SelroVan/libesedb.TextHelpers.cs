namespace SelroVan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using dramezo;
    using Aspose.Words;
    using SelroVan.a;

    public partial class libesedb
    {
        /// <summary>
        /// Writes the HTML to a temp file, has Aspose.Words load it and save it as plain text, then
        /// reads the text back. Any failure in that round trip is swallowed, so the caller gets the
        /// initial value or whatever was built before the error.
        /// </summary>
        private static string HtmlToText(string html)
        {
            string result = ch.ald();
            try
            {
                if (!string.IsNullOrEmpty(html))
                {
                    string textPath = Path.Combine(Path.GetTempPath(), ch.anf());
                    string path = Path.Combine(Path.GetTempPath(), ch.ang());
                    // Both temp file names are fixed, so two conversions running at the same time
                    // overwrite each other's files. Neither file is deleted afterwards.
                    File.WriteAllText(path, html);
                    if (File.Exists(path))
                    {
                        new Document(path).Save(textPath, SaveFormat.Text);
                    }
                    if (File.Exists(textPath))
                    {
                        string[] lines = File.ReadAllLines(textPath);
                        if (lines != null)
                        {
                            foreach (string line in lines)
                            {
                                // Empty lines are kept as bare line breaks, which preserves
                                // paragraph spacing. Non-empty lines that contain the filtered
                                // marker are dropped completely.
                                if (string.IsNullOrEmpty(line))
                                {
                                    result = result + Environment.NewLine;
                                }
                                else if (!line.Contains(ch.anh()))
                                {
                                    result = result + line;
                                    result = result + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Treats both NUL and LF as line breaks and drops empty pieces. For example "a\0\0b\n"
        /// becomes "a" and "b", each followed by Environment.NewLine. A CR left at the end of a
        /// CRLF line stays in its piece.
        /// </summary>
        private static string NormalizeLines(string text)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (string str in text.Split(new char[] { '\0', '\n' }))
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        builder.Append(str);
                        builder.Append(Environment.NewLine);
                    }
                }
            }
            return builder.ToString();
        }

        private static string GetFirstPart(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return ch.ald();
            }
            // With RemoveEmptyEntries, a text made only of separators gives no part, and then the
            // empty string.
            return text.Split(new string[] { ch.bln(), ch.bkz(), ch.bln(), ch.btk(), ch.btq(), ch.bku(), ch.btr(), ch.bue(), ch.cdb() }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? ch.ald();
        }

        /// <summary>
        /// The three replacements run before the regex so that the substituted forms can match the
        /// pattern. Their order matters if one replacement produces text that a later one looks
        /// for.
        /// </summary>
        private static string ExtractMatches(string text)
        {
            string str = ch.ald();
            if (!string.IsNullOrEmpty(text))
            {
                if (text.Contains(ch.bmp()))
                {
                    text = text.Replace(ch.bmp(), ch.cdc());
                }
                if (text.Contains(ch.cah()))
                {
                    text = text.Replace(ch.cah(), ch.cdd());
                }
                if (text.Contains(ch.btg()))
                {
                    text = text.Replace(ch.btg(), ch.cde());
                }
                Regex regex = new Regex(ch.cdf(), RegexOptions.IgnoreCase);
                MatchCollection matchs = regex.Matches(text);
                StringBuilder builder = new StringBuilder();
                foreach (Match match in matchs)
                {
                    string input = match.Value;
                    // 'M' is trimmed before 'Q', so a match ending in "QM" loses both letters,
                    // while one ending in "MQ" loses only the Q. Surrounding whitespace is trimmed
                    // after both.
                    input = input.TrimEnd(new char[] { 'M' });
                    input = input.TrimEnd(new char[] { 'Q' });
                    input = input.Trim();
                    if (!input.Contains(ch.cdg()))
                    {
                        builder.AppendLine(input);
                    }
                }
                str = builder.ToString();
            }
            if (str.Contains(ch.bce()))
            {
                str = str.Replace(ch.bce(), ch.api());
            }
            return str;
        }

        /// <summary>
        /// Returns the text after the first start marker up to the next end marker found after it.
        /// If either marker is missing, the result is empty. For "x[ab]y" with "[" and "]", the
        /// start is index 2, the end is index 4, and the result is "ab".
        /// </summary>
        private static string GetTextBetween(string text, string startMarker, string endMarker)
        {
            int start = 0;
            int end = 0;
            if (text.Contains(startMarker) && text.Contains(endMarker))
            {
                start = text.IndexOf(startMarker, 0) + startMarker.Length;
                // The search begins after the start marker, so an end marker that appears only
                // before the start marker gives -1 and an empty result.
                end = text.IndexOf(endMarker, start);
                if (end < 0)
                {
                    return string.Empty;
                }
                return text.Substring(start, end - start);
            }
            return string.Empty;
        }

        /// <summary>
        /// Header names are compared after trimming and case-sensitively. The first match wins, so
        /// later duplicates are ignored.
        /// </summary>
        private static string GetHeaderValue(List<MimeHeader> headers, string name)
        {
            string str = ch.ald();
            foreach (MimeHeader header in headers)
            {
                if (header.propertyName.Trim() == name.Trim())
                {
                    return header.propertyValue;
                }
            }
            return str;
        }

        private static string FormatDateValue(string value, string kind)
        {
            string str = ch.ald();
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return str;
                }
                // For the first kind, the value is a decimal FILETIME converted to local time, and
                // Int64.MaxValue means "no date" and yields the empty default. For the second
                // kind, the value is hex of 8 little-endian bytes read as a UTC FILETIME. Any
                // other kind, or input that fails to parse, returns the default.
                if (kind == ch.bnt())
                {
                    long fileTime = Convert.ToInt64(value);
                    if (fileTime.Equals(long.MaxValue))
                    {
                        return str;
                    }
                    str = DateTime.FromFileTime(fileTime).ToString();
                    return str;
                }
                if (kind == ch.cbz())
                {
                    byte[] bytes = HexToBytes(value.ToString());
                    // Only exactly 8 bytes form an Int64. For example "0080...01" has 16 hex
                    // digits, which gives 8 bytes.
                    if (bytes.Length != 8)
                    {
                        return str;
                    }
                    str = DateTime.FromFileTimeUtc(BitConverter.ToInt64(bytes, 0)).ToString();
                    return str;
                }
            }
            catch
            {
            }
            return str;
        }

        private static string DecodeHexText(string hex)
        {
            hex = BytesToUtf8(HexToBytes(hex));
            hex = ParseAddressText(hex);
            return hex;
        }

        /// <summary>
        /// Splits on three separators. If a token equals the marker, the result is the token before
        /// it (trimmed) and the token after it, wrapped in the two formatting strings. If that
        /// token sits first or last, the out-of-range index falls back to the marker token itself.
        /// With no marker, it returns the first token that is still non-empty after trimming.
        /// </summary>
        private static string ParseAddressText(string text)
        {
            int index = 0;
            string[] tokens = text.Split(new string[] { ch.azc(), ch.anm(), ch.cdh() }, StringSplitOptions.RemoveEmptyEntries);
            bool found = false;
            foreach (string token in tokens)
            {
                if (token == ch.bmp())
                {
                    found = true;
                    break;
                }
                index++;
            }
            if (found)
            {
                try
                {
                    text = tokens[index - 1].Trim(TrimChars) + ch.bgy() + tokens[index + 1] + ch.bgz();
                }
                catch
                {
                    text = tokens[index];
                }
            }
            else
            {
                index = 0;
                while (true)
                {
                    try
                    {
                        text = tokens[index];
                        text = text.Trim(TrimChars);
                        // tokens.Count() >= index is always true for reachable indexes. The loop
                        // actually ends when an index past the end throws inside the try block,
                        // and the text is then left as the last trimmed (empty) token.
                        if (string.IsNullOrEmpty(text) && (tokens.Count<string>() >= index))
                        {
                            index++;
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// Control characters and quotes that cling to decoded address tokens. '\x0015' is listed
        /// twice.
        /// </summary>
        private static char[] TrimChars = new char[] {
            '�', '\x0018', '\x0004', '\b', '\x0006', '\v', '\x000e', '\x0010', '\x001d', '\x001c', '\x0001', '\x0005', '"', '\x000f', '\x0013', '\x0015', 
            '\x0012', '\x0002', '\x0015', '\x0011', '\r', '\a', '\x0014', '\f', '�'
         };

        private static string BytesToUtf8(byte[] bytes)
        {
            try
            {
                if (bytes == null)
                {
                    return null;
                }
                return Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                return ch.ald();
            }
        }

        private static string BytesToUnicode(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            return Encoding.Unicode.GetString(bytes);
        }

        private static byte[] HexToBytes(string hex)
        {
            if (hex == null)
            {
                return null;
            }
            if (hex.Length == 0)
            {
                return new byte[0];
            }
            // An odd trailing hex digit is ignored by the integer division. For example "ABC"
            // gives one byte, 0xAB. Non-hex characters throw FormatException.
            int count = hex.Length / 2;
            byte[] buffer = new byte[count];
            for (int i = 0; i < count; i++)
            {
                buffer[i] = Convert.ToByte(hex.Substring(i * 2, 2), 0x10);
            }
            return buffer;
        }

        private static string HexToUtf8(string hex)
        {
            if (hex == null)
            {
                return ch.ald();
            }
            byte[] buffer = new byte[hex.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Convert.ToByte(hex.Substring(i * 2, 2), 0x10);
            }
            return Encoding.UTF8.GetString(buffer);
        }

        private static byte[] HexStringToBytes(string hex)
        {
            // Unlike HexToBytes, an odd-length string throws, because Substring(last, 2) runs past
            // the end.
            return Enumerable.Range(0, hex.Length)
                .Where(index => index % 2 == 0)
                .Select(index => Convert.ToByte(hex.Substring(index, 2), 16))
                .ToArray();
        }

        private static byte[] ReadFileHeader(string path, int count)
        {
            byte[] buffer = null;
            using (FileStream stream = File.OpenRead(path))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Returns null unless the file is strictly longer than count. A file of
                    // exactly count bytes also gives null.
                    if (stream.Length > count)
                    {
                        buffer = reader.ReadBytes(count);
                    }
                }
            }
            return buffer;
        }

        private static string BytesToHex(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.AppendFormat(ch.bch(), bytes[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Appends one CSV row per item to fileName plus the extension in the application
        /// directory. The header row is written only when the file is first created, so later calls
        /// with a different T add rows under the old header.
        /// </summary>
        public static void ExportCsv<T>(List<T> genericList, string fileName)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName + ch.cct());
                string str = ch.ald();
                PropertyInfo[] properties = typeof(T).GetProperties();
                if (!File.Exists(path))
                {
                    File.Create(path).Close();
                    foreach (PropertyInfo info in typeof(T).GetProperties())
                    {
                        str = str + ch.bkj() + info.Name + ch.cdi();
                    }
                    // Removes the final character, which assumes the closing string for each field
                    // ends with a single separator character. If no properties exist, the string
                    // is empty and Substring throws, which the outer catch swallows.
                    str = str.Substring(0, str.Length - 1);
                    builder.AppendLine(str);
                    StreamWriter writer = new StreamWriter(path, true);
                    writer.Write(builder.ToString());
                    writer.Close();
                }
                foreach (T item in genericList)
                {
                    builder = new StringBuilder();
                    string row = ch.ald();
                    foreach (PropertyInfo property in properties)
                    {
                        // Each value sits inside quotes, so a quote in it is doubled as CSV asks. A
                        // null property value becomes an empty string.
                        row = row + ch.bkj() + Convert.ToString(property.GetValue(item, null)).Replace("\"", "\"\"") + ch.cdi();
                    }
                    row = row.Substring(0, row.Length - 1);
                    builder.AppendLine(row);
                    StreamWriter writer = new StreamWriter(path, true);
                    writer.Write(builder.ToString());
                    writer.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
