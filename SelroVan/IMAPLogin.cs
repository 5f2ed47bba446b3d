using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;

namespace SelroVan
{
    /// <summary>
    /// Signs in to an IMAP account (host, port, security, e-mail address, password). On success
    /// imap_client holds the connected client, connecting_thread is true and the dialog closes; a
    /// failed sign-in shows its reason in the dialog.
    /// </summary>
    public class IMAPLogin : Form
    {
        private readonly TextBox txtHost = new TextBox { Name = "txtHost", Location = new Point(120, 12), Width = 220 };
        private readonly NumericUpDown numPort = new NumericUpDown { Name = "numPort", Location = new Point(120, 40), Width = 80, Minimum = 1, Maximum = 65535, Value = 993 };
        private readonly ComboBox cmbSecurity = new ComboBox { Name = "cmbSecurity", Location = new Point(120, 68), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtEmail = new TextBox { Name = "txtEmail", Location = new Point(120, 96), Width = 220 };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(120, 124), Width = 220, UseSystemPasswordChar = true };
        private readonly Label lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 154), Size = new Size(328, 32), ForeColor = Color.Firebrick };
        private readonly Button btnConnect = new Button { Name = "btnConnect", Text = "Connect", Location = new Point(184, 192) };
        private readonly Button btnCancel = new Button { Text = "Cancel", Location = new Point(265, 192), DialogResult = DialogResult.Cancel };

        public string box_title { get; set; }
        public ImapClient imap_client { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string email_address { get; set; }
        public bool connecting_thread { get; set; }

        public IMAPLogin()
        {
            ClientSize = new Size(352, 227);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            cmbSecurity.Items.AddRange(new object[] { SecurityOptions.SSLImplicit, SecurityOptions.SSLExplicit, SecurityOptions.None, SecurityOptions.Auto });
            // Index 0 is SSLImplicit, matching the default port 993; with DropDownList the
            // selection cannot be cleared, so SelectedItem is never null in Connect.
            cmbSecurity.SelectedIndex = 0;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "IMAP server:", Location = new Point(12, 15), AutoSize = true }, txtHost,
                new Label { Text = "Port:", Location = new Point(12, 43), AutoSize = true }, numPort,
                new Label { Text = "Security:", Location = new Point(12, 71), AutoSize = true }, cmbSecurity,
                new Label { Text = "E-mail address:", Location = new Point(12, 99), AutoSize = true }, txtEmail,
                new Label { Text = "Password:", Location = new Point(12, 127), AutoSize = true }, txtPassword,
                lblMessage, btnConnect, btnCancel,
            });
            AcceptButton = btnConnect;
            CancelButton = btnCancel;
            // The title is read only at Load, so box_title must be set before the dialog is shown.
            Load += delegate { Text = box_title; };
            btnConnect.Click += delegate { Connect(); };
        }

        private void Connect()
        {
            lblMessage.Text = "Connecting...";
            btnConnect.Enabled = false;
            // Paints the "Connecting..." text and the disabled button before the blocking sign-in;
            // the button is disabled first so clicks handled here cannot start a second Connect.
            Application.DoEvents();
            try
            {
                // Host and address are trimmed but the password is passed as typed. The items are
                // SecurityOptions values, so the cast holds.
                imap_client = new ImapClient(txtHost.Text.Trim(), (int)numPort.Value, txtEmail.Text.Trim(), txtPassword.Text, (SecurityOptions)cmbSecurity.SelectedItem);
                email_address = txtEmail.Text.Trim();
                // Holds the enum name, e.g. "SSLImplicit".
                usertype = cmbSecurity.SelectedItem.ToString();
                MailBoxList = new List<string> { email_address };
                // Close gives no OK result, so callers must test connecting_thread rather than
                // DialogResult.
                connecting_thread = true;
                Close();
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
                // Re-enabled so the user can correct the fields and retry.
                btnConnect.Enabled = true;
            }
        }
    }
}
