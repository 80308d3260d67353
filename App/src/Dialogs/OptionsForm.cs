/*
 * Holds one setting, whether encrypted files get an added extension, in a checkbox that starts
 * from the saved value. OK writes the box to AppSettings and saves before closing, while Cancel
 * closes with nothing written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Resources;

namespace App.Dialogs
{
    //user settings that no other screen sets
    class OptionsForm : PlainDialog
    {
        private CheckBox chkAddEncExt;

        public OptionsForm()
            : base(new Size(292, 85))
        {
            chkAddEncExt = new CheckBox();
            chkAddEncExt.AutoSize = true;
            chkAddEncExt.Location = new Point(12, 12);
            chkAddEncExt.Text = "Add an extension to encrypted files";
            // The box shows the stored value, so opening and then cancelling leaves the setting as
            // it was.
            chkAddEncExt.Checked = AppSettings.Default.IsAddEncExt;
            Button btnOk = new Button();
            btnOk.Location = new Point(124, 50);
            btnOk.Text = "OK";
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Location = new Point(205, 50);
            btnCancel.Text = "Cancel";
            // Cancel needs no handler, because only btnOk_Click writes the setting.
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { chkAddEncExt, btnOk, btnCancel });
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            AppSettings.Default.IsAddEncExt = chkAddEncExt.Checked;
            // Save persists the change at once, so it holds for later runs even if the program
            // ends without another save.
            AppSettings.Default.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
