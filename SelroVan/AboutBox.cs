using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SelroVan
{
    /// <summary>Shows the product name and version of the program's assembly.</summary>
    public class AboutBox : Form
    {
        /// <summary>
        /// The dialog takes its text from the program's own assembly, so it needs no setup from the
        /// caller.
        /// </summary>
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyProductAttribute product = (AssemblyProductAttribute)assembly.GetCustomAttribute(typeof(AssemblyProductAttribute));
            // Without an AssemblyProduct attribute, the assembly's simple name is used as the
            // product name.
            Label lblProduct = new Label { Name = "lblProduct", Text = product != null ? product.Product : assembly.GetName().Name, Location = new Point(12, 12), AutoSize = true };
            Label lblVersion = new Label { Name = "lblVersion", Text = "Version " + assembly.GetName().Version, Location = new Point(12, 36), AutoSize = true };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(197, 64) };
            // The title reuses the label text, so it follows the same fallback.
            Text = "About " + lblProduct.Text;
            ClientSize = new Size(284, 99);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { lblProduct, lblVersion, btnOk });
            AcceptButton = btnOk;
        }
    }
}
