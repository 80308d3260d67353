/*
 * Shows the program's modal dialogs and help page for the rest of the program, turning any
 * exception into an error notice through the notify manager instead of letting it escape. The
 * about and options forms are created, shown modally and disposed in one step, and report true
 * unless they throw. The password dialog also hands back the password and the encrypt or decrypt
 * choice the user settled on.
 */
using System;
using System.Diagnostics;
using App.Events;
using App.Resources;
using App.Dialogs;
using App.Contracts;

namespace App.Processing
{
    class DialogService : ManagerBase, IDialogService
    {
        #region public
        public bool ShowAboutForm()
        {
            try
            {
                //show about form
                using (AboutBox aboutBox = new AboutBox())
                    aboutBox.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                AppServices.NotifyManager.NotifyError(AppMessages.ApplicationError + ex.Message);
                return false;
            }
        }
        public bool ShowOptionsForm()
        {
            try
            {
                //show options form
                using (OptionsForm optionsForm = new OptionsForm())
                    optionsForm.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                AppServices.NotifyManager.NotifyError(AppMessages.ApplicationError + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns None with an empty password and isEncrypt untouched if the dialog fails before
        /// answering; otherwise password and mode are read back whichever button closed it, so
        /// callers must check for OK before using them.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowPassForm(ref bool isEncrypt, out string password)
        {
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.None;
            password = String.Empty;
            try
            {
                //show password form
                using (PasswordDialog passwordDialog = new PasswordDialog())
                {
                    // The current mode is passed in as the dialog's starting choice.
                    dr = passwordDialog.PromptPassword(isEncrypt);

                    password = passwordDialog.Password;
                    isEncrypt = passwordDialog.Encrypt;
                }
                return dr;
            }
            catch (Exception ex)
            {
                AppServices.NotifyManager.NotifyError(AppMessages.ApplicationError + ex.Message);
                return dr;
            }
        }
        public bool ShowHelpForm()
        {
            try
            {
                // Hands the help address from settings to Process.Start; a failure to open it is
                // reported, not thrown.
                Process.Start(AppSettings.Default.AppURL);
                return true;
            }
            catch (Exception ex)
            {
                AppServices.NotifyManager.NotifyError(AppMessages.ApplicationError + ex.Message);
                return false;
            }

        }
        #endregion
    }
}
