using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelroVan
{
    /// <summary>
    /// Lets the user pick the target mailbox for one source mailbox. CurrentPSTFile names the source,
    /// OutlookMappingText holds the target shown and then the one picked; changeAction is true when
    /// the user confirmed a pick.
    /// </summary>
    public class EWS_Mapping : Form
    {
        private readonly Label lblSource = new Label { Location = new Point(12, 12), AutoSize = true };
        private readonly ComboBox cmbTarget = new ComboBox { Name = "cmbTarget", Location = new Point(12, 36), Width = 320, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button btnOk = new Button { Text = "OK", Location = new Point(176, 70), DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Text = "Cancel", Location = new Point(257, 70), DialogResult = DialogResult.Cancel };

        /// <summary>
        /// The caller sets these after construction and before ShowDialog.
        /// </summary>
        public string CurrentPSTFile { get; set; }
        public string OutlookMappingText { get; set; }
        public List<string> MailBoxList { get; set; }
        public bool changeAction { get; private set; }

        public EWS_Mapping()
        {
            Text = "Map mailbox";
            ClientSize = new Size(344, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { lblSource, cmbTarget, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // The list and label are filled on Load because the properties are set after the
            // constructor runs.
            Load += delegate
            {
                lblSource.Text = "Target mailbox for " + CurrentPSTFile + ":";
                if (MailBoxList != null)
                {
                    // A null list leaves the combo empty, so OK cannot confirm a pick.
                    cmbTarget.Items.AddRange(MailBoxList.ToArray());
                }
                // The combo starts with no selection when OutlookMappingText is not one of the
                // items.
                cmbTarget.SelectedItem = OutlookMappingText;
            };
            FormClosing += delegate
            {
                // Cancel, the close box, or OK with nothing picked all leave changeAction false
                // and OutlookMappingText unchanged.
                changeAction = DialogResult == DialogResult.OK && cmbTarget.SelectedItem != null;
                if (changeAction)
                {
                    OutlookMappingText = (string)cmbTarget.SelectedItem;
                }
            };
        }
    }
}
