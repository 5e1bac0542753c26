using System.Linq;
using System.Net;
using System.Windows.Forms;

using AutoUpdater.Controllers;
using AutoUpdater.Library.Adapters;
using AutoUpdater.Library.Settings;
using AutoUpdater.Models;
using AutoUpdater.Properties;
using AutoUpdater.Views;

using Xunit;

namespace AutoUpdater.Tests
{
    public class CheckTests
    {
        [Fact]
        public void CheckAndDoubleClickOpenThePageOfTheOlderSoftware()
        {
            using (new UpdateServer())
            using (new InstalledSoftware().Add("7-Zip", "9.20").Add("VLC media player", "3.0.21").Add(null, "1.0"))
            {
                Opener.Clear();
                Tray.Run(() =>
                {
                    Tray.ClickMenu(Resources.CheckTitle);
                    Tray.WaitFor(() => Opener.Opened().Length == 1, "the page of updates");
                    Tray.Raise(Tray.Field("_sysTrayIcon"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                    Tray.WaitFor(() => Opener.Opened().Length == 2, "the page after a double click");
                });

                var opened = Opener.Opened();
                Assert.Equal(opened[0], opened[1]);
                var page = new WebClient().DownloadString(opened[0]);
                Assert.Contains("<td>7-Zip</td><td>9.20</td><td>24.08</td>", page);
                Assert.DoesNotContain("VLC", page);
            }
        }

        [Fact]
        public void VersionsAreComparedByTheirNumbers()
        {
            using (new UpdateServer())
            using (var software = new InstalledSoftware().Add("Notepad++", "8.10").Add("VLC media player", "3.0.21.0"))
            using (var check = new CheckController(null, new RegistryAdapter(), new SettingsConfigurator()))
            {
                // 8.10 is newer than 8.7.4, and a trailing .0 is the same version: nothing is older.
                Assert.Equal(string.Empty, check.Check());

                software.Add("Mozilla Firefox", "128.5").Add("7-Zip", "9.20");
                var url = check.Check();
                Assert.StartsWith("http://localhost:8642/updates?", url);
                Assert.Equal(
                    new[] { "7-Zip=9.20", "Mozilla+Firefox=128.5" },
                    url.Split('?')[1].Split('&').OrderBy(pair => pair));
            }
        }

        [Fact]
        public void UnreachableServerShowsTheConnectionError()
        {
            Tray.Run(() =>
            {
                Tray.ClickMenu(Resources.CheckTitle);
                Tray.WaitFor(() => Tray.Window(Resources.UrlNotFoundConnectionErrorMessage) != null, "the connection error");
            });
        }

        [Fact]
        public void PeriodicCheckShowsTheUpdatesBalloonWhoseClickOpensThePage()
        {
            using (new UpdateServer())
            using (new InstalledSoftware().Add("7-Zip", "9.20"))
            {
                // A day has passed since the last check.
                new SettingsConfigurator().LastUpdate = 0;
                Opener.Clear();
                try
                {
                    Tray.Run(() =>
                    {
                        Tray.Dialog<SettingsForm>(Resources.SettingsTitle, form =>
                        {
                            ((CheckBox)form.Controls.Find("cbPeriodicallyCheck", true).Single()).Checked = true;
                            form.AcceptButton.PerformClick();
                        });
                        Tray.WaitFor(() => Tray.Window(Resources.AvailableUpdatesMessage) != null, "the updates balloon");
                        Tray.Raise(Tray.Window(Resources.AvailableUpdatesMessage), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                        Tray.WaitFor(() => Opener.Opened().Length > 0, "the page of updates");
                    });
                }
                finally
                {
                    new SettingsConfigurator().SaveSettings(new Settings());
                }

                Assert.Equal(new[] { "http://localhost:8642/updates?7-Zip=9.20" }, Opener.Opened());
            }
        }
    }
}
