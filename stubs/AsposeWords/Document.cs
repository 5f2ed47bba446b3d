// Stand-in for Aspose.Words (a paid library, not used here): libesedb saves a document as plain text.
// This one reads what plain text a file holds: an HTML or XML document without its tags, else its
// printable text.
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Words
{
    public enum SaveFormat { Text }

    public class Document
    {
        private readonly string text;

        public Document(string path)
        {
            var raw = File.ReadAllText(path, Encoding.UTF8);
            text = raw.TrimStart().StartsWith("<")
                ? WebUtility.HtmlDecode(Regex.Replace(raw, "<[^>]+>", " "))
                : new string(raw.Where(ch => !char.IsControl(ch) || char.IsWhiteSpace(ch)).ToArray());
        }

        public void Save(string path, SaveFormat format) => File.WriteAllText(path, text, Encoding.UTF8);
    }
}
