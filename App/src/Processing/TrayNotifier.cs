/*
 * Reports messages as balloon tips from an icon that it adds to the notification area when
 * constructed and removes on Dispose. Tips are requested for TIMEOUT milliseconds, 3000, with the
 * AppTitle setting as their title. Info and warning icons set notices apart from errors.
 */
using System;
using System.Windows.Forms;
using App.Events;
using App.Resources;
using App.Contracts;

namespace App.Processing
{
    class TrayNotifier : ManagerBase, INotifier, IDisposable
    {
        private System.Windows.Forms.NotifyIcon _notifyIcon;

        private const Int32 TIMEOUT = 3000;
        public TrayNotifier()
        {
            _notifyIcon = new NotifyIcon();
            _notifyIcon.Icon = IconResources.FolderProtect128;
            _notifyIcon.Text = AppSettings.Default.AppTitle;
            _notifyIcon.Visible = true;
        }
        //inf command
        public bool Notify(string message)
        {
            _notifyIcon.ShowBalloonTip(TIMEOUT,
                AppSettings.Default.AppTitle,
                message,
                ToolTipIcon.Info);
            return true;
        }
        //notify complex operation
        public bool NotifyComplex(string message)
        {
            // Always throws NotSupportedException, since a balloon tip offers no OK or Cancel; use
            // a notifier that can ask for confirmations.
            throw new NotSupportedException(AppMessages.OperationIsNotSupported);
        }
        //error command
        public bool NotifyError(string message)
        {
            _notifyIcon.ShowBalloonTip(TIMEOUT,
                AppSettings.Default.AppTitle,
                message,
                ToolTipIcon.Warning);
            return true;
        }
        //error command - exception
        public bool NotifyError(Exception ex)
        {
            return NotifyError(ex.Message);
        }
        //takes the icon out of the tray when the owner is done with it
        public void Dispose()
        {
            // Clears Visible before disposing the NotifyIcon; each notifier owns the one icon made
            // in its constructor.
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
        }
    }
}
