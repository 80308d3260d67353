/*
 * Shows a modal dialog that collects a password and an encrypt or decrypt choice; the caller reads
 * both through Password and Encrypt once PromptPassword returns. PromptPassword sets the radio
 * buttons before showing the form. Both radio buttons share one CheckedChanged handler, which
 * shows the confirmation panel only in encrypt mode. The OK handler checks the entry against the
 * confirmation only while that panel is visible. Each keystroke re-rates the password and maps the
 * rating onto the strength bar, whose Maximum is 10.
 */
using System;
using System.Windows.Forms;
using App.Events;

namespace App.Dialogs
{
    public partial class PasswordDialog : Form
    {
        public string Password
        {
            // Returns an empty string instead of throwing when the text box field is null.
            get { return (txtPassword == null)? string.Empty : txtPassword.Text; }
        }
        public bool Encrypt
        {
            get { return this.rdbModeEncrypt.Checked; }
        }
        public PasswordDialog()
        {
            InitializeComponent();
        }
        public DialogResult PromptPassword(bool encrypt)
        {
            // The mode must be set before ShowDialog so that the confirmation panel already
            // matches the mode when the form appears.
            this.ShowMode(encrypt);
            return this.ShowDialog();
        }
        public DialogResult PromptPassword()
        {
            return this.PromptPassword(true);
        }
        private void ShowMode(bool encrypt)
        {
            rdbModeEncrypt.Checked = encrypt;
            rdbModeDecrypt.Checked = !encrypt;
        }
        private void FocusPasswordBox()
        {
            if (!txtPassword.Focused)
                txtPassword.Focus();
        }
        
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Returning without setting DialogResult keeps the modal dialog open so the user can
            // correct the entry.
            if (txtPassword.Text == string.Empty)
            {
                MessageBox.Show("Password is required",
                                global::App.Resources.AppSettings.Default.AppTitle);
                return;
            }
            // The confirmation is compared only in encrypt mode, because that is the only mode in
            // which the panel is visible; decrypt mode accepts any non-empty password.
            if (pnlPasswordConfirm.Visible && Password != txtPasswordConfirm.Text)
            {
                MessageBox.Show("The password doesn't match with the confirm text",
                                global::App.Resources.AppSettings.Default.AppTitle);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void PasswordDialog_Activated(object sender, EventArgs e)
        {
            FocusPasswordBox();
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            // An empty box resets the bar and hides the label without asking for a strength
            // rating.
            if (txtPassword.Text.Length == 0)
            {
                pbPasswordStrenght.Value = 0;
                lblStrenghtDescr.Visible = false;
                return;
            }
            ProcessState currentStrength = AppServices.CheckPasswordStrength(txtPassword.Text);
            lblStrenghtDescr.Visible = true;
            // Ratings map to bar positions out of 10, for example Weak gives 5 and Strong gives
            // 10; an unlisted rating leaves the previous bar value and text in place.
            switch (currentStrength)
            {
                case ProcessState.Infeasible:
                    pbPasswordStrenght.Value = 3;
                    lblStrenghtDescr.Text = "Infeasible";
                    break;
                case ProcessState.Weak:
                    pbPasswordStrenght.Value = 5;
                    lblStrenghtDescr.Text = "Weak";
                    break;
                case ProcessState.Feasible:
                    pbPasswordStrenght.Value = 7;
                    lblStrenghtDescr.Text = "Feasible";
                    break;
                case ProcessState.Strong:
                    pbPasswordStrenght.Value = 10;
                    lblStrenghtDescr.Text = "Strong";
                    break;
                default:
                    break;
            }
        }

        private void rdbModeEncrypt_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise this handler, so the panel always follows the encrypt
            // button whichever one changed.
            this.pnlPasswordConfirm.Visible = this.rdbModeEncrypt.Checked;
            FocusPasswordBox();
        }
    }
}
