/*
 * Base for the program's small dialogs: a fixed-border modal window of the given client size with
 * no minimize or maximize box, no taskbar entry, and centring over its owner.
 */
using System.Drawing;
using System.Windows.Forms;
using App.Resources;

namespace App.Dialogs
{
    //a fixed modal dialog titled with the program's name
    class PlainDialog : Form
    {
        protected PlainDialog(Size clientSize)
        {
            this.ClientSize = clientSize;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = AppSettings.Default.AppTitle;
        }
    }
}
