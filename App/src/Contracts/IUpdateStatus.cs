/*
 * Read-only update facts: installed and offered versions, setup address, and whether updates are
 * supported.
 */
using System;

namespace App.Contracts
{
    //base update interface
    interface IUpdateStatus
    {
        String CurrentVersion { get;}
        String UpdateVersion { get;}
        String SetupURL { get; }
        Boolean IsSupported { get;}
    }
}
