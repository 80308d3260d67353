/*
 * Ways to tell the user something: a notice, an OK/Cancel question, or an error.
 */
using System;

namespace App.Contracts
{
    interface INotifier
    {
        bool Notify(String message);
        bool NotifyComplex(String message);
        bool NotifyError(String message);
        bool NotifyError(System.Exception ex);
    }
}
