using System;
using System.Drawing;
using System.Windows.Forms;
using dramezo;

namespace SelroVan
{
    /// <summary>
    /// A modal progress window that a worker thread drives through IProgressCallback. Every call
    /// may come from any thread; End closes the window, also when it comes before Begin or before
    /// the window is shown.
    /// </summary>
    public class ProgressWindow : Form, IProgressCallback
    {
        private readonly Label lblStatus = new Label { Name = "lblStatus", Location = new Point(12, 12), Size = new Size(360, 20), AutoEllipsis = true };
        private readonly ProgressBar progressBar = new ProgressBar { Location = new Point(12, 38), Size = new Size(360, 20) };
        private readonly Button btnCancel = new Button { Text = "Cancel", Location = new Point(297, 68) };
        /// <summary>
        /// Both flags are written on one thread and read on another, so they are volatile to make
        /// every read see the latest write.
        /// </summary>
        private volatile bool aborting;
        private volatile bool ended;

        public ProgressWindow()
        {
            ClientSize = new Size(384, 102);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { lblStatus, progressBar, btnCancel });
            btnCancel.Click += delegate
            {
                aborting = true;
                btnCancel.Enabled = false;
            };
            Shown += delegate
            {
                // End can arrive before the window is shown, while Visible is still false and
                // End's own Close is skipped. This handler closes the window once it appears.
                if (ended)
                {
                    Close();
                }
            };
        }

        public bool IsAborting => aborting;

        public void Begin(int minimum, int maximum)
        {
            OnUiThread(delegate
            {
                progressBar.Minimum = minimum;
                // A maximum below the minimum would make ProgressBar throw. It is raised to the
                // minimum, giving an empty range instead.
                progressBar.Maximum = Math.Max(minimum, maximum);
                progressBar.Value = minimum;
            });
        }

        public void SetText(string text)
        {
            OnUiThread(delegate { lblStatus.Text = text; });
        }

        public void StepTo(int value)
        {
            // ProgressBar throws ArgumentOutOfRangeException for values outside Minimum..Maximum,
            // so the value is clamped. For example, 120 on a 0..100 bar shows as 100.
            OnUiThread(delegate { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); });
        }

        public void End()
        {
            ended = true;
            OnUiThread(delegate
            {
                if (Visible)
                {
                    Close();
                }
            });
        }

        /// <summary>Runs the action on the window's thread; before the window has a handle, runs it here.</summary>
        private void OnUiThread(MethodInvoker action)
        {
            try
            {
                // Without a handle, InvokeRequired is false and BeginInvoke would fail, so early
                // calls run directly on the caller's thread.
                if (IsHandleCreated && InvokeRequired)
                {
                    // BeginInvoke only queues the action, so the worker never waits for the UI
                    // thread and cannot deadlock against it.
                    BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
