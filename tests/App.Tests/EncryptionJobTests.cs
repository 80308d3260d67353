/*
 * Drives the main form end to end. Each test writes small text files, queues passwords and file or
 * folder answers on the DialogDriver, and starts a job from a menu item, a toolbar button or a
 * simulated drop. It then waits for the completion message and checks the bytes on disk, often by
 * decrypting directly with Encryptor. The counts in messages such as "2 file(s) processed." are
 * what the folder tests assert. A settings flag or event handler that a test changes is restored
 * in finally.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Dialogs;
using App.Events;
using App.Resources;
using Encryption;
using Xunit;

namespace App.Tests
{
    public class EncryptionJobTests
    {
        private static string Write(string folder, string name)
        {
            string file = Path.Combine(folder, name);
            // Each file's text contains its own name, so tests can tell which file came back and
            // compare the plaintext after decrypting.
            File.WriteAllText(file, "the words of " + name);
            return file;
        }

        private static void Drop(MainForm form, params string[] paths)
        {
            // The DataObject carries the paths in the FileDrop format, as Explorer would supply
            // them.
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // The private drop handler is called by reflection, with the form as sender, so no
            // real mouse drag is needed.
            typeof(MainForm).GetMethod("logTextBox_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, drop });
        }

        [Fact]
        public void FileMenuEncryptsAFileAndTheToolbarDecryptsItBack()
        {
            Ui.Run((form, driver) =>
            {
                string file = Write(Ui.NewFolder(), "letter.txt");
                byte[] plain = File.ReadAllBytes(file);
                driver.FileToOpen = file;
                // Two pairs are queued: one for the encrypt prompt and one for the later decrypt
                // prompt.
                driver.Password("Abc123!x").Password("Abc123!x");
                DialogDriver.Click(form, "encryptFileToolStripMenuItem");
                driver.WaitForMessage("1 file(s) processed.");
                Assert.NotEqual(plain, File.ReadAllBytes(file));
                Assert.Contains(file, DialogDriver.Get<TextBox>(form, "logTextBox").Text);
                // A value of 1 on the progress bar reflects the single file processed.
                Assert.Equal(1, DialogDriver.Get<ProgressBar>(form, "progressBar").Value);

                driver.Messages.Clear();
                // FileToOpen still points at the same file, so the toolbar decrypt reopens it with
                // the second queued password.
                DialogDriver.Click(form, "decryptFileToolStripButton");
                driver.WaitForMessage("1 file(s) processed.");
                Assert.Equal(plain, File.ReadAllBytes(file));
            });
        }

        [Fact]
        public void FolderMenuTakesEveryFileBelowAndRemembersTheFolder()
        {
            Ui.Run((form, driver) =>
            {
                string folder = Ui.NewFolder();
                string top = Write(folder, "top.txt");
                // The nested file checks that folder processing descends into subfolders: top.txt
                // and sub/deep.txt make the count 2.
                string deep = Write(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "deep.txt");
                driver.FolderToPick = folder;
                driver.Password("pw").Password("pw");
                DialogDriver.Click(form, "encryptFolderToolStripMenuItem");
                driver.WaitForMessage("2 file(s) processed.");
                Assert.NotEqual("the words of top.txt", File.ReadAllText(top));
                Assert.NotEqual("the words of deep.txt", File.ReadAllText(deep));
                // After a successful folder run, the picked folder is stored as EncryptRootFolder.
                Assert.Equal(folder, AppSettings.Default.EncryptRootFolder);

                driver.Messages.Clear();
                DialogDriver.Click(form, "decryptFolderToolStripMenuItem");
                driver.WaitForMessage("2 file(s) processed.");
                Assert.Equal("the words of deep.txt", File.ReadAllText(deep));

                // With no password queued and no files in the new folder, the run has to end in
                // the no-data message.
                driver.FolderToPick = Ui.NewFolder();
                DialogDriver.Click(form, "encryptFolderToolStripButton");
                driver.WaitForMessage(AppMessages.ThereIsNoDataForProcessing);
            });
        }

        [Fact]
        public void ASecondFolderRunDoesNotDisturbTheFirst()
        {
            Ui.Run((form, driver) =>
            {
                string first = Ui.NewFolder(), second = Ui.NewFolder();
                string[] files = { Write(first, "one.txt"), Write(first, "two.txt"), Write(second, "three.txt") };
                int events = 0;
                ManualResetEventSlim secondStarted = new ManualResetEventSlim();
                // The first FileProcessing event blocks its thread until the second run has been
                // started, so the two runs overlap. The count uses Interlocked because the handler
                // runs on whichever thread raises the event.
                FileEventHandler holdFirstRun = delegate { if (Interlocked.Increment(ref events) == 1) secondStarted.Wait(); };
                AppServices.EncryptManager.FileProcessing += holdFirstRun;
                try
                {
                    // The two runs get different passwords, so the checks below show which run
                    // encrypted each file.
                    driver.Password("first").Password("second");
                    driver.FolderToPick = first;
                    DialogDriver.Click(form, "encryptFolderToolStripMenuItem");
                    driver.WaitFor(() => events == 1);
                    driver.FolderToPick = second;
                    DialogDriver.Click(form, "encryptFolderToolStripMenuItem");
                    secondStarted.Set();
                    // Two messages are expected, one per run; the first folder's run reports two
                    // files.
                    driver.WaitFor(() => driver.Messages.Count == 2);
                    Assert.Contains("2 file(s) processed.", driver.Messages);
                    // Decrypting two.txt with "first" and three.txt with "second" proves each run
                    // kept its own password and folder.
                    Assert.True(Encryptor.DecryptFile(files[1], "first"));
                    Assert.True(Encryptor.DecryptFile(files[2], "second"));
                }
                finally
                {
                    // EncryptManager is a shared static, so the handler is removed and the gate
                    // opened even if an assertion failed, leaving no run blocked.
                    AppServices.EncryptManager.FileProcessing -= holdFirstRun;
                    secondStarted.Set();
                }
            });
        }

        [Fact]
        public void DroppedFilesAndFoldersAreEncrypted()
        {
            Ui.Run((form, driver) =>
            {
                string folder = Ui.NewFolder(), inner = Ui.NewFolder();
                string file = Write(folder, "dropped.txt"), below = Write(inner, "below.txt");
                driver.Password("drop");
                // One dropped file plus one dropped folder holding one file gives the count of 2,
                // all under a single password.
                Drop(form, file, inner);
                driver.WaitForMessage("2 file(s) processed.");
                // Decrypting directly with the same password proves the drop used the queued
                // "drop" password.
                Assert.True(Encryptor.DecryptFile(file, "drop"));
                Assert.Equal("the words of dropped.txt", File.ReadAllText(file));
                Assert.NotEqual("the words of below.txt", File.ReadAllText(below));
            });
        }

        [Fact]
        public void AWrongPasswordEndsInAnErrorAndLeavesTheFile()
        {
            Ui.Run((form, driver) =>
            {
                string file = Write(Ui.NewFolder(), "locked.txt");
                // The file is encrypted outside the UI under "right", so the menu decrypt with
                // "wrong" has to fail.
                Encryptor.EncryptFile(file, "right");
                byte[] sealedBytes = File.ReadAllBytes(file);
                driver.FileToOpen = file;
                driver.Password("wrong");
                DialogDriver.Click(form, "decryptFileToolStripMenuItem");
                driver.WaitForMessage("File(s) processing error");
                // A failed decrypt leaves the encrypted bytes on disk exactly as they were.
                Assert.Equal(sealedBytes, File.ReadAllBytes(file));
            });
        }

        [Fact]
        public void WithTheAddedExtensionTheSourceMakesWayAndDecryptingRestoresTheName()
        {
            Ui.Run((form, driver) =>
            {
                // AppSettings.Default is shared by every test, which is why finally turns the
                // option off again.
                AppSettings.Default.IsAddEncExt = true;
                try
                {
                    string folder = Ui.NewFolder();
                    string file = Write(folder, "plain.txt");
                    driver.Password("ext");
                    Drop(form, file);
                    driver.WaitForMessage("1 file(s) processed.");
                    // The original file has gone and only the renamed encrypted file is left, and
                    // its path begins with the original path.
                    string sealedFile = Directory.GetFiles(folder).Single();
                    Assert.NotEqual(file, sealedFile);
                    Assert.StartsWith(file, sealedFile);

                    driver.Messages.Clear();
                    driver.FileToOpen = sealedFile;
                    driver.Password("ext");
                    DialogDriver.Click(form, "decryptFileToolStripMenuItem");
                    driver.WaitForMessage("1 file(s) processed.");
                    // After decrypting, the folder again holds only the original name.
                    Assert.Equal(new[] { file }, Directory.GetFiles(folder));
                    Assert.Equal("the words of plain.txt", File.ReadAllText(file));

                    // a file sealed before the option was on keeps its name and is not deleted
                    driver.Messages.Clear();
                    Encryptor.EncryptFile(file, "ext");
                    driver.FileToOpen = file;
                    driver.Password("ext");
                    DialogDriver.Click(form, "decryptFileToolStripMenuItem");
                    driver.WaitForMessage("1 file(s) processed.");
                    Assert.Equal("the words of plain.txt", File.ReadAllText(file));
                }
                finally
                {
                    AppSettings.Default.IsAddEncExt = false;
                }
            });
        }
    }
}
