using System.Net;
using System.Windows.Forms;
using SelroVan;
using Xunit;

namespace SelroVan.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowLoadsInTrialMode()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // Pumps pending window messages so load handlers run and set the title before it
                // is checked.
                Application.DoEvents();
                // The title must contain ayg's text and must not contain ayb's.
                Assert.Contains(global::a.ObfuscatedStrings.ayg(), form.Text);
                Assert.DoesNotContain(global::a.ObfuscatedStrings.ayb(), form.Text);
                // Connections the program makes leave out the broken SSL 3 and TLS 1.0.
                Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & (SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls));
            }
        }
    }
}
