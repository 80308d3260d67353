/*
 * Adds checking for an update, running it, and fetching the mobile setup into a path.
 */
using System;

namespace App.Contracts
{
    //desktop update interface
    interface IUpdater:IUpdateStatus
    {
        Boolean IsCheckPerformed { get;}
        Boolean CheckForUpdates();
        void Update();
        void GetMobileSetup(String path);
    }
}
