/*
 * Reports messages as modal message boxes captioned with the AppTitle setting, with an asterisk
 * icon for information and an exclamation icon for errors.
 */
using System;
using System.Windows.Forms;
using App.Events;
using App.Resources;
using App.Contracts;

namespace App.Processing
{
    class MessageBoxNotifier : ManagerBase, INotifier
    {
        //message dialog
        public bool Notify(String message)
        {
            return (MessageBox.Show(message, AppSettings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK);
        }
        //message dialog with Ok Cancel button
        public bool NotifyComplex(String message)
        {
            // True only when the user picks OK; Cancel or closing the box gives false, so callers
            // can use it as a confirmation.
            return (MessageBox.Show(message, AppSettings.Default.AppTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK);
        }
        //exception dialog
        public bool NotifyError(String message)
        {
            return (MessageBox.Show(message, AppSettings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK);
        }
        //exception dialog
        public bool NotifyError(Exception ex)
        {
            // Shows only the exception's message, not its type or stack.
            return NotifyError(ex.Message);
        }
    }
}
