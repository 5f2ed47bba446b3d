using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ixrenix_comman_api;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace SelroVan
{
    /// <summary>
    /// Signs in to Office 365 through AccessParameters (MSAL) and builds the ExchangeService the
    /// way Office365ExportOption.ConnectExchangeService does. On success exservices holds the
    /// service, MailBoxList the mailboxes the account can reach, connecting_thread is true and the
    /// dialog closes; a refused sign-in shows its reason in the dialog.
    /// </summary>
    public class EWS_Office365Login : Form
    {
        private readonly TextBox txtUser = new TextBox { Name = "txtUser", Location = new Point(120, 12), Width = 220 };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(120, 40), Width = 220, UseSystemPasswordChar = true };
        private readonly Label lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 70), Size = new Size(328, 32), ForeColor = Color.Firebrick };
        private readonly Button btnSignIn = new Button { Name = "btnSignIn", Text = "Sign in", Location = new Point(184, 108) };
        private readonly Button btnCancel = new Button { Text = "Cancel", Location = new Point(265, 108), DialogResult = DialogResult.Cancel };

        public AccessParameters _access_paramiter { get; set; }
        public ExchangeService exservices { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        public bool connecting_thread { get; set; }

        public EWS_Office365Login()
        {
            Text = "Sign in to Office 365";
            ClientSize = new Size(352, 143);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "E-mail address:", Location = new Point(12, 15), AutoSize = true }, txtUser,
                new Label { Text = "Password:", Location = new Point(12, 43), AutoSize = true }, txtPassword,
                lblMessage, btnSignIn, btnCancel,
            });
            AcceptButton = btnSignIn;
            CancelButton = btnCancel;
            btnSignIn.Click += delegate { SignIn(); };
        }

        private void SignIn()
        {
            // The button is disabled first, so Enter cannot start a second sign-in while DoEvents
            // pumps messages.
            lblMessage.Text = form_refs.ConnectingText();
            btnSignIn.Enabled = false;
            // This lets the label repaint. The window then stays frozen until the sign-in returns.
            Application.DoEvents();
            try
            {
                if (_access_paramiter == null)
                {
                    _access_paramiter = new AccessParameters();
                }
                // The address is trimmed; the password is kept exactly as typed, spaces included.
                _access_paramiter.currentmailbox = txtUser.Text.Trim();
                _access_paramiter.password = txtPassword.Text;
                _access_paramiter.Tenant_type = form_refs.TenantType();
                _access_paramiter._delete_action = true;
                // Task.Run keeps the token call off the UI synchronization context while .Result
                // blocks here. A failure arrives wrapped in an AggregateException.
                AuthenticationResult authResult = System.Threading.Tasks.Task.Run(() => _access_paramiter.GetAccessToken(_access_paramiter)).Result;

                exservices = new ExchangeService();
                exservices.Url = new Uri(form_refs.EwsServiceUrl());
                exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                exservices.HttpHeaders.Add(form_refs.AnchorMailboxHeader(), authResult.Account.Username);
                // This search is a real call with the new token, so a bad token or URL fails here,
                // inside the try, before anything is stored.
                exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue));
                // 900000 ms is 15 minutes. It is set after the check call, so that call ran with
                // the default timeout.
                exservices.Timeout = 900000;
                _access_paramiter.exservices = exservices;

                EWSMapiCls mailboxes = new EWSMapiCls { exservices = exservices, default_user_name = authResult.Account.Username };
                mailboxes._get_mailbox_list();
                MailBoxList = mailboxes.MailBoxList;
                usertype = mailboxes.user_type;
                username = authResult.Account.Username;
                // The caller reads connecting_thread and exservices together after the dialog
                // closes.
                connecting_thread = true;
                Close();
            }
            catch (Exception ex)
            {
                // Cleared so the caller never picks up a service whose check failed.
                exservices = null;
                // The inner exception carries the real cause when .Result wrapped it.
                lblMessage.Text = form_refs.LoginErrorPrefix() + (ex.InnerException ?? ex).Message;
                btnSignIn.Enabled = true;
            }
        }
    }
}
