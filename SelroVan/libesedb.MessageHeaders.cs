/*
 * Reads message and folder rows from an ESE database through the Esent interop layer and shapes
 * them into MailBoxMessageHeader and MailboxFolder objects. LoadMessageHeader2013 and
 * LoadMessageHeader2010 locate a folder's table, fetch its columns, drop excluded message classes
 * and report progress through callback. The 2013 path parses MIME text with GetMimeHeaders and
 * fills gaps with GetHeaderInfo, GetfromInfo and GetToCC_Info, which all append to one shared
 * MimeHeader list that is read back through GetHeaderValue.
 * Load_ESEDB_2010_PublicFolderInformation caches folders in MailBoxFolderList, derives their table
 * names from folder IDs and builds the mailbox tree, marshalling to treeView1's thread when
 * needed.
 */
using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Vista;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using dramezo;
using System.Security.Cryptography;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Turns raw MIME-like column text into a list of name/value MimeHeader entries. The text
        /// is normalized, cut into fragments on several separators, and each fragment is read by
        /// one of two rule sets chosen by messageType. When the lowercased messageType contains
        /// ENTOURAGE_MAILBOX_FLDRID, only ReffText, ReffFile and ContentType entries are produced;
        /// any other type yields generic name/value pairs. Both f and messageType are dereferenced,
        /// so neither may be null. The returned list is never null: it is empty when no fragment
        /// matches, and a name may appear more than once.
        /// </summary>
        private List<MimeHeader> GetMimeHeaders(string f, string messageType)
        {
            List<MimeHeader> _2013Info = new List<MimeHeader>();
            StringBuilder devInfoBuildr = new StringBuilder();
            // The generic branch reverses the first two swaps on every value it stores, so those
            // values get back their original escape text. The remaining replacements turn
            // ESCAPE_HEXA_TAB into a space and turn ESEDB_ATTACHMENT_CONTENT_PREFIX and
            // CHARACTER_R into CHAR_NEWLINE, which the split below then treats as a fragment
            // boundary.
            f = f.Replace(QuitExchangeRecoveryInfo.ESCAPE_HEXA_RR, QuitExchangeRecoveryInfo.ESCAPE_HEXA_NN);
            f = f.Replace(QuitExchangeRecoveryInfo.ESCAPE_HEXA_TT, QuitExchangeRecoveryInfo.ESCAPE_HEXA_UU);
            f = f.Replace(QuitExchangeRecoveryInfo.ESCAPE_HEXA_TAB, Const.SPACE);
            f = f.Replace(QuitExchangeRecoveryInfo.ESEDB_ATTACHMENT_CONTENT_PREFIX, Const.CHAR_NEWLINE);
            f = f.Replace(Const.CHARACTER_R, Const.CHAR_NEWLINE);
            // StringSplitOptions.None keeps the empty fragments that fall between adjacent
            // separators, so every later check has to tolerate an empty fragment. The generic
            // branch tests IsNullOrEmpty before logging any leftover text.
            string[] results = f.Split(new string[] { Const.CHAR_NEWLINE, ACTIVESYNC_HEADER_START, "\r", "\n", "{", "\t", QuitExchangeRecoveryInfo.MIME_FIELD_SEPARATOR }, StringSplitOptions.None);
            foreach (string result in results)
            {
                // The branch depends only on messageType, so every fragment of one call takes the
                // same path. Only messageType is lowercased: ENTOURAGE_MAILBOX_FLDRID is compared
                // exactly as written.
                if (messageType.ToLower().Contains(Const.ENTOURAGE_MAILBOX_FLDRID))
                {
                    // Fragments carrying CHECK_2013_CONTENT_TYPE_HEADER are dropped in this
                    // branch. The rest are tested first for the TCON marker, case-insensitively on
                    // the fragment, and only if that fails for HTTP_MAILTO, so a fragment holding
                    // both is read as TCON.
                    if (!result.Contains(Const.CHECK_2013_CONTENT_TYPE_HEADER))
                    {
                        if (result.ToLower().Contains(Const.CHECK_2013_TCON_HEADER))
                        {
                            // The TCON fragment is cut on NAME, TCON_VALUE_SEPARATOR,
                            // CARRIGE_RETURN and SEMICOLON. Each non-empty piece is searched
                            // independently for a REFTEXT_VALUE..APPLICATION_OCTET value and a
                            // REFFILE..HEADER_VALUE_TERMINATOR value, so one fragment can yield
                            // several ReffText and ReffFile entries.
                            string[] result_splitted = result.Split(new string[] { QuitExchangeRecoveryInfo.NAME, QuitExchangeRecoveryInfo.TCON_VALUE_SEPARATOR, Const.CARRIGE_RETURN, Const.SEMICOLON }, StringSplitOptions.None);
                            foreach (string _s in result_splitted)
                            {
                                if (!string.IsNullOrEmpty(_s))
                                {
                                    string _reftextInfo = FindTextBetween(_s, REFTEXT_VALUE, APPLICATION_OCTET);
                                    string _reffileInfo = FindTextBetween(_s, QuitExchangeRecoveryInfo.REFFILE, Const.HEADER_VALUE_TERMINATOR);
                                    if (!string.IsNullOrEmpty(_reftextInfo))
                                    {
                                        MimeHeader _mm = new MimeHeader();
                                        _mm.propertyName = "ReffText";
                                        _mm.propertyValue = _reftextInfo;
                                        _2013Info.Add(_mm);
                                    }
                                    // ReffFile is kept only when it differs from ReffText ignoring
                                    // case. For example, ReffText "Report.pdf" and ReffFile
                                    // "report.PDF" give one ReffText entry and no ReffFile entry,
                                    // while "a.txt" and "b.txt" give both.
                                    if (!string.IsNullOrEmpty(_reffileInfo) && _reftextInfo.ToLower() != _reffileInfo.ToLower())
                                    {
                                        MimeHeader _mm = new MimeHeader();
                                        _mm.propertyName = "ReffFile";
                                        _mm.propertyValue = _reffileInfo;
                                        _2013Info.Add(_mm);
                                    }
                                }
                            }
                        }
                        else if (result.ToLower().Contains(Const.HTTP_MAILTO))
                        {
                            // Both HEADER_ESCAPE sequences are stripped before searching, so they
                            // cannot end up inside the extracted value. The value runs from
                            // HTTP_MAILTO to SEMICOLON, or from HEADER_CONTENT_NAME to SEMICOLON
                            // when the first search finds nothing. It is stored under the fixed
                            // name ContentType.
                            string result_header = result;
                            result_header = result_header.Replace(QuitExchangeRecoveryInfo.HEADER_ESCAPE_1, Const.EMPTY_CHAR);
                            result_header = result_header.Replace(QuitExchangeRecoveryInfo.HEADER_ESCAPE_2, Const.EMPTY_CHAR);
                            string _header_value = FindTextBetween(result_header, Const.HTTP_MAILTO, Const.SEMICOLON);
                            if (string.IsNullOrEmpty(_header_value))
                            {
                                _header_value = FindTextBetween(result_header, Const.HEADER_CONTENT_NAME, Const.SEMICOLON);
                            }
                            if (!string.IsNullOrEmpty(_header_value))
                            {
                                MimeHeader _mm = new MimeHeader();
                                _mm.propertyName = "ContentType";
                                _mm.propertyValue = _header_value;
                                _2013Info.Add(_mm);
                            }
                        }
                    }
                }
                else
                {
                    // In the generic branch a fragment is used only if it holds none of the six
                    // listed markers. A fragment containing a semicolon, NAME, the
                    // transfer-encoding marker, the skip marker, the plus marker or the
                    // content-type marker is ignored entirely, producing neither an entry nor log
                    // text.
                    if (!result.Contains(Const.CHECK_2013_CONTENT_TYPE_HEADER) &&
                      !result.Contains(Const.SEMICOLON) &&
                      !result.Contains(Const.CHECK_2013_TRANSFER_Encoding) &&
                      !result.Contains(Const.CHECK_2013_SKIP_HEADER) &&
                      !result.Contains(Const.CHECK_2013_PLUS) &&
                      !result.Contains(QuitExchangeRecoveryInfo.NAME)
                      )
                    {
                        if (result.Contains(CONTENT_TYPE_NAME_VALUE))
                        {
                            // The fragment is split on every occurrence of
                            // CONTENT_TYPE_NAME_VALUE. The name is the text before the first
                            // occurrence with CONTENT_TYPE_NAME removed, and with exactly one
                            // separator the value is the text after it, left untrimmed.
                            string[] result_splitted = result.Split(new string[] { CONTENT_TYPE_NAME_VALUE }, StringSplitOptions.None);
                            MimeHeader _mm = new MimeHeader();

                            string propertyName = result_splitted[0];
                            propertyName = propertyName.Replace(Const.CONTENT_TYPE_NAME, Const.EMPTY_CHAR);
                            _mm.propertyName = propertyName;
                            string propertyValue = Const.EMPTY_CHAR;
                            if (result_splitted.Count() == 2)
                            {
                                propertyValue = result_splitted[1];
                            }
                            else
                            {
                                // With two or more separators, the value is rebuilt by deleting
                                // the name-plus-separator text and trimming, which keeps the later
                                // separators inside the value. For a separator written as ": ",
                                // the fragment "Subject: a: b" splits into "Subject", "a" and "b",
                                // and removing "Subject: " leaves "a: b". Replace removes every
                                // occurrence of that prefix text, not only the first.
                                propertyValue = result.Replace((result_splitted[0] + CONTENT_TYPE_NAME_VALUE), Const.EMPTY_CHAR);
                                propertyValue = propertyValue.Trim();

                            }
                            // Reverses the first two normalizing swaps, so the stored value
                            // carries the escape text that was in the column. The name is not
                            // reversed.
                            propertyValue = propertyValue.Replace(QuitExchangeRecoveryInfo.ESCAPE_HEXA_NN, QuitExchangeRecoveryInfo.ESCAPE_HEXA_RR);
                            propertyValue = propertyValue.Replace(QuitExchangeRecoveryInfo.ESCAPE_HEXA_UU, QuitExchangeRecoveryInfo.ESCAPE_HEXA_TT);
                            _mm.propertyValue = propertyValue;
                            devInfoBuildr.AppendLine(_mm.propertyName + CONTENT_TYPE_NAME_VALUE + propertyValue);
                            _2013Info.Add(_mm);
                        }
                        else if (!string.IsNullOrEmpty(result))
                        {
                            devInfoBuildr.AppendLine(result);
                        }
                    }
                }
            }
            // Entries are in fragment order. Callers read them through GetHeaderValue and may
            // append further entries to this same list.
            return _2013Info;
        }

        /// <summary>
        /// Pulls FROM and TO entries out of text split on ESEDB_ATTACHMENT_SIGN_CONTENT and appends
        /// them to header, which the caller then re-reads. A section is examined only while
        /// headerContent is still empty. However, each piece reassigns headerContent through three
        /// searches, so it ends up holding the HEADER_VALUE_3 result, and later sections are
        /// skipped only once that last search was non-empty. Any exception ends the scan quietly,
        /// and entries already added are kept.
        /// </summary>
        private string GetHeaderInfo(string content, List<MimeHeader> header)
        {
            string headerContent = Const.EMPTY_CHAR;
            try
            {
                // Null or empty content returns the empty starting value without touching header.
                if (!string.IsNullOrEmpty(content))
                {
                    string[] header_sp = content.Split(new string[] { QuitExchangeRecoveryInfo.ESEDB_ATTACHMENT_SIGN_CONTENT }, StringSplitOptions.None);
                    foreach (string result in header_sp)
                    {
                        if (!string.IsNullOrEmpty(result) &&
                       string.IsNullOrEmpty(headerContent) &&
                       result.Contains(Const.HEADER_NAME) &&
                       result.Contains(QuitExchangeRecoveryInfo.VALUE)
                        )
                        {
                            // A qualifying section is cut into lines on HEADER_LINE_SEPARATOR, and
                            // each line is checked on its own.
                            string[] header_content = result.Split(new string[] { QuitExchangeRecoveryInfo.HEADER_LINE_SEPARATOR }, StringSplitOptions.None);

                            foreach (string res in header_content)
                            {
                                // && binds tighter than ||. A line therefore qualifies either by
                                // lacking CHECK_2013_UNDERSCORE while holding both HEADER_NAME and
                                // VALUE, or by containing EX_Priority alone, even when the
                                // underscore marker is present.
                                if (!res.Contains(Const.CHECK_2013_UNDERSCORE) &&
                               res.Contains(Const.HEADER_NAME) &&
                               res.Contains(QuitExchangeRecoveryInfo.VALUE) ||
                               res.Contains(Const.EX_Priority)
                               )
                                {
                                    // The line is cut on SEMICOLON and CARRIGE_RETURN. Only pieces
                                    // containing HEADER_VALUE_TERMINATOR are searched.
                                    string[] _2010_content = res.Split(new string[] { Const.SEMICOLON, Const.CARRIGE_RETURN }, StringSplitOptions.None);

                                    foreach (string _cn in _2010_content)
                                    {
                                        if (!string.IsNullOrEmpty(_cn) && _cn.Contains(Const.HEADER_VALUE_TERMINATOR))
                                        {
                                            // Each piece can add up to three entries. The
                                            // HEADER_VALUE and HEADER_VALUE_2 results are both
                                            // stored under FROM, and the HEADER_VALUE_3 result
                                            // under TO.
                                            headerContent = FindTextBetween(_cn, Const.HEADER_VALUE, Const.HEADER_VALUE_TERMINATOR);
                                            if (!string.IsNullOrEmpty(headerContent))
                                            {
                                                MimeHeader _mn = new MimeHeader();
                                                _mn.propertyName = QuitExchangeRecoveryInfo.FROM;
                                                _mn.propertyValue = headerContent;
                                                header.Add(_mn);
                                            }
                                            headerContent = FindTextBetween(_cn, Const.HEADER_VALUE_2, Const.HEADER_VALUE_TERMINATOR);
                                            if (!string.IsNullOrEmpty(headerContent))
                                            {
                                                MimeHeader _mn = new MimeHeader();
                                                _mn.propertyName = QuitExchangeRecoveryInfo.FROM;
                                                _mn.propertyValue = headerContent;
                                                header.Add(_mn);
                                            }
                                            headerContent = FindTextBetween(_cn, Const.HEADER_VALUE_3, Const.HEADER_VALUE_TERMINATOR);
                                            if (!string.IsNullOrEmpty(headerContent))
                                            {
                                                MimeHeader _mn = new MimeHeader();
                                                _mn.propertyName = QuitExchangeRecoveryInfo.TO;
                                                _mn.propertyValue = headerContent;
                                                header.Add(_mn);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // The return value is the last search result and can be empty even when entries were
            // added. The caller in this file ignores it and reads FROM from the list instead.
            return headerContent;
        }

        private List<string> AddDistinctEmail(string email, List<string> emailList)
        {
            bool _exist = false;
            foreach (string _email in emailList)
            {
                if (_email == email)
                {
                    _exist = true;
                    break;
                }
            }
            if (!_exist)
            {
                emailList.Add(email);
            }
            return emailList;
        }

        /// <summary>
        /// Gathers recipient addresses from the recipient column text, merges them with any
        /// existing TO entry in header, and writes the combined string back as the TO entry. The
        /// merged list starts with the pieces of the existing TO value and gains new addresses
        /// through AddDistinctEmail in the order they are found. Parsing and write-back swallow
        /// exceptions separately, so after a parsing failure the addresses found so far are still
        /// joined and stored.
        /// </summary>
        private string GetToCC_Info(string content, List<MimeHeader> header)
        {
            string headerContent = Const.EMPTY_CHAR;
            string _hValueCheck = GetHeaderValue(header, QuitExchangeRecoveryInfo.TO);
            bool existsToHeader = false;
            // Records whether a TO value already existed; this later decides between appending a
            // new TO entry and overwriting an existing one.
            if (!string.IsNullOrEmpty(_hValueCheck))
            {
                existsToHeader = true;
            }
            List<string> _toEmailList = new List<string>();
            // An existing TO value is split on commas to seed the list; empty pieces are left out.
            string[] sd = _hValueCheck.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in sd)
            {
                _toEmailList.Add(s);
            }
            try
            {
                if (!string.IsNullOrEmpty(content))
                {
                    // The content is cut on RECIPIENT_INFO and CHARACTER_R. Only pieces that lack
                    // the underscore marker and contain RECIPIENT_VALUE are parsed further.
                    string[] header_sp = content.Split(new string[] { QuitExchangeRecoveryInfo.RECIPIENT_INFO, Const.CHARACTER_R }, StringSplitOptions.None);
                    foreach (string res in header_sp)
                    {
                        if (!res.Contains(Const.CHECK_2013_UNDERSCORE) &&
                      !string.IsNullOrEmpty(res) &&
                      res.Contains(QuitExchangeRecoveryInfo.RECIPIENT_VALUE)
                        )
                        {
                            // Each such piece is split again on CARRIGE_RETURN,
                            // ESEDB_ATTACHMENT_CONTENT_PREFIX, AMPERSAND and SEMICOLON. Sub-pieces
                            // holding CHECK_2013_RECIPIENT_SKIP are ignored. The rest go to one of
                            // three rules tested in order: TO_OTHER_VALUE with MAILTO, then
                            // HTTP_MAILTO, then everything else.
                            string[] _2010_content = res.Split(new string[] { Const.CARRIGE_RETURN, Const.ESEDB_ATTACHMENT_CONTENT_PREFIX, Const.AMPERSAND, Const.SEMICOLON }, StringSplitOptions.None);
                            foreach (string _cn in _2010_content)
                            {
                                if (!string.IsNullOrEmpty(_cn) && !_cn.Contains(Const.CHECK_2013_RECIPIENT_SKIP))
                                {
                                    if (_cn.Contains(Const.TO_OTHER_VALUE) && _cn.Contains(Const.MAILTO))
                                    {
                                        // This rule re-splits the whole recipient piece res, not
                                        // the sub-piece. It first rewrites HEADER_VALUE to
                                        // MAILTO_REPLACEMENT and HEADER_NAME_SEPARATOR to
                                        // COMMA_CHAR, then cuts on OTHER and CHECK_2013_COMMA.
                                        // Several sub-pieces of one res can trigger it and re-read
                                        // the same text, and AddDistinctEmail keeps those repeated
                                        // passes from adding duplicates.
                                        string[] toSplittedList = res.Replace(Const.HEADER_VALUE, Const.MAILTO_REPLACEMENT).Replace(Const.HEADER_NAME_SEPARATOR, QuitExchangeRecoveryInfo.COMMA_CHAR).Split(new string[] { QuitExchangeRecoveryInfo.OTHER, Const.CHECK_2013_COMMA }, StringSplitOptions.None);
                                        foreach (string TosplittedValue in toSplittedList)
                                        {
                                            if (!string.IsNullOrEmpty(TosplittedValue))
                                            {
                                                if (TosplittedValue.Contains(Const.TO_OTHER_VALUE) &&
                                                    TosplittedValue.Contains(Const.MAILTO))
                                                {
                                                    // Parts that still hold TO_OTHER_VALUE and MAILTO
                                                    // are passed to GetContactEmailbyIndex.
                                                    // CHECK_2013_EMAIL_MARK is then removed from the
                                                    // result before the de-duplicating add.
                                                    string _formattedEmail = GetContactEmailbyIndex(TosplittedValue);
                                                    _formattedEmail = _formattedEmail.Replace(Const.CHECK_2013_EMAIL_MARK, Const.EMPTY_CHAR);
                                                    _toEmailList = AddDistinctEmail(_formattedEmail, _toEmailList);
                                                }
                                                else if (!TosplittedValue.Contains('\uFFFD') &&
                                                    !TosplittedValue.Contains(':'))
                                                {
                                                    // Other parts are used only when they contain
                                                    // neither the U+FFFD replacement character nor a
                                                    // colon. Two candidates are taken, one ending at
                                                    // APPLICATION_OCTET and one at
                                                    // HEADER_VALUE_TERMINATOR, and both may be added.
                                                    string _emailValue = FindTextBetween(TosplittedValue, Const.EMPTY_CHAR, APPLICATION_OCTET);

                                                    // Candidates of two characters or fewer are dropped:
                                                    // "ab" is rejected, while "a@b", with three
                                                    // characters, is kept.
                                                    if (!string.IsNullOrEmpty(_emailValue) && _emailValue.Length > 2)
                                                    {
                                                        _toEmailList = AddDistinctEmail(_emailValue, _toEmailList);
                                                    }

                                                    _emailValue = FindTextBetween(TosplittedValue, Const.EMPTY_CHAR, Const.HEADER_VALUE_TERMINATOR);

                                                    if (!string.IsNullOrEmpty(_emailValue) && _emailValue.Length > 2)
                                                    {
                                                        _toEmailList = AddDistinctEmail(_emailValue, _toEmailList);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (_cn.Contains(Const.HTTP_MAILTO))
                                    {
                                        // For HTTP_MAILTO pieces, the
                                        // HEADER_VALUE..APPLICATION_OCTET search runs first, and
                                        // the HTTP_MAILTO-based search runs only when it finds
                                        // nothing. No length check applies here.
                                        string _emailValue = FindTextBetween(_cn, Const.HEADER_VALUE, APPLICATION_OCTET);
                                        if (string.IsNullOrEmpty(_emailValue))
                                        {
                                            _emailValue = FindTextBetween(_cn, Const.HTTP_MAILTO, Const.EMPTY_CHAR);
                                        }
                                        if (!string.IsNullOrEmpty(_emailValue))
                                        {
                                            _toEmailList = AddDistinctEmail(_emailValue, _toEmailList);
                                        }
                                    }
                                    else
                                    {
                                        // Remaining pieces try HEADER_VALUE and then
                                        // HEADER_VALUE_3, both ending at APPLICATION_OCTET.
                                        string _emailValue = FindTextBetween(_cn, Const.HEADER_VALUE, APPLICATION_OCTET);
                                        if (string.IsNullOrEmpty(_emailValue))
                                        {
                                            _emailValue = FindTextBetween(_cn, Const.HEADER_VALUE_3, APPLICATION_OCTET);
                                        }
                                        if (!string.IsNullOrEmpty(_emailValue))
                                        {
                                            _toEmailList = AddDistinctEmail(_emailValue, _toEmailList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            try
            {
                if (_toEmailList != null && _toEmailList.Count > 0)
                {
                    // The first pass collects only entries holding both TO_OTHER_VALUE and MAILTO,
                    // each followed by CHECK_COMMA_CHAR. Seeded values and bare addresses are
                    // therefore left out whenever at least one such entry exists.
                    foreach (string _val in _toEmailList)
                    {
                        if (_val.Contains(Const.TO_OTHER_VALUE) && _val.Contains(Const.MAILTO))
                        {
                            headerContent = headerContent + _val + Const.CHECK_COMMA_CHAR;
                        }
                    }

                    // When no entry qualified, every collected value is joined instead. For a list
                    // of A and B where only B holds both markers, the result is B alone; where
                    // neither does, it is A, CHECK_COMMA_CHAR and B joined in that order.
                    if (string.IsNullOrEmpty(headerContent))
                    {
                        headerContent = string.Join(Const.CHECK_COMMA_CHAR, _toEmailList.ToArray());
                    }
                    else
                    {
                        // Removes one character from the end, the separator appended after the
                        // last kept entry.
                        headerContent = headerContent.Substring(0, headerContent.Length - 1);
                    }
                    // Without a prior TO value, a new TO entry is appended. Otherwise the first
                    // entry whose trimmed, lowercased name equals TO_HEADER_KEY receives the new
                    // value. If no entry matches, header is left unchanged, but the string is
                    // still returned.
                    if (!existsToHeader)
                    {
                        MimeHeader _mn = new MimeHeader();
                        _mn.propertyName = QuitExchangeRecoveryInfo.TO;
                        _mn.propertyValue = headerContent;
                        header.Add(_mn);
                    }
                    else
                    {
                        foreach (MimeHeader _mHValue in header)
                        {
                            if (_mHValue.propertyName.ToLower().Trim() == QuitExchangeRecoveryInfo.TO_HEADER_KEY)
                            {
                                _mHValue.propertyValue = headerContent;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }

            return headerContent;
        }

        /// <summary>
        /// Extracts a value from the column text the caller passes and appends it to header under
        /// SUBJECT. After NormalizeMarkers, all SEMICOLON text is removed and the content is split
        /// on ESEDB_ATTACHMENT_SIGN_CONTENT, dropping empty sections. Sections are tried in order
        /// until one yields a non-empty value, so at most one entry is added per call. Exceptions
        /// end the search quietly.
        /// </summary>
        private string GetfromInfo(string content, List<MimeHeader> header)
        {

            string headerContent = Const.EMPTY_CHAR;
            try
            {
                if (!string.IsNullOrEmpty(content))
                {
                    content = NormalizeMarkers(content);
                    content = content.Replace(Const.SEMICOLON, Const.EMPTY_CHAR);

                    string[] _splitStr = content.Split(new string[] { QuitExchangeRecoveryInfo.ESEDB_ATTACHMENT_SIGN_CONTENT }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in _splitStr)
                    {
                        if (string.IsNullOrEmpty(headerContent))
                        {
                            // Sections without the underscore marker are cut on UNDERSCORE, and
                            // pieces holding both HEADER_VALUE and HEADER_VALUE_TERMINATOR are
                            // tried. Sections with the marker go straight to the
                            // CONTACT_PREFIX..NAME1 search.
                            if (!s.Contains(Const.CHECK_2013_UNDERSCORE))
                            {
                                string[] result_split = s.Split(new string[] { Const.UNDERSCORE }, StringSplitOptions.None);
                                foreach (string result in result_split)
                                {
                                    if (!string.IsNullOrEmpty(result) && result.Contains(Const.HEADER_VALUE_TERMINATOR) && result.Contains(Const.HEADER_VALUE))
                                    {
                                        // End markers are tried in the order SENDER_TERMINATOR,
                                        // SENDER_LINE_END, HEADER_VALUE_TERMINATOR, and the first
                                        // non-empty result wins. The last fallback searches the
                                        // whole section s, not the piece, between CONTACT_PREFIX
                                        // and NAME1.
                                        headerContent = FindTextBetween(result, Const.HEADER_VALUE, QuitExchangeRecoveryInfo.SENDER_TERMINATOR);
                                        if (string.IsNullOrEmpty(headerContent))
                                        {
                                            headerContent = FindTextBetween(result, Const.HEADER_VALUE, QuitExchangeRecoveryInfo.SENDER_LINE_END);
                                        }
                                        if (string.IsNullOrEmpty(headerContent))
                                        {
                                            headerContent = FindTextBetween(result, Const.HEADER_VALUE, Const.HEADER_VALUE_TERMINATOR);
                                        }
                                        if (string.IsNullOrEmpty(headerContent))
                                        {
                                            headerContent = FindTextBetween(s, QuitExchangeRecoveryInfo.CONTACT_PREFIX, QuitExchangeRecoveryInfo.NAME1);
                                        }
                                        // While the value still contains HEADER_VALUE, it is
                                        // replaced by what FindTextBetween returns after that
                                        // marker, narrowing it until the marker no longer occurs.
                                        // WINDOWS_NEWLINE sequences are removed afterwards.
                                        while (headerContent.Contains(Const.HEADER_VALUE))
                                        {
                                            headerContent = FindTextBetween(headerContent, Const.HEADER_VALUE, Const.EMPTY_CHAR);
                                        }

                                        headerContent = headerContent.Replace(Const.WINDOWS_NEWLINE, Const.EMPTY_CHAR);
                                        // A non-empty result is recorded and ends the piece loop,
                                        // and because headerContent is now non-empty, the outer
                                        // loop does no further work. If every piece yields empty
                                        // text, the next section is tried.
                                        if (!string.IsNullOrEmpty(headerContent))
                                        {
                                            MimeHeader _mn = new MimeHeader();
                                            _mn.propertyName = QuitExchangeRecoveryInfo.SUBJECT;
                                            _mn.propertyValue = headerContent;
                                            header.Add(_mn);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                headerContent = FindTextBetween(s, QuitExchangeRecoveryInfo.CONTACT_PREFIX, QuitExchangeRecoveryInfo.NAME1);

                                if (!string.IsNullOrEmpty(headerContent))
                                {
                                    MimeHeader _mn = new MimeHeader();
                                    _mn.propertyName = QuitExchangeRecoveryInfo.SUBJECT;
                                    _mn.propertyValue = headerContent;
                                    header.Add(_mn);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // Returns the recorded value, or empty text when nothing was found. The caller ignores
            // it and re-reads SUBJECT from the list.
            return headerContent;
        }

        /// <summary>
        /// Builds the header list for one folder using the HEADER_2013_COLUMN column set. The
        /// folder's table is found by appending its table_name to TABLE_INFO_EXTRACTION_QUERY. The
        /// listed columns are then resolved, recipient data is loaded through
        /// LoadRecipient_Information, and rows are fetched with a filter on MESSAGE_FOLDER_ID equal
        /// to the folder ID. A null folder, or a null result from the table, column or row lookups,
        /// returns an empty list.
        /// </summary>
        public List<MailBoxMessageHeader> LoadMessageHeader2013(MailboxFolder currentSelectedFolder)
        {
            List<MailBoxMessageHeader> messageList = new List<MailBoxMessageHeader>();
            if (currentSelectedFolder != null)
            {
                string _tableInfo = Const.TABLE_INFO_EXTRACTION_QUERY + currentSelectedFolder.table_name;
                Esedb_table_info table_info = GetTableName(_tableInfo, Const.EMPTY_CHAR);

                if (table_info != null)
                {
                    List<ColumnInfo> columnInfoList = TableColumnList(table_info.Table_Name, DatabaseHeaderInfo.HEADER_2013_COLUMN.Split(','));
                    if (columnInfoList != null)
                    {
                        LoadRecipient_Information(QuitExchangeRecoveryInfo.RECIPIENT_TABLE_NAME);
                        List<Esedb_Data_Rows> dataRowList = ExtractMailBoxTableData(table_info.Table_Name, columnInfoList, true, QuitExchangeRecoveryInfo.MESSAGE_FOLDER_ID, currentSelectedFolder.folder_id);
                        if (dataRowList != null)
                        {
                            try
                            {
                                // Progress starts with the count of fetched rows, but the index
                                // passed to ShowLogMessage counts only kept messages, so it can
                                // end below that count. Failures inside the callback are ignored.
                                if (callback != null)
                                { callback.Begin(0, dataRowList.Count); }
                            }
                            catch { }

                            int iRow = 0;
                            foreach (Esedb_Data_Rows rowValue in dataRowList)
                            {
                                // Each row is processed inside its own try block, so an exception
                                // while reading one row skips only that row and the loop carries
                                // on.
                                try
                                {
                                    MailBoxMessageHeader mailBoxMessageHeader = new MailBoxMessageHeader();

                                    List<Hashtable> dataRow = rowValue.Rows;
                                    if (dataRow != null)
                                    {
                                        string message_folder_id = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_FOLDER_ID_COLUMN_NAME, dataRow);
                                        // Rows are checked against the folder ID again even though
                                        // the fetch was filtered on it, and only matching rows are
                                        // considered.
                                        if (currentSelectedFolder.folder_id == message_folder_id)
                                        {
                                            string message_type = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_CLASS, dataRow);
                                            // Message classes equal to any listed constant, or
                                            // containing ENTOURAGE_ETM or ENTOURAGE_TODOSYNC, are
                                            // skipped; this list is longer than the one in
                                            // LoadMessageHeader2010. A null message class passes
                                            // the equality tests and then throws in Contains,
                                            // which the per-row catch turns into a skipped row.
                                            if (message_type != QuitExchangeRecoveryInfo.ENTOURAGE_LOCATION &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_EVENTS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_PHONELOG &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_TODOS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_CONTACT_LIST &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_BUSINESSCARD &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_DRAFTS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_JOURNAL &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_JUNKEMAIL &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_LOCAL_FAILURES &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_NOTES &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_OUTBOX &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_TASK &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_PROFILE &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_APPLICATIONS &&
                                                message_type != QuitExchangeRecoveryInfo.IPM_APPOINTMENT &&
                                                message_type != (QuitExchangeRecoveryInfo.IPM_CONTACT) &&
                                                message_type != QuitExchangeRecoveryInfo.IPM_DISTLIST &&
                                                message_type != (QuitExchangeRecoveryInfo.IPM_JOURNAL) && message_type != (QuitExchangeRecoveryInfo.IPM_NOTE) &&
                                                message_type != QuitExchangeRecoveryInfo.EXCLUDED_MESSAGE_CLASS_1 &&
                                                message_type != QuitExchangeRecoveryInfo.EXCLUDED_MESSAGE_CLASS_2 &&
                                                message_type != QuitExchangeRecoveryInfo.EXCLUDED_MESSAGE_CLASS_3 &&
                                                !message_type.Contains(QuitExchangeRecoveryInfo.ENTOURAGE_ETM) &&
                                                !message_type.Contains(QuitExchangeRecoveryInfo.ENTOURAGE_TODOSYNC))
                                            {
                                                string messageHeaderId = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_HEADER_ID, dataRow);
                                                string hasAttachment = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_HAS_ATTACHMENT, dataRow);
                                                string dDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_DELIVERY_TIME, dataRow);
                                                string subjectPrefix = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_SUBJECT_PREFIX, dataRow);
                                                string recepients = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_RECIPIENT_INFO, dataRow);
                                                // Recipient and delivery-time text are normalized
                                                // before GetToCC_Info, GetHeaderInfo and GetfromInfo
                                                // parse them.
                                                recepients = NormalizeMarkers(recepients);
                                                dDate = NormalizeMarkers(dDate);

                                                string Message_to = Const.EMPTY_CHAR;
                                                string Message_cc = Const.EMPTY_CHAR;
                                                string Message_bcc = Const.EMPTY_CHAR;
                                                string Message_from = Const.EMPTY_CHAR;
                                                string message_subject = Const.EMPTY_CHAR;

                                                string mime_content = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_MIMECONTENT, dataRow);
                                                mime_content = NormalizeMarkers(mime_content);
                                                // Every later header step reads from and appends to
                                                // this one list, which is also stored on the result
                                                // as Header2013Info. Fallback entries added below
                                                // therefore appear there too.
                                                List<MimeHeader> _2013Information = GetMimeHeaders(mime_content, message_type);

                                                Message_to = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.TO);
                                                Message_cc = GetHeaderValue(_2013Information, Const.CC);
                                                Message_bcc = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.BCC);
                                                Message_from = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.FROM);
                                                message_subject = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.SUBJECT);


                                                // When the MIME text gave no FROM, GetHeaderInfo
                                                // appends entries parsed from the delivery-time
                                                // column, and FROM is looked up again.
                                                // GetHeaderInfo's return value is not used.
                                                if (string.IsNullOrEmpty(Message_from))
                                                {
                                                    GetHeaderInfo(dDate, _2013Information);
                                                    Message_from = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.FROM);
                                                }
                                                // The subject fallback runs after the FROM fallback,
                                                // so the two can be compared: a fallback subject
                                                // equal to the sender is cleared. The comparison
                                                // applies only when the subject came from
                                                // GetfromInfo.
                                                if (string.IsNullOrEmpty(message_subject))
                                                {
                                                    GetfromInfo(dDate, _2013Information);
                                                    message_subject = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.SUBJECT);
                                                    if (Message_from == message_subject)
                                                    {
                                                        message_subject = Const.EMPTY_CHAR;
                                                    }
                                                }
                                                // Only when the lowercased subject contains TXT_SOH
                                                // are CHARACTER_H replaced by spaces and both
                                                // HTML_BOLD forms removed. Other subjects are kept
                                                // as read.
                                                if (message_subject.ToLower().Contains(TXT_SOH))
                                                {
                                                    message_subject = message_subject.Replace(Const.CHARACTER_H, Const.SPACE);
                                                    message_subject = message_subject.Replace(Const.HTML_BOLD_ESCAPE, Const.EMPTY_CHAR);
                                                    message_subject = message_subject.Replace(Const.HTML_BOLD, Const.EMPTY_CHAR);
                                                }


                                                // GetToCC_Info supersedes the TO value read from the
                                                // MIME text: it merges that value with the
                                                // recipient-column addresses and writes the result
                                                // back into the list. When it returns empty for
                                                // non-empty recipient text, TO is read back from the
                                                // list.
                                                Message_to = GetToCC_Info(recepients, _2013Information);

                                                if (string.IsNullOrEmpty(Message_to) && !string.IsNullOrEmpty(recepients))
                                                {
                                                    Message_to = GetHeaderValue(_2013Information, QuitExchangeRecoveryInfo.TO);
                                                }

                                                // The subject prefix is prepended with no separator,
                                                // so prefix "RE: " and subject "Hi" give "RE: Hi"
                                                // only because the prefix already ends in a space.
                                                if (!string.IsNullOrEmpty(subjectPrefix))
                                                {
                                                    message_subject = subjectPrefix + message_subject;
                                                }
                                                // The sent time is converted with
                                                // EPOCH_TIMESTAMP_2013. If the column is empty or
                                                // the conversion gives empty text, the received time
                                                // is tried with the same epoch. The date stays empty
                                                // when every attempt fails.
                                                string _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_TIME_SENT, dataRow);
                                                if (!string.IsNullOrEmpty(_messageDate))
                                                {
                                                    _messageDate = ConvertToTimestamp(_messageDate, Const.EPOCH_TIMESTAMP_2013);
                                                }
                                                if (string.IsNullOrEmpty(_messageDate))
                                                {
                                                    _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_RECV_TIME, dataRow);
                                                    if (!string.IsNullOrEmpty(_messageDate))
                                                    { _messageDate = ConvertToTimestamp(_messageDate, Const.EPOCH_TIMESTAMP_2013); }
                                                }
                                                if (string.IsNullOrEmpty(_messageDate))
                                                {
                                                    _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_TIME_SENT, dataRow);
                                                    if (!string.IsNullOrEmpty(_messageDate))
                                                    { _messageDate = ConvertToTimestamp(_messageDate, Const.EPOCH_TIMESTAMP_2013); }
                                                }

                                                // The creation time uses the same epoch and stays
                                                // empty when its column is empty.
                                                string _messageCreatedDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_CREATED_TIME, dataRow);
                                                if (!string.IsNullOrEmpty(_messageCreatedDate))
                                                { _messageCreatedDate = ConvertToTimestamp(_messageCreatedDate, Const.EPOCH_TIMESTAMP_2013); }
                                                mailBoxMessageHeader.message_folder_id = message_folder_id;
                                                mailBoxMessageHeader.message_header_id = messageHeaderId;
                                                mailBoxMessageHeader.message_type = message_type;
                                                mailBoxMessageHeader.message_from = Message_from;
                                                mailBoxMessageHeader.message_hasattachment = hasAttachment;
                                                mailBoxMessageHeader.message_subject = message_subject;
                                                mailBoxMessageHeader.message_date = _messageDate;
                                                mailBoxMessageHeader.Header2013Info = _2013Information;
                                                mailBoxMessageHeader.message_cc = Message_cc;
                                                mailBoxMessageHeader.message_bcc = Message_bcc;
                                                mailBoxMessageHeader.message_to = Message_to;
                                                mailBoxMessageHeader.message_createddate = _messageCreatedDate;


                                                messageList.Add(mailBoxMessageHeader);
                                                // iRow advances only for messages that are added, so
                                                // the logged index numbers kept messages 0, 1, 2 and
                                                // so on, however many rows were skipped in between.
                                                ShowLogMessage(Const.MAIL_INFO_DETAILSSS + message_subject, iRow);
                                                iRow++;
                                            }
                                        }
                                    }

                                    try
                                    {
                                        // The abort flag is polled after every row, kept or
                                        // skipped. A set flag stops the loop, and the messages
                                        // gathered so far are still returned.
                                        if (callback != null && callback.IsAborting)
                                        { break; }
                                    }
                                    catch { }
                                }
                                catch { }

                            }
                        }
                    }
                }
            }

            return messageList;
        }

        /// <summary>
        /// Builds the header list for one folder using the HEADER_2010_COLUMN column set. Unlike
        /// LoadMessageHeader2013, the fetch is unfiltered and the folder match is made in code.
        /// Every field of a row is read and shaped before that match is tested, and dates are
        /// converted with MAC_EPOCH_TIMESTAMP. A null folder, or a null result from the table,
        /// column or row lookups, returns an empty list.
        /// </summary>
        public List<MailBoxMessageHeader> LoadMessageHeader2010(MailboxFolder currentSelectedFolder, Mailbox currentSelectedMailbox)
        {
            List<MailBoxMessageHeader> messageList = new List<MailBoxMessageHeader>();
            if (currentSelectedFolder != null)
            {
                string _tableInfo = Const.EMPTY_CHAR;
                Esedb_table_info table_info = null;
                // With database_type equal to FILE_TYPE_2013_QSB, the table name goes into the
                // query text. Otherwise the bare query is used and table_name is passed as
                // GetTableName's second argument.
                if (database_type == FILE_TYPE_2013_QSB)
                {
                    _tableInfo = QuitExchangeRecoveryInfo.TABLE_INFO_EXTRACTION_QUERY + currentSelectedFolder.table_name;
                    table_info = GetTableName(_tableInfo, Const.EMPTY_CHAR);
                }
                else
                {
                    _tableInfo = QuitExchangeRecoveryInfo.TABLE_INFO_EXTRACTION_QUERY;
                    table_info = GetTableName(_tableInfo, currentSelectedFolder.table_name);
                }
                if (table_info != null)
                {
                    List<ColumnInfo> columnInfoList = TableColumnList(table_info.Table_Name, DatabaseHeaderInfo.HEADER_2010_COLUMN.Split(','));
                    if (columnInfoList != null)
                    {
                        LoadRecipient_Information(QuitExchangeRecoveryInfo.RECIPIENT_TABLE_NAME);
                        List<Esedb_Data_Rows> dataRowList = ExtractMailBoxTableData(table_info.Table_Name, columnInfoList, false, Const.EMPTY_CHAR, Const.EMPTY_CHAR);
                        if (dataRowList != null)
                        {
                            try
                            {
                                if (callback != null)
                                { callback.Begin(0, dataRowList.Count); }
                            }
                            catch { }
                            int iRow = 0;
                            foreach (Esedb_Data_Rows rowValue in dataRowList)
                            {
                                try
                                {
                                    MailBoxMessageHeader mailBoxMessageHeader = new MailBoxMessageHeader();

                                    List<Hashtable> dataRow = rowValue.Rows;
                                    if (dataRow != null)
                                    {
                                        string message_id = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_FOLDER_COLUMN_NAME, dataRow);
                                        string message_header_id = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_HEADER_COLUMN_NAME, dataRow);
                                        string message_type = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_TYPE_COLUMN_NAME, dataRow);
                                        string message_from = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_FROM_COLUMN_NAME, dataRow);
                                        string message_address = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_ADDRESS_COLUMN_NAME, dataRow);
                                        string hasAttachment = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_HAS_ATTACHMENT_COLUMN_NAME, dataRow);
                                        // An empty sender falls back to the reply-to column, which
                                        // is passed through DecodeHexText. Text from the primary
                                        // sender column is not decoded.
                                        if (string.IsNullOrEmpty(message_from))
                                        {
                                            message_from = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_REPLY_TO_COLUMN_NAME, dataRow);
                                            if (!string.IsNullOrEmpty(message_from))
                                            {
                                                message_from = DecodeHexText(message_from);
                                            }
                                        }
                                        // The address is replaced by the TO column, and then by
                                        // the CC column, whenever the current value is empty or
                                        // lacks TO_OTHER_VALUE. Only fallback values go through
                                        // DecodeHexText, and the CC value is kept even if it still
                                        // lacks the marker.
                                        if ((string.IsNullOrEmpty(message_address)) || !message_address.Contains(Const.TO_OTHER_VALUE))
                                        {
                                            message_address = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_TO_COLUMN_NAME, dataRow);
                                            if (!string.IsNullOrEmpty(message_address))
                                            {
                                                message_address = DecodeHexText(message_address);
                                            }
                                        }
                                        if ((string.IsNullOrEmpty(message_address)) || !message_address.Contains(Const.TO_OTHER_VALUE))
                                        {
                                            message_address = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_CC_COLUMN_NAME, dataRow);
                                            if (!string.IsNullOrEmpty(message_address))
                                            {
                                                message_address = DecodeHexText(message_address);
                                            }
                                        }
                                        // Three date columns are tried in order, each converted
                                        // with MAC_EPOCH_TIMESTAMP, and the first non-empty
                                        // conversion wins.
                                        string _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_DATE_1, dataRow);

                                        if (!string.IsNullOrEmpty(_messageDate))
                                        { _messageDate = ConvertToTimestamp(_messageDate, Const.MAC_EPOCH_TIMESTAMP); }
                                        if (string.IsNullOrEmpty(_messageDate))
                                        {
                                            _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_DATE_2, dataRow);
                                            if (!string.IsNullOrEmpty(_messageDate))
                                            { _messageDate = ConvertToTimestamp(_messageDate, Const.MAC_EPOCH_TIMESTAMP); }
                                        }
                                        if (string.IsNullOrEmpty(_messageDate))
                                        {
                                            _messageDate = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_DATE_3, dataRow);
                                            if (!string.IsNullOrEmpty(_messageDate))
                                            { _messageDate = ConvertToTimestamp(_messageDate, Const.MAC_EPOCH_TIMESTAMP); }
                                        }

                                        // The subject comes from the first non-empty of three
                                        // subject columns. The short body, the search-subject
                                        // column and the PC time column are read alongside it.
                                        string message_subject = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_SUBJECT_COLUMN_NAME, dataRow);
                                        if (string.IsNullOrEmpty(message_subject))
                                        {
                                            message_subject = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_SUBJECT_COLUMN_NAME_2, dataRow);
                                        }
                                        if (string.IsNullOrEmpty(message_subject))
                                        {
                                            message_subject = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_SUBJECT_COLUMN_NAME_3, dataRow);
                                        }
                                        string short_body = GetColumnValue(QuitExchangeRecoveryInfo.MESSSAGE_BODY_COLUMN_NAME, dataRow);
                                        string _subject = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_SUBJECT_2013_SEARCH, dataRow);
                                        string _sent_pcdtime = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_PC_TIME, dataRow);
                                        // A sender without FROM_ADDRESS_START gets the address
                                        // appended between FROM_ADDRESS_START and
                                        // FROM_ADDRESS_END, but only when the address holds
                                        // TO_OTHER_VALUE. A sender that already contains the start
                                        // marker is left alone.
                                        if (!string.IsNullOrEmpty(message_address) && !message_from.Contains(Const.FROM_ADDRESS_START) && message_address.Contains(Const.TO_OTHER_VALUE))
                                        {
                                            message_from = message_from + Const.FROM_ADDRESS_START + message_address + Const.FROM_ADDRESS_END;
                                        }
                                        // The subject and search-subject texts are joined with one
                                        // space only when the first is non-empty: "Re" and "x"
                                        // give "Re x", while empty and "x" give "x". When both are
                                        // empty, the unconverted PC time text becomes the subject.
                                        if (!string.IsNullOrEmpty(message_subject))
                                        {
                                            message_subject = message_subject + Const.SPACE;
                                        }

                                        message_subject = message_subject + _subject;
                                        if (string.IsNullOrEmpty(message_subject))
                                        {
                                            message_subject = _sent_pcdtime;
                                        }
                                        // This exclusion list is shorter than the one in
                                        // LoadMessageHeader2013; the IPM classes, among others,
                                        // are not excluded here. The folder ID comparison is part
                                        // of the same condition, so rows from other folders are
                                        // dropped at this point.
                                        if (message_type != QuitExchangeRecoveryInfo.ENTOURAGE_LOCATION &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_EVENTS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_PHONELOG &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_TODOS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_CONTACT_LIST &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_BUSINESSCARD &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_DRAFTS &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_JOURNAL &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_JUNKEMAIL &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_LOCAL_FAILURES &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_NOTES &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_OUTBOX &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_TASK &&
                                                message_type != QuitExchangeRecoveryInfo.ENTOURAGE_PROFILE &&
                                                   currentSelectedFolder.folder_id == message_id)
                                        {
                                            // short_body is set only by this loader, while
                                            // recipients, cc, bcc, created date and Header2013Info
                                            // keep whatever defaults MailBoxMessageHeader gives
                                            // them.
                                            mailBoxMessageHeader.message_folder_id = message_id;
                                            mailBoxMessageHeader.message_header_id = message_header_id;
                                            mailBoxMessageHeader.message_type = message_type;
                                            mailBoxMessageHeader.message_from = message_from;
                                            mailBoxMessageHeader.message_hasattachment = hasAttachment;
                                            mailBoxMessageHeader.message_subject = message_subject;
                                            mailBoxMessageHeader.message_date = _messageDate;
                                            mailBoxMessageHeader.short_body = short_body;

                                            messageList.Add(mailBoxMessageHeader);
                                            ShowLogMessage(Const.MAIL_INFO_DETAILSSS + message_subject, iRow);
                                            iRow++;
                                        }
                                    }

                                    try
                                    {
                                        if (callback != null && callback.IsAborting)
                                        { break; }
                                    }
                                    catch { }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            return messageList;
        }
        /// <summary>
        /// Fills MailBoxFolderList from the folder table only while it is null, so later calls
        /// reuse the cached list. Every call then runs ExtractMailBoxMetaData for each cached
        /// folder and adds each mailbox from MailBoxList under RootNode with its folder subtree.
        /// Mailbox root nodes already created are not added again. Tree changes are marshalled to
        /// treeView1's thread when the method runs on another thread.
        /// </summary>
        public void Load_ESEDB_2010_PublicFolderInformation(TreeNode RootNode)
        {
            if (MailBoxFolderList == null)
            {
                MailBoxFolderList = new List<MailboxFolder>();
                Esedb_table_info table_info = GetTableName(QuitExchangeRecoveryInfo.MAILBOX_FOLDER_INFORMATION_EXTRACTION_QUERY, Const.EMPTY_CHAR);
                if (table_info != null)
                {
                    List<ColumnInfo> columnInfoList = TableColumnList(table_info.Table_Name, DatabaseHeaderInfo.FOLDER_20032007_COLUMN.Split(','));
                    if (columnInfoList != null)
                    {
                        List<Esedb_Data_Rows> dataRowList = ExtractMailBoxTableData(table_info.Table_Name, columnInfoList, false, Const.EMPTY_CHAR, Const.EMPTY_CHAR);
                        if (dataRowList != null)
                        {
                            foreach (Esedb_Data_Rows rowValue in dataRowList)
                            {
                                MailboxFolder folderInfo = new MailboxFolder();

                                List<Hashtable> dataRow = rowValue.Rows;
                                if (dataRow != null)
                                {
                                    string folderID = GetColumnValue(QuitExchangeRecoveryInfo.MESSAGE_FOLDER_COLUMN_NAME, dataRow);
                                    string parentFolderID = GetColumnValue(QuitExchangeRecoveryInfo.FOLER_LIST_PARENT_ID_COLUMN_NAME, dataRow);

                                    string folderDisplayName = GetColumnValue(QuitExchangeRecoveryInfo.FOLDER_DISPLAY_NAME_COLUMN_NAME, dataRow);
                                    string mailboxId = GetColumnValue(QuitExchangeRecoveryInfo.MAILBOX_ID_COLUMN_NAME, dataRow);
                                    string folderClass = GetColumnValue(QuitExchangeRecoveryInfo.FOLDER_CLASS_COLUMN_NAME, dataRow);
                                    string mailboxName = Get_mailbox_name(mailboxId);
                                    string tableName = Const.EMPTY_CHAR;

                                    if (!string.IsNullOrEmpty(mailboxName))
                                    {
                                        // Trailing NUL characters are trimmed from the mailbox
                                        // name, while embedded ones are kept.
                                        mailboxName = mailboxName.TrimEnd(new char[] { '\0' });
                                    }

                                    if (folderID != null)
                                    {
                                        string dPart = Const.EMPTY_CHAR;
                                        string iPart = Const.EMPTY_CHAR;
                                        // The table name is derived from the folder ID. Characters
                                        // 0-7, with trailing zeros removed, are parsed as hex and
                                        // written in decimal; characters 8-15, with leading zeros
                                        // removed, stay as hex; the two parts are joined by
                                        // HYPHEN. For example, "1A000000000000B3" gives "26" and
                                        // "B3". IDs shorter than 8 characters leave tableName
                                        // empty, and IDs of 8 to 15 characters give an empty
                                        // second part.
                                        if (folderID.Length >= 8)
                                        {
                                            if (folderID.Length >= 8)
                                            {
                                                dPart = folderID.Substring(0, 8);
                                                dPart = dPart.TrimEnd('0');
                                                if (!string.IsNullOrEmpty(dPart))
                                                {
                                                    // HexNumber parsing into int reads eight digits as a
                                                    // 32-bit pattern, so a first part of "80000001"
                                                    // becomes -2147483647. An all-zero first part trims
                                                    // to empty and is not parsed, giving a table name
                                                    // that starts with HYPHEN. Non-hex characters make
                                                    // int.Parse throw, and this method does not catch
                                                    // that.
                                                    dPart = int.Parse(dPart, NumberStyles.HexNumber).ToString();
                                                }
                                            }
                                            if (folderID.Length >= 16)
                                            {
                                                iPart = folderID.Substring(8, 8);
                                                iPart = iPart.TrimStart('0');
                                            }
                                            tableName = dPart + Const.HYPHEN + iPart;
                                        }
                                    }
                                    // Marker texts are removed from the display name one after
                                    // another, and the result then passes through
                                    // ReplaceInvalidChars before being stored.
                                    folderDisplayName = folderDisplayName.Replace(VAR_REPLACE_SINGLE, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(Const.HEADER_NAME, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.VALUE, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.INVALID_CHARS, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.INVALID_CHARS_1, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.INVALID_CHARS_2, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.INVALID_CHARS_3, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(QuitExchangeRecoveryInfo.INVALID_CHARS_4, Const.EMPTY_CHAR);
                                    folderDisplayName = folderDisplayName.Replace(Const.U, Const.EMPTY_CHAR);
                                    folderDisplayName = ReplaceInvalidChars(folderDisplayName);
                                    folderInfo.folder_id = folderID;
                                    folderInfo.parent_folder_id = parentFolderID;
                                    folderInfo.folder_name = folderDisplayName;
                                    folderInfo.mailbox_id = mailboxId;
                                    folderInfo.mailbox_name = mailboxName;
                                    folderInfo.folder_class = folderClass;
                                    folderInfo.table_name = tableName;

                                    MailBoxFolderList.Add(folderInfo);
                                }
                            }
                        }
                    }
                }
            }

            // This loop runs on every call, including calls that reused the cached folder list.
            foreach (MailboxFolder mailFolderItem in MailBoxFolderList)
            {
                ExtractMailBoxMetaData(mailFolderItem.mailbox_id, mailFolderItem.parent_folder_id, mailFolderItem.folder_name);
            }

            if (MailBoxList != null)
            {
                foreach (Mailbox mailbox in MailBoxList)
                {
                    string mailboxId = mailbox.mailbox_id;
                    // Invoke blocks until the delegate has run on the UI thread, so
                    // RootMailBoxNode is set before the folder tree is built below. An error while
                    // adding the node is ignored and can leave RootMailBoxNode null.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate
                        {
                            try
                            {
                                if (mailbox.RootMailBoxNode == null)
                                {
                                    mailbox.RootMailBoxNode = RootNode.Nodes.Add(mailbox.mailbox_name);
                                }
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (mailbox.RootMailBoxNode == null)
                            {
                                mailbox.RootMailBoxNode = RootNode.Nodes.Add(mailbox.mailbox_name);
                            }
                        }
                        catch { }
                    }
                    // The folder list for the mailbox is stored on it and rendered under its root
                    // node.
                    List<MailboxFolder> folderList = Get_MailBox_Folder_List(mailboxId);
                    mailbox.FolderList = folderList;
                    CreateMailboxFolderTree(folderList, mailbox.RootMailBoxNode, mailboxId);
                    // ExpandAll runs only on the marshalled path; when the method is called on the
                    // UI thread, the tree is left unexpanded.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(() => { treeView1.ExpandAll(); }));
                    }
                }
            }
        }

    }
}
