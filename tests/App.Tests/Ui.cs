/*
 * Queues each test as an action for one background thread that runs actions one at a time, so
 * forms are created and touched on the same thread. Run blocks the calling thread until its action
 * has finished and rethrows any failure there with its original stack. The main window lives in a
 * static field shared by all tests and is recreated only when missing or disposed.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using App.Dialogs;
using App.Events;

namespace App.Tests
{
    // Runs every test that opens forms on one UI thread, with the program's one main window
    static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static MainForm mainForm;

        static Ui()
        {
            // Iterating the consuming enumerable blocks while the queue is empty, so the thread
            // lives for the whole process; being a background thread, it doesn't keep the process
            // alive.
            Thread thread = new Thread(() => { foreach (Action next in work.GetConsumingEnumerable()) next(); });
            thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment, and it must be set before the
            // thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action<MainForm, DialogDriver> test)
        {
            // The failure is captured on the UI thread and rethrown on the test's thread after the
            // wait.
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        // Each run gets its own driver, disposed when the test ends.
                        using (DialogDriver driver = new DialogDriver())
                        {
                            if (mainForm == null || mainForm.IsDisposed)
                                mainForm = Start(driver);
                            test(mainForm, driver);
                        }
                    }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                    // Set after the catch, so the waiting test thread is released even when the
                    // test throws.
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null) failure.Throw();
        }

        // a new start of the main window; the closed one no longer hears the file processor
        public static MainForm Start(DialogDriver driver)
        {
            if (mainForm != null)
            {
                // Delegates bound by name to the old form compare equal to its subscriptions by
                // target and method, so these removals detach it from the processor's events.
                AppServices.EncryptManager.StartProcessing -= (StartEventHandler)Delegate.CreateDelegate(typeof(StartEventHandler), mainForm, "OnStartProcessing");
                AppServices.EncryptManager.FileProcessing -= (FileEventHandler)Delegate.CreateDelegate(typeof(FileEventHandler), mainForm, "OnFileProcessing");
                AppServices.EncryptManager.DoneProcessing -= (DoneEventHandler)Delegate.CreateDelegate(typeof(DoneEventHandler), mainForm, "OnDoneProcessing");
            }
            bool shown = false;
            // The new form is stored before showing so Run reuses it.
            mainForm = new MainForm();
            mainForm.Shown += delegate { shown = true; };
            mainForm.Show();
            // Returns only after the Shown event, i.e. once the window has actually been
            // displayed.
            driver.WaitFor(() => shown);
            return mainForm;
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
