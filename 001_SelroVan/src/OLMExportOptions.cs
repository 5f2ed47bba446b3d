using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dramezo;

namespace SelroVan
{
    public class OLMExportOptions : Form
    {
        public List<Mailbox> MailBoxList { get; set; }
        public List<MailboxFolder> MailBoxFolderList { get; set; }
        public string SoftwareAs { get; set; }
        public string tempPath { get; set; }
        public string EDBFilePath { get; set; }
        public libesedb _libesedb { get; set; }

        public OLMExportOptions()
        {
            throw new NotImplementedException();
        }
    }
}
