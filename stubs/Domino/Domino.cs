// Stand-in for the Lotus Notes "Domino" COM type library. Notes is a host program and Mono has no COM,
// so only its interfaces and enums are declared here, with the members ExportNSFLib calls, so the NSF
// export builds. Nothing implements them: the export stops where ExportNSFLib creates the COM session.
using System;

namespace Domino
{
    public enum EOL_TYPE { EOL_CRLF = 1, EOL_LF = 2, EOL_CR = 3, EOL_PLATFORM = 4, EOL_ANY = 5, EOL_NONE = 6 }
    public enum MIME_ENCODING { ENC_NONE = 1725, ENC_QUOTED_PRINTABLE = 1726, ENC_BASE64 = 1727, ENC_IDENTITY_7BIT = 1728, ENC_IDENTITY_8BIT = 1729, ENC_IDENTITY_BINARY = 1730, ENC_EXTENSION = 1731 }
    public enum EMBED_TYPE { EMBED_ATTACHMENT = 1454, EMBED_OBJECT = 1453, EMBED_OBJECTLINK = 1452 }
    public enum ACLLEVEL { ACLLEVEL_NOACCESS = 0, ACLLEVEL_DEPOSITOR = 1, ACLLEVEL_READER = 2, ACLLEVEL_AUTHOR = 3, ACLLEVEL_EDITOR = 4, ACLLEVEL_DESIGNER = 5, ACLLEVEL_MANAGER = 6 }

    public interface NotesSession
    {
        void Initialize(string password);
        string UserName { get; }
        bool ConvertMime { get; set; }
        NotesStream CreateStream();
        NotesDbDirectory GetDbDirectory(string server);
    }

    public interface NotesDbDirectory
    {
        NotesDatabase OpenDatabase(string path, bool failover);
    }

    public interface NotesDatabase
    {
        string Title { get; set; }
        NotesDocument CreateDocument();
        NotesDatabase CreateFromTemplate(string server, string path, bool inherit, int maxSize);
        void GrantAccess(string name, ACLLEVEL level);
        void EnableFolder(string name);
    }

    public interface IDocument
    {
        NotesMIMEEntity CreateMIMEEntity(string itemName);
    }

    public interface NotesDocument : IDocument
    {
        object ReplaceItemValue(string name, object value);
        object AppendItemValue(string name, object value);
        NotesRichTextItem CreateRichTextItem(string name);
        bool ComputeWithForm(bool doDataTypes, bool raiseError);
        bool Save(bool force, bool makeResponse, bool markRead);
        void PutInFolder(string name, bool createOnFail);
    }

    public interface NotesStream
    {
        void WriteText(string text, EOL_TYPE eol);
        void Close();
    }

    public interface NotesMIMEEntity
    {
        void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding);
        NotesMIMEHeader CreateHeader(string name);
    }

    public interface NotesMIMEHeader
    {
        bool SetHeaderVal(string value);
    }

    public interface NotesRichTextItem
    {
        object EmbedObject(EMBED_TYPE type, string className, string source, string name);
    }
}
