/*
 * Maps file names between plain and encrypted form and deletes the source once a file has been
 * written under another name. All three steps act only when the IsAddEncExt setting is on;
 * otherwise names come back unchanged and nothing is deleted.
 */
using System;
using System.IO;
using App.Events;
using App.Resources;
using App.Contracts;

namespace App.Processing
{
    class FileNamer : ManagerBase, IConfigStore, IFileNameResolver
    {
        private const String ExtName = "_enc";
        private const String Separator = ".";
        //public
        public String GetTargetFileName(String fileName)
        {
            // add ext only for encryption
            if (AppSettings.Default.IsAddEncExt == true) return fileName + StringDecoder.Decode("[Ŧɬ͢");
            // keep the same extention
            return fileName;
        }
        public String GetSourceFileName(String fileName)
        {
            // remove ext added by encryption
            if (AppSettings.Default.IsAddEncExt == true)
            {
                // Takes everything from the last dot on and strips ExtName from it:
                // "notes.txt_enc" gives ".txt_enc", then ".txt", and the result "notes.txt".
                String ext = fileName.Substring(fileName.LastIndexOf(Separator));
                String resultExt = ext.Replace(ExtName, String.Empty);
                return fileName.Replace(ext, resultExt);
            }
            // keep the same extention
            return fileName;
        }
        public Boolean FinalizeFile(String file)
        {
            bool result = false;
            // delete source file
            if (AppSettings.Default.IsAddEncExt == true)
            {
                try
                {
                    // Deletes the file passed in, the source of the run; an exception from the
                    // delete goes on to the caller.
                    File.Delete(file);
                    result = true;
                }
                catch (Exception)
                {
                    result = false;
                    throw;
                }
            }
            return result;
        }
    }
}
