using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace SelroVan
{
    public class IMAPLogin : Form
    {
        public string box_title { get; set; }
        public ImapClient imap_client { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string email_address { get; set; }
        public bool connecting_thread { get; set; }

        public IMAPLogin()
        {
            throw new NotImplementedException();
        }
    }
}
