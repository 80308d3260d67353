/*
 * Encrypts or decrypts the files that a command collects from a file dialog, a folder dialog or
 * given paths. Each command resets the static list and mode, asks for password and mode through
 * the form manager, then starts a new thread on copies of them. That thread converts each file in
 * turn and raises the start, per-file and done events from itself. Target names and source removal
 * come from AppServices.ConfigManager, and setup errors are shown through NotifyException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.Events;
using Encryption;
using App.Resources;
using App.Contracts;

namespace App.Processing
{
    class FileProcessor : ManagerBase, IEncryptionCommands
    {
        /// <summary>
        /// Files for the next run; each command clears and refills it on the calling thread before
        /// the worker gets a copy.
        /// </summary>
        private static List<string> _files = new List<string>();
        /// <summary>
        /// Mode for the next run; the password dialog can change it through ref, and
        /// NotifyException reads it to pick its error prefix.
        /// </summary>
        private static bool _isEncrypt = false;
        private static String _password;
        //events---------
        //event StartProcessing
        public event StartEventHandler StartProcessing;
        /// <summary>
        /// Raised once per run from the worker thread, so handlers that touch controls must marshal
        /// to the UI thread; an empty name means success.
        /// </summary>
        public event DoneEventHandler DoneProcessing;
        /// <summary>
        /// Raised from the worker thread before each file, with the mode and the file's path.
        /// </summary>
        public event FileEventHandler FileProcessing;
        protected virtual void OnStartProcessing(StatusEventArgs e)
        {
            if (StartProcessing != null)
                StartProcessing(this, e);
        }
        //event DoneProcessing
        protected virtual void OnDoneProcessing(NamedStatusEventArgs e)
        {
            if (DoneProcessing != null)
                DoneProcessing(this, e);
        }
        //event FileProcessing
        protected virtual void OnFileProcessing(DetailedStatusEventArgs e)
        {
            if (FileProcessing != null)
                FileProcessing(this, e);
        }
        //private
        private static void AddAllFiles(string path) 
        {
            // Walks subfolders before adding the folder's own files; an unreadable folder throws
            // out of the whole walk into the command's catch.
            foreach (string folder in Directory.GetDirectories(path))
            {
                AddAllFiles(folder);
            }
            _files.AddRange(Directory.GetFiles(path, StringDecoder.Decode(")Ĭȫ")));
        }
        //notify exception
        private static void NotifyException(String message)
        {
            if (_isEncrypt)
                AppServices.NotifyManager.NotifyError(AppMessages.EncryptionError + message);
            else
                AppServices.NotifyManager.NotifyError(AppMessages.DecryptionError + message);
        }
        //runs on the worker thread with its own copy of the run's files, mode and password
        private void StartProcess(List<string> files, bool isEncrypt, String password)
        {
            try
            {
                OnStartProcessing(new StatusEventArgs(isEncrypt, files.Count));
                foreach (String file in files)
                {
                    OnFileProcessing(new DetailedStatusEventArgs(isEncrypt, file));
                    String target;
                    // Encrypting writes to the resolver's target name, decrypting to the name it
                    // derives back; when that name equals the input, the file is rewritten in
                    // place and the finalize step is skipped.
                    if (isEncrypt)
                    {

                        //encrypt file
                        target = AppServices.ConfigManager.GetTargetFileName(file);
                        Encryptor.EncryptFile(file, target, password);
                    }
                    else
                    {
                        //decrypt file
                        target = AppServices.ConfigManager.GetSourceFileName(file);
                        Encryptor.DecryptFile(file, target, password);
                    }
                    //finalize file operation, unless the file was written in place
                    if (target != file)
                        AppServices.ConfigManager.FinalizeFile(file);
                }
                // Success carries an empty name and the full count; one failing file ends the loop
                // with earlier files converted and later ones untouched.
                OnDoneProcessing(new NamedStatusEventArgs(isEncrypt, String.Empty, files.Count));
            }
            catch (Exception err)
            {
                //an empty name tells success, so an error without a message is named by its type
                String name = err.Message == String.Empty ? err.GetType().FullName : err.Message;
                // The count is the whole list even when the failure came part way through.
                OnDoneProcessing(new NamedStatusEventArgs(isEncrypt, name, files.Count));
            }
        }
        /// <summary>
        /// Converts one chosen path: resets the list to it, asks for password and mode and starts
        /// the worker; true only once the thread has started.
        /// </summary>
        private bool ProcessFile(String file)
        {
            bool result = false;
            if (!File.Exists(file))
            {
                AppServices.NotifyManager.NotifyError(AppMessages.FileDoesntExists);
            }
            try
            {
                 //reset changes
                _files.Clear();
                _files.Add(file);
                //show password selection form
                System.Windows.Forms.DialogResult r = AppServices.FormManager.ShowPassForm(ref _isEncrypt, out _password);
                if (r != System.Windows.Forms.DialogResult.OK) return result;
                //init Thread
                List<string> files = new List<string>(_files);
                bool isEncrypt = _isEncrypt;
                String password = _password;
                ThreadStart del = delegate { StartProcess(files, isEncrypt, password); };
                // A new Thread is a foreground thread by default, so closing the main form leaves
                // the process running until the run ends.
                Thread operationProcess = new Thread(del);
                //run process
                operationProcess.Start();
                result = true;
            }
            catch (Exception ex)
            {
                NotifyException(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Sets the mode, shows an open-file dialog titled for it and passes the choice to
        /// ProcessFile; cancel returns false.
        /// </summary>
        private bool SelectFile(Boolean isEncrypt)
        {
            _isEncrypt = isEncrypt;
            bool result = false;
            //notify user
            OpenFileDialog fDialog = new OpenFileDialog();
            string dialogTitle = AppMessages.DecryptFileDialog;
            if (_isEncrypt) dialogTitle = AppMessages.EncryptFileDialog;
            try
            {
                //inint dialog params
                fDialog.Title = dialogTitle;
                //show user dialog
                System.Windows.Forms.DialogResult r = fDialog.ShowDialog();
                if (r != System.Windows.Forms.DialogResult.OK) return result;
                //start process
                result = ProcessFile(fDialog.FileName);
            }
            catch (Exception ex)
            {
                NotifyException(ex.Message);
            }
            finally
            {
                fDialog.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Runs whatever _files holds, so callers fill it first; true only if the password dialog
        /// was accepted and the worker started.
        /// </summary>
        private bool ConfirmAndStart()
        {
            bool result = false;
            try
            {
                //show password selection form
                System.Windows.Forms.DialogResult dialogResult = AppServices.FormManager.ShowPassForm(ref _isEncrypt, out _password);
                if (dialogResult != System.Windows.Forms.DialogResult.OK) return result;
                //init Thread
                List<string> files = new List<string>(_files);
                bool isEncrypt = _isEncrypt;
                String password = _password;
                ThreadStart del = delegate { StartProcess(files, isEncrypt, password); };
                Thread operationProcess = new Thread(del);
                //run process
                operationProcess.Start();
                result = true;
            }
            catch (Exception ex)
            {
                NotifyException(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Chooses a folder starting from the remembered one, stores the choice, collects every
        /// file beneath it and hands over to ConfirmAndStart; an empty tree gives a notice and
        /// false.
        /// </summary>
        public bool PickFolder(Boolean isEncrypt)
        {
            _isEncrypt = isEncrypt;
            bool result = false;
            FolderBrowserDialog fDialog = new FolderBrowserDialog();
            //setup default path
            fDialog.SelectedPath = AppSettings.Default.EncryptRootFolder;
            string dialogTitle = AppMessages.DecryptFolderDialog;
            if (_isEncrypt) dialogTitle = AppMessages.EncryptFolderDialog;
            try
            {
                //inint dialog params
                fDialog.Description = dialogTitle;
                //show user dialog
                System.Windows.Forms.DialogResult r = fDialog.ShowDialog();
                if (r != System.Windows.Forms.DialogResult.OK) return result;
                //store new value
                String newPath = fDialog.SelectedPath;
                // Stored before the walk, so the next dialog opens here even if the folder proves
                // empty or unreadable.
                AppSettings.Default.EncryptRootFolder = newPath;
                //build list with files
                _files.Clear();
                AddAllFiles(newPath);
                if (_files.Count == 0)
                {
                    AppServices.NotifyManager.Notify(AppMessages.ThereIsNoDataForProcessing);
                    return result;
                }
                result = ConfirmAndStart();
            }
            catch (Exception ex)
            {
                NotifyException(ex.Message);
            }
            finally
            {
                fDialog.Dispose();
            }
            return result;
        }
        #region public
        //encrypt/decrypt one file
        public bool EncryptFile()
        {
            return SelectFile(true);
        }
        public bool EncryptFolder()
        {
            return PickFolder(true);
        }
        /// <summary>
        /// Runs on paths given directly: folders expand recursively and other entries go in as they
        /// are, so a folder holding x.txt plus b.txt gives [folder\x.txt, b.txt]. A null or empty
        /// array gives a notice and false. The mode starts as encrypt, but the dialog can change
        /// it.
        /// </summary>
        public bool ProcessPaths(string[] paths)
        {
            _isEncrypt = true;
            bool result = false;
            if (paths == null || paths.Length == 0)
            {
                AppServices.NotifyManager.Notify(AppMessages.ThereIsNoDataForProcessing);
                return result;
            }
            try
            {
                //build list with files
                _files.Clear();
                foreach (string path in paths)
                {
                    if (Directory.Exists(path))
                        AddAllFiles(path);
                    else
                        _files.Add(path);
                }
                result = ConfirmAndStart();
            }
            catch (Exception ex)
            {
                NotifyException(ex.Message);
            }
            return result;
        }
        public bool DecryptFile()
        {
            return SelectFile(false);
        }

        public bool DecryptFolder()
        {
            return PickFolder(false);
        }
        #endregion
    }
}
