/*
 * A thread-pool timer posts Answer to the UI thread every 100 ms through a hidden anchor form,
 * while tests call WaitFor to pump that thread with DoEvents; without that pumping, posted answers
 * never run. Each tick handles at most one message box, and a file or folder dialog's form is left
 * alone on the tick it is first seen and filled on a later one. The answered and seen sets stop a
 * form being handled twice. Password dialogs are never marked, so one that stays open is typed
 * into again, one posted call at a time. Dispose stops the timer and drains posted calls before
 * releasing the anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Dialogs;

namespace App.Tests
{
    // Answers the program's modal dialogs on the UI thread, a tenth of a second apart, as a user would:
    // picks the files and folders given, types the queued passwords (then cancels), notes every
    // message box and answers it OK, and hands any other form to OtherForm.
    sealed class DialogDriver : IDisposable
    {
        /// <summary>
        /// Texts of every message box answered so far, in order; tests match and clear this list.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Each entry pairs a password with its confirmation, and each password dialog consumes one
        /// entry.
        /// </summary>
        private readonly Queue<string[]> passwords = new Queue<string[]>();
        public string FileToOpen, FileToSave, FolderToPick;
        /// <summary>
        /// Handler for any dialog that is neither a message box, a file or folder dialog, a
        /// password dialog nor MainForm. By default it just closes the dialog.
        /// </summary>
        public Action<Form> OtherForm = form => form.Close();
        private readonly HashSet<Form> answered = new HashSet<Form>(), seen = new HashSet<Form>();
        private readonly Form anchor = new Form();
        private readonly System.Threading.Timer timer;
        private bool passwordPending;

        public DialogDriver()
        {
            // Reading Handle creates the anchor's window, so the timer's BeginInvoke has a
            // UI-thread target; without a handle, BeginInvoke throws.
            IntPtr handle = anchor.Handle;
            timer = new System.Threading.Timer(delegate { anchor.BeginInvoke((Action)Answer); }, null, 100, 100);
        }

        public DialogDriver Password(string password, string confirm = null)
        {
            // The confirmation defaults to the password itself. Returning this allows chaining
            // such as Password("a").Password("a") for two prompts.
            passwords.Enqueue(new[] { password, confirm ?? password });
            return this;
        }

        /// <summary>
        /// GetField with NonPublic only finds fields declared on that exact type, so the loop
        /// climbs base types until one declares the field. A name no type declares ends in a
        /// NullReferenceException once the climb passes object.
        /// </summary>
        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            while (type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(Form form, string menuItem)
        {
            // Both menu items and toolbar buttons are ToolStripItems, so one lookup serves either.
            Get<ToolStripItem>(form, menuItem).PerformClick();
        }

        // pumps the UI thread until the condition holds
        public void WaitFor(Func<bool> condition, int seconds = 30)
        {
            // On timeout the exception lists the messages seen so far, which shows how far the run
            // got.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("messages so far: " + string.Join(" | ", Messages));
                // DoEvents runs the Answer calls the timer posted and the program's own UI work,
                // because the test is itself holding the UI thread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void WaitForMessage(string start)
        {
            // A prefix match, so "1 file(s) processed." matches a message that carries more text
            // after it.
            WaitFor(() => Messages.Any(m => m.StartsWith(start)));
        }

        private void Answer()
        {
            // Only visible forms that have not been handled yet are considered; the anchor is
            // never visible.
            List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != anchor && !answered.Contains(f)).ToList();
            foreach (Form form in open)
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    answered.Add(form);
                    // The text is read from the message box form's private msgbox_text field
                    // before it closes.
                    Messages.Add(Get<string>(form, "msgbox_text"));
                    // The result is set through BeginInvoke so the box closes from its own loop
                    // after Answer returns.
                    form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.OK));
                    // Returning after one box leaves any other boxes and dialogs for later ticks.
                    return;
                }
            }
            foreach (Form form in open)
            {
                FieldInfo owner = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                // A form with an owner field is taken as a common dialog's form. On the first tick
                // seen.Add succeeds and the form is skipped, giving it a tick to finish opening
                // before it is filled.
                if (owner != null && seen.Add(form)) continue;
                if (owner != null)
                {
                    answered.Add(form);
                    object dialog = owner.GetValue(form);
                    if (dialog is FolderBrowserDialog)
                    {
                        ((FolderBrowserDialog)dialog).SelectedPath = FolderToPick;
                        form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.OK));
                    }
                    else
                    {
                        // Save dialogs get FileToSave and open dialogs get FileToOpen, typed into
                        // the name box and confirmed with the dialog's own button.
                        Get<ComboBox>(dialog, "fileNameComboBox").Text = dialog is SaveFileDialog ? FileToSave : FileToOpen;
                        Get<Button>(dialog, "openSaveButton").PerformClick();
                    }
                }
                else if (form is PasswordDialog)
                {
                    // While a TypePassword call is still queued, no second one is posted, so one
                    // queued pair is never used twice.
                    if (passwordPending) continue;
                    passwordPending = true;
                    form.BeginInvoke((Action)(() => TypePassword(form)));
                }
                else if (!(form is MainForm))
                {
                    // Marking the form first keeps later ticks from passing it to OtherForm again.
                    answered.Add(form);
                    form.BeginInvoke((Action)(() => OtherForm(form)));
                }
            }
        }

        private void TypePassword(Form dialog)
        {
            // With no pairs left the dialog is cancelled; for example, a third prompt after two
            // Password calls is cancelled.
            if (passwords.Count == 0)
            {
                Get<Button>(dialog, "btnCancel").PerformClick();
            }
            else
            {
                string[] next = passwords.Dequeue();
                Get<TextBox>(dialog, "txtPassword").Text = next[0];
                Get<TextBox>(dialog, "txtPasswordConfirm").Text = next[1];
                Get<Button>(dialog, "btnOk").PerformClick();
            }
            // Clearing the flag lets a later tick type into the next password prompt.
            passwordPending = false;
        }

        public void Dispose()
        {
            using (ManualResetEvent stopped = new ManualResetEvent(false))
            {
                // Timer.Dispose(WaitHandle) signals only after any running callback finishes, so
                // no BeginInvoke can reach the anchor after it is disposed.
                timer.Dispose(stopped);
                stopped.WaitOne();
            }
            // Runs Answer calls already posted while the anchor still exists.
            Application.DoEvents();
            anchor.Dispose();
        }
    }
}
