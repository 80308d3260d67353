/*
 * Maps names between plain and encrypted files and finalizes a processed source file.
 */
using System;
using App.Events;

namespace App.Contracts
{
    interface IFileNameResolver
    {
        String GetTargetFileName(String fileName);
        String GetSourceFileName(String fileName);
        Boolean FinalizeFile(String file);
    }
}
