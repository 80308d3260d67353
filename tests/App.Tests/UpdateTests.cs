/*
 * Exercises the update menu commands against an UpdateSite and checks the messages the driver
 * records. The first test moves the site through a version equal to the program's own, a feed the
 * program rejects, a newer tag whose setup is missing, a newer tag with a setup, and finally a
 * closed site. The second test downloads the mobile setup to the path the driver hands the save
 * dialog.
 */
using System;
using System.IO;
using App.Resources;
using Xunit;

namespace App.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void CheckForUpdatesTellsEachAnswerOfTheSiteAndDownloadsANewerSetup()
        {
            Ui.Run((form, driver) =>
            {
                string version = AppServices.GetVersion();
                using (UpdateSite site = new UpdateSite())
                {
                    // Release version and tag both equal the program's own version, which must
                    // yield "No updates available".
                    site.Files["/AutoupdateURL"] = UpdateSite.Versions(version, version);
                    DialogDriver.Click(form, "checkForUpdatesToolStripMenuItem");
                    driver.WaitForMessage("No updates available");

                    // A release version below its tag is expected to be reported as unusable
                    // version information.
                    site.Files["/AutoupdateURL"] = UpdateSite.Versions("0.9.0.0", "1.0.0.0");
                    DialogDriver.Click(form, "checkForUpdatesToolStripMenuItem");
                    driver.WaitFor(() => driver.Messages.Contains("Cannot get version information"));

                    // A newer tag while "/setup" isn't in Files yet, so the download gets a 404
                    // and must not report completion.
                    site.Files["/AutoupdateURL"] = UpdateSite.Versions(version, "9.0.0.0");
                    DialogDriver.Click(form, "checkForUpdatesToolStripMenuItem");
                    driver.WaitForMessage("An error was occurred while updating");
                    Assert.DoesNotContain("Download completed.", driver.Messages);

                    // Clearing lets the waits below match only messages from this round.
                    driver.Messages.Clear();
                    string setup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppSettings.Default.SetupFileName);
                    // Any earlier setup file is deleted so the content check proves this download
                    // wrote it.
                    File.Delete(setup);
                    site.Files["/setup"] = "the newer setup";
                    DialogDriver.Click(form, "checkForUpdatesToolStripMenuItem");
                    driver.WaitForMessage("Found a newer version: 9.0.0.0");
                    driver.WaitForMessage("Download completed.");
                    // An error message still follows the finished download; the file content check
                    // below depends only on the download.
                    driver.WaitForMessage("An error was occurred while updating");
                    Assert.Equal("the newer setup", File.ReadAllText(setup));
                }
                // The site is disposed and its listener closed, so this check must fail to connect
                // while the form stays open.
                DialogDriver.Click(form, "checkForUpdatesToolStripMenuItem");
                driver.WaitForMessage("Cannot get version information: ");
                Assert.False(form.IsDisposed);
            });
        }

        [Fact]
        public void GetSetupForMobileDownloadsItWhereTheUserSays()
        {
            Ui.Run((form, driver) =>
            {
                using (UpdateSite site = new UpdateSite())
                {
                    site.Files["/MobileSetupURL"] = "the mobile setup";
                    driver.FileToSave = Path.Combine(Ui.NewFolder(), "mobile.cab");
                    DialogDriver.Click(form, "getSetupForMobileToolStripMenuItem");
                    driver.WaitForMessage("Download completed.");
                    // Exactly two messages, in order: the save prompt, then completion.
                    Assert.Equal(new[] { "Save Getting Setup For Mobile?", "Download completed." }, driver.Messages);
                    Assert.Equal("the mobile setup", File.ReadAllText(driver.FileToSave));
                }
            });
        }
    }
}
