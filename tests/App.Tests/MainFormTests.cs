/*
 * Drives the shared main window on the UI thread from Ui.Run, clicking controls by name through
 * DialogDriver and answering the dialogs they open through the driver's queued answers and
 * callbacks. The tests check that view choices persist through AppSettings across an exit and a
 * new start, that the log is saved and cleared, what the about box shows, that settings change
 * only on OK, and how the password dialog validates and rates input. Two helpers search a control
 * tree by type and Text.
 */
using System.IO;
using System.Windows.Forms;
using App.Dialogs;
using App.Resources;
using Xunit;

namespace App.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ViewChoicesAreSavedOnExitAndRestoredOnTheNextStart()
        {
            Ui.Run((form, driver) =>
            {
                Assert.Equal(4, DialogDriver.Get<MenuStrip>(form, "mainMenuStrip").Items.Count);
                Assert.Equal(5, DialogDriver.Get<ToolStrip>(form, "mainToolStrip").Items.Count);
                DialogDriver.Click(form, "leftToolStripMenuItem");
                // The separator is clicked between the two alignment items; the checks after
                // restart still expect only Center checked.
                DialogDriver.Click(form, "viewSeparator1");
                DialogDriver.Click(form, "centerToolStripMenuItem");
                // The wrap and progress states are read before toggling, so the checks after
                // restart expect their opposites whatever earlier runs left saved.
                bool wrap = DialogDriver.Get<TextBox>(form, "logTextBox").WordWrap;
                DialogDriver.Click(form, "wordWrapToolStripMenuItem");
                bool progress = DialogDriver.Get<ProgressBar>(form, "progressBar").Visible;
                DialogDriver.Click(form, "showBottomProgressContextToolStripMenuItem");
                DialogDriver.Click(form, "exitToolStripMenuItem");
                Assert.True(form.IsDisposed);

                // Reload drops in-memory setting values and rereads the stored ones, so the new
                // window can only see what exit actually persisted.
                AppSettings.Default.Reload();
                // Start also replaces Ui's kept main window, so later tests run against this new
                // one.
                MainForm next = Ui.Start(driver);
                TextBox log = DialogDriver.Get<TextBox>(next, "logTextBox");
                Assert.Equal(HorizontalAlignment.Center, log.TextAlign);
                Assert.True(DialogDriver.Get<ToolStripMenuItem>(next, "centerToolStripMenuItem").Checked);
                Assert.False(DialogDriver.Get<ToolStripMenuItem>(next, "leftToolStripMenuItem").Checked);
                Assert.Equal(!wrap, log.WordWrap);
                Assert.Equal(!progress, DialogDriver.Get<ProgressBar>(next, "progressBar").Visible);
                Assert.Equal(!progress, DialogDriver.Get<ToolStripMenuItem>(next, "showBottomProgressToolStripMenuItem").Checked);
            });
        }

        [Fact]
        public void SaveInformationWritesTheLogAndClearLogEmptiesIt()
        {
            Ui.Run((form, driver) =>
            {
                TextBox log = DialogDriver.Get<TextBox>(form, "logTextBox");
                log.Text = "line one\r\nline two";
                // The driver answers the save dialog with this path in a new temp folder.
                driver.FileToSave = Path.Combine(Ui.NewFolder(), "log.txt");
                DialogDriver.Click(form, "saveInformationToolStripMenuItem");
                // Saving is awaited by polling for the file rather than assumed done when the
                // click returns.
                driver.WaitFor(() => File.Exists(driver.FileToSave));
                Assert.Equal("line one\r\nline two", File.ReadAllText(driver.FileToSave));

                DialogDriver.Click(form, "clearLogContextToolStripMenuItem");
                Assert.Equal("", log.Text);
            });
        }

        [Fact]
        public void AboutShowsTheProgramAndSettingsKeepsOnlyWhatOkSaves()
        {
            Ui.Run((form, driver) =>
            {
                string shown = null;
                // The callback gets the next form shown; joining every nested control text lets
                // one Contains check find title, version and email wherever they sit.
                driver.OtherForm = about => { shown = string.Join("|", GetTexts(about)); about.Close(); };
                DialogDriver.Click(form, "aboutToolStripMenuItem");
                Assert.Contains(AppSettings.Default.AppTitle, shown);
                Assert.Contains(AppServices.GetVersion(), shown);
                Assert.Contains(AppSettings.Default.AppEmail, shown);

                // Starting from false means only an OK that saves can make the later check true.
                AppSettings.Default.IsAddEncExt = false;
                // Find without text takes the first check box directly under the dialog; the
                // button is matched by its exact caption.
                driver.OtherForm = options => { Find<CheckBox>(options).Checked = true; Find<Button>(options, "Cancel").PerformClick(); };
                DialogDriver.Click(form, "settingsToolStripMenuItem");
                Assert.False(AppSettings.Default.IsAddEncExt);
                driver.OtherForm = options => { Find<CheckBox>(options).Checked = true; Find<Button>(options, "OK").PerformClick(); };
                DialogDriver.Click(form, "settingsToolStripMenuItem");
                // Reload shows OK wrote the value to storage, not just into memory.
                AppSettings.Default.Reload();
                Assert.True(AppSettings.Default.IsAddEncExt);
                // The setting is put back to false and saved so later runs start from the same
                // state.
                AppSettings.Default.IsAddEncExt = false;
                AppSettings.Default.Save();
            });
        }

        [Fact]
        public void PasswordDialogRefusesAnEmptyOrUnconfirmedPasswordAndRatesIt()
        {
            Ui.Run((form, driver) =>
            {
                PasswordDialog dialog = new PasswordDialog();
                // Two answers are queued: an empty password, then a password with a differing
                // confirmation; the two messages and the Cancel result show both were refused.
                driver.Password("").Password("Secret1", "Secret2");
                Assert.Equal(DialogResult.Cancel, dialog.PromptPassword(true));
                Assert.Equal(new[] { "Password is required", "The password doesn't match with the confirm text" }, driver.Messages);

                TextBox password = DialogDriver.Get<TextBox>(dialog, "txtPassword");
                ProgressBar meter = DialogDriver.Get<ProgressBar>(dialog, "pbPasswordStrenght");
                password.Text = "secret";
                // The meter is read right after each Text change, so the rating must update
                // synchronously; empty text must drop it to zero.
                int weak = meter.Value;
                password.Text = "Secret1!more";
                Assert.True(meter.Value > weak);
                password.Text = "";
                Assert.Equal(0, meter.Value);
            });
        }

        /// <summary>
        /// Yields each child's Text and then, depth first, the texts of its descendants; the
        /// parent's own Text is not included.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<string> GetTexts(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child.Text;
                foreach (string text in GetTexts(child)) yield return text;
            }
        }

        /// <summary>
        /// Looks only at direct children, not nested ones, and returns the first of type T whose
        /// Text equals text, or any T when text is null; null when nothing matches.
        /// </summary>
        internal static T Find<T>(Control parent, string text = null) where T : Control
        {
            foreach (Control child in parent.Controls)
                if (child is T && (text == null || child.Text == text)) return (T)child;
            return null;
        }
    }
}
