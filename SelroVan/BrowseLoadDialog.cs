using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelroVan
{
    /// <summary>
    /// Asks for the database file to open and the working folder for temporary files.
    /// CancelProcess stays true unless the user confirms with a database file that exists.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        private readonly TextBox txtDatabase = new TextBox { Name = "txtDatabase", Location = new Point(12, 30), Width = 360 };
        private readonly TextBox txtTemp = new TextBox { Name = "txtTemp", Location = new Point(12, 84), Width = 360 };
        private readonly Button btnBrowseDatabase = new Button { Text = "Browse...", Location = new Point(378, 28) };
        private readonly Button btnBrowseTemp = new Button { Text = "Browse...", Location = new Point(378, 82) };
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK", Location = new Point(297, 120) };
        private readonly Button btnCancel = new Button { Text = "Cancel", Location = new Point(378, 120), DialogResult = DialogResult.Cancel };

        public BrowseLoadDialog()
        {
            Text = "Open database";
            ClientSize = new Size(465, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // The working folder starts as the system temp path. A caller may overwrite it through
            // tempPath after construction.
            txtTemp.Text = Path.GetTempPath();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Exchange database file (.edb):", Location = new Point(12, 10), AutoSize = true },
                txtDatabase, btnBrowseDatabase,
                new Label { Text = "Working folder:", Location = new Point(12, 64), AutoSize = true },
                txtTemp, btnBrowseTemp, btnOk, btnCancel,
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnBrowseDatabase.Click += delegate
            {
                using (OpenFileDialog open = new OpenFileDialog { Filter = "Exchange database (*.edb)|*.edb|All files (*.*)|*.*" })
                {
                    if (open.ShowDialog(this) == DialogResult.OK)
                    {
                        txtDatabase.Text = open.FileName;
                    }
                }
            };
            btnBrowseTemp.Click += delegate
            {
                using (FolderBrowserDialog folder = new FolderBrowserDialog { SelectedPath = txtTemp.Text })
                {
                    if (folder.ShowDialog(this) == DialogResult.OK)
                    {
                        txtTemp.Text = folder.SelectedPath;
                    }
                }
            };
            // OK has no DialogResult, so the dialog closes only here, after the existence check. A
            // missing path keeps the dialog open.
            btnOk.Click += delegate
            {
                // File.Exists is false for empty or null text, so an untouched box fails this
                // check too.
                if (!File.Exists(txtDatabase.Text))
                {
                    MessageBox.Show(this, "Choose an existing database file.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // This is set before Close so that FormClosed handlers already see the confirmed
                // state.
                CancelProcess = false;
                Close();
            };
        }

        /// <summary>
        /// Starts true, so Cancel, Escape or the close box all count as cancelled.
        /// </summary>
        public bool CancelProcess { get; private set; } = true;

        public string EDBFilePath
        {
            get { return txtDatabase.Text; }
            set { txtDatabase.Text = value; }
        }

        /// <summary>
        /// The working folder is never checked here. It may be empty or may not exist.
        /// </summary>
        public string tempPath
        {
            get { return txtTemp.Text; }
            set { txtTemp.Text = value; }
        }
    }
}
