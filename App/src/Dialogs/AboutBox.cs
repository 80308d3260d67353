/*
 * Builds a fixed-size about dialog that stacks the program title, the running assembly version,
 * the company URL and the contact e-mail as auto-sized labels from top to bottom. An OK button
 * follows them in the same panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Resources;

namespace App.Dialogs
{
    //shows the program's title, version and contacts
    class AboutBox : PlainDialog
    {
        public AboutBox()
            : base(new Size(300, 110))
        {
            FlowLayoutPanel infoPanel = new FlowLayoutPanel();
            infoPanel.Dock = DockStyle.Fill;
            infoPanel.FlowDirection = FlowDirection.TopDown;
            infoPanel.Padding = new Padding(10);
            String[] lines = { AppSettings.Default.AppTitle, AppServices.GetVersion(), AppSettings.Default.CompanyURL, AppSettings.Default.AppEmail };
            foreach (String line in lines)
            {
                Label infoLabel = new Label();
                infoLabel.AutoSize = true;
                infoLabel.Text = line;
                infoPanel.Controls.Add(infoLabel);
            }
            Button btnOk = new Button();
            btnOk.Text = "OK";
            // Setting DialogResult closes the modal dialog when the button is pressed, and
            // AcceptButton lets Enter do the same.
            btnOk.DialogResult = DialogResult.OK;
            infoPanel.Controls.Add(btnOk);
            this.Controls.Add(infoPanel);
            this.AcceptButton = btnOk;
        }
    }
}
