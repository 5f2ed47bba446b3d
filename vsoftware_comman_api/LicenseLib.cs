using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;

namespace vsoftware_comman_api
{
    /// <summary>
    /// The licence check. Product information and the stored licence are read from the registry key
    /// RegLocation under the current user. A licence counts only when the licence server at
    /// HostAddress confirms it; without a confirmation the program stays in trial mode.
    /// </summary>
    public class LicenseLib
    {
        private const string ProductInfoValue = "ProductInfo";
        private const string LicenseInfoValue = "LicenseInfo";

        public string HostAddress { get; set; }
        public string productCode { get; set; }
        public string RegLocation { get; set; }
        public bool software_status { get; set; }
        public string productInfo { get; set; }
        public string licenseInfo { get; set; }

        /// <summary>Reads the product information (else takes defaultInfo) and the stored licence.</summary>
        public void _loadproduct_info(string defaultInfo)
        {
            productInfo = ReadSetting(ProductInfoValue) ?? defaultInfo;
            licenseInfo = ReadSetting(LicenseInfoValue);
        }

        /// <summary>The product described by an XML text &lt;product&gt;&lt;pd_title/&gt;&lt;pd_helpurl/&gt;&lt;/product&gt;; other text gives an empty product.</summary>
        public Product _product_xml(string xml)
        {
            Product product = new Product();
            try
            {
                XElement root = XElement.Parse(xml);
                product.pd_title = (string)root.Element("pd_title");
                product.pd_helpurl = (string)root.Element("pd_helpurl");
            }
            catch (XmlException)
            {
            }
            return product;
        }

        /// <summary>True only when a stored licence is there and the licence server confirms it.</summary>
        public bool _loadlicense_info(string info)
        {
            software_status = !string.IsNullOrEmpty(info) && Confirm(info);
            return software_status;
        }

        /// <summary>Asks for an activation key and has the licence server confirm it; a confirmed key is stored.</summary>
        public void RegisterSoftware()
        {
            using (Form dialog = new Form())
            {
                TextBox key = new TextBox { Left = 12, Top = 36, Width = 300, Name = "key" };
                Button activate = new Button { Text = "Activate", Left = 156, Top = 70, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 237, Top = 70, DialogResult = DialogResult.Cancel };
                dialog.Text = "Activate the software";
                dialog.ClientSize = new System.Drawing.Size(324, 106);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.Controls.AddRange(new Control[] { new Label { Text = "Activation key:", Left = 12, Top = 12, AutoSize = true }, key, activate, cancel });
                dialog.AcceptButton = activate;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                software_status = !string.IsNullOrEmpty(key.Text) && Confirm(key.Text);
                if (software_status)
                {
                    WriteSetting(LicenseInfoValue, key.Text);
                    licenseInfo = key.Text;
                }
                MessageBox.Show(software_status ? "The software is activated." : "The licence server did not confirm this key.", dialog.Text);
            }
        }

        /// <summary>Posts the product code and licence to the licence server; only its answer "valid" confirms it.</summary>
        private bool Confirm(string license)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] answer = client.UploadValues(new Uri(HostAddress), new NameValueCollection { { "product", productCode }, { "license", license } });
                    return Encoding.UTF8.GetString(answer).Trim() == "valid";
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string ReadSetting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegLocation))
            {
                return key?.GetValue(name) as string;
            }
        }

        private void WriteSetting(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegLocation))
            {
                key.SetValue(name, value, RegistryValueKind.String);
            }
        }
    }
}
