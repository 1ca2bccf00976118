/*
 * Shows a small top-most wait message centered on the screen. It has no control box, so the user
 * cannot close it; the caller closes it when the work ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// 処理中表示。SheetCtrl shows it modeless before a long load and closes it afterwards.
    /// </summary>
    public class fmShowWait : Form
    {
        public fmShowWait()
        {
            Label lbl = new Label();

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(240, 60);
            lbl.Text = "しばらくお待ちください...";
            lbl.Dock = DockStyle.Fill;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(lbl);
        }
    }
}
