using System;
using System.Globalization;
using System.Net;
using System.Text;

namespace SelroVan
{
    /// <summary>
    /// Text helpers shared by the message preview.
    /// </summary>
    public static class CommanFunction
    {
        /// <summary>
        /// The text of an RTF document as HTML: control words and destination groups (font and
        /// colour tables, pictures, hidden parts) are dropped, \par and \line become line breaks,
        /// \'hh and \uN escapes become their characters, and the text is HTML-encoded.
        /// </summary>
        public static string HTMLFromRtf(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
            {
                return string.Empty;
            }
            StringBuilder text = new StringBuilder();
            int depth = 0;
            // skipFrom is the depth of the group being dropped, or -1 when none is. Groups nested
            // inside it are dropped too, because only the closing brace at that same depth resets
            // it.
            int skipFrom = -1;
            for (int i = 0; i < rtf.Length; i++)
            {
                char ch = rtf[i];
                if (ch == '{')
                {
                    depth++;
                    // A "{\*" group or a listed destination is dropped whole. The test needs two
                    // characters after the brace.
                    if (skipFrom < 0 && i + 2 < rtf.Length && rtf[i + 1] == '\\' && (rtf[i + 2] == '*' || IsDestination(rtf, i + 2)))
                    {
                        skipFrom = depth;
                    }
                }
                else if (ch == '}')
                {
                    if (depth == skipFrom)
                    {
                        skipFrom = -1;
                    }
                    depth--;
                }
                else if (ch == '\\' && i + 1 < rtf.Length)
                {
                    char next = rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (skipFrom < 0) text.Append(next);
                        i++;
                    }
                    else if (next == '\'' && i + 3 < rtf.Length)
                    {
                        // The two hex digits become a char code from 0 to 255, with no code page
                        // applied; for example, \'e9 gives 'é'. Bad hex throws FormatException to
                        // the caller.
                        if (skipFrom < 0) text.Append((char)int.Parse(rtf.Substring(i + 2, 2), NumberStyles.HexNumber));
                        i += 3;
                    }
                    else
                    {
                        int start = i + 1;
                        int end = start;
                        while (end < rtf.Length && char.IsLetter(rtf[end])) end++;
                        string word = rtf.Substring(start, end - start);
                        int numberStart = end;
                        if (end < rtf.Length && rtf[end] == '-') end++;
                        while (end < rtf.Length && char.IsDigit(rtf[end])) end++;
                        string number = rtf.Substring(numberStart, end - numberStart);
                        // A single space after a control word is its delimiter and is consumed.
                        if (end < rtf.Length && rtf[end] == ' ') end++;
                        if (skipFrom < 0)
                        {
                            if (word == "par" || word == "line") text.Append('\n');
                            else if (word == "tab") text.Append('\t');
                            else if (word == "u" && number.Length > 0)
                            {
                                text.Append((char)(short)int.Parse(number, CultureInfo.InvariantCulture));
                                if (end < rtf.Length && rtf[end] == '?') end++;
                            }
                        }
                        // Set to end - 1 because the loop's i++ then lands on end.
                        i = end - 1;
                    }
                }
                else if (ch != '\r' && ch != '\n' && skipFrom < 0 && depth > 0)
                {
                    text.Append(ch);
                }
            }
            // Trimmed before encoding. Each \n becomes <br>; a tab stays a tab, which HTML shows
            // as plain whitespace.
            return "<html><body>" + WebUtility.HtmlEncode(text.ToString().Trim()).Replace("\n", "<br>") + "</body></html>";
        }

        private static bool IsDestination(string rtf, int index)
        {
            foreach (string word in new[] { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer" })
            {
                // This is a prefix match, so any control word that starts with a listed name also
                // counts.
                if (string.CompareOrdinal(rtf, index, word, 0, word.Length) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
