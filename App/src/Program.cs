/*
 * Lets only one copy run at a time. A named mutex that already exists means another copy holds it,
 * so this one shows a notice and exits; otherwise the main form runs until it is closed.
 */
using System;
using System.Windows.Forms;
using App.Events;
using App.Resources;
using App.Dialogs;

namespace App
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Boolean createdNew;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, AppConstants.SOFTWARE_GUID, out createdNew);
            if (!createdNew)
            {
                // check for running app
                AppServices.NotifyManager.Notify(AppMessages.AppIsRunning);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
            // Keeps the mutex reachable until Run returns; otherwise it could be collected early
            // and its name freed for a second copy.
            GC.KeepAlive(mutex);
        }
    }
}
