using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ixrenix_comman_api;
using Microsoft.Exchange.WebServices.Data;

namespace SelroVan
{
    public class EWS_Office365Login : Form
    {
        public AccessParameters _access_paramiter { get; set; }
        public ExchangeService exservices { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        public bool connecting_thread { get; set; }

        public EWS_Office365Login()
        {
            throw new NotImplementedException();
        }
    }
}
