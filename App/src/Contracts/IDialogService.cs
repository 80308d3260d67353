/*
 * Dialogs the program shows: about, options, help, and a password prompt that also returns the
 * mode.
 */
using System;
using System.Windows.Forms;

namespace App.Contracts
{
    interface IDialogService
    {
        Boolean ShowAboutForm();
        Boolean ShowOptionsForm();
        DialogResult ShowPassForm(ref Boolean isEncrypt, out String password);
        Boolean ShowHelpForm();
    }
}
