using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelroVan.Tests
{
    public class LicenceTests
    {
        /// <summary>Until disposed, answers each modal dialog once: types the key into a dialog that has a text box and confirms it; closes any other.</summary>
        internal static Timer AnswerDialogs(string key, System.Collections.Generic.List<string> seen)
        {
            // A Windows Forms timer ticks on the window's thread whenever messages are pumped,
            // including inside a modal dialog's own loop, so it can answer a dialog that is
            // blocking the caller.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Copied first, because closing a form changes OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Title plus hash code tells apart two dialogs with the same title, and keeps
                    // each from being answered twice.
                    if (!open.Modal || seen.Contains(open.Text + "|" + open.GetHashCode()))
                    {
                        continue;
                    }
                    seen.Add(open.Text + "|" + open.GetHashCode());
                    TextBox box = open.Controls.OfType<TextBox>().FirstOrDefault();
                    if (box != null)
                    {
                        // A dialog with a text box must have an AcceptButton for the cast below.
                        box.Text = key;
                        ((Button)open.AcceptButton).PerformClick();
                    }
                    else
                    {
                        open.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void RegistrationIsRefusedAndTrialModeStays()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Application.DoEvents();
                string title = form.Text;
                var seen = new System.Collections.Generic.List<string>();
                using (AnswerDialogs("AAAA-BBBB-CCCC-DDDD", seen))
                {
                    form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>()).First(b => b.Name == "btnRegisterSoftware").PerformClick();
                }
                // Two dialogs: the key entry, then the refusal.
                Assert.Equal(2, seen.Count);
                // The title stays unchanged, so trial mode is still shown.
                Assert.Equal(title, form.Text);
                Assert.Contains(global::a.ObfuscatedStrings.ayg(), form.Text);
            }
        }
    }
}
