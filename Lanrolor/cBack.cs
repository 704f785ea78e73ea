using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolor
{
    /// <summary>
    /// Non-modal progress popup for long loops (map files, kriging output, batch runs, histograms).
    /// It may be called from worker threads, before Show and after Close.
    /// </summary>
    public class cBack : Form
    {
        private ProgressBar bar = new ProgressBar();
        private Label text = new Label();

        public cBack()
        {
            Text = "Lanrolor";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 60);
            text.SetBounds(10, 5, 300, 20);
            bar.SetBounds(10, 30, 300, 20);
            Controls.Add(text);
            Controls.Add(bar);
        }

        public void Progress(string key, int percent, string message)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, int, string>(Progress), key, percent, message);
                return;
            }
            bar.Value = Math.Max(0, Math.Min(100, percent));
            text.Text = message;
            Refresh();
        }

        public new void Close()
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(new Action(Close));
            else base.Close();
        }
    }
}
