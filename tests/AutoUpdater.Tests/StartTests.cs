using System.Threading;
using System.Windows.Forms;

using AutoUpdater.Properties;

using Xunit;

namespace AutoUpdater.Tests
{
    public class StartTests
    {
        [Fact]
        public void GoOpensThePortal()
        {
            Opener.Clear();
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-go" } });
            Tray.WaitFor(() => Opener.Opened().Length > 0, "the portal");
            Assert.Equal(new[] { Resources.SiteMainUrl }, Opener.Opened());
        }

        [Fact]
        public void StartShowsTheTrayWhosePortalItemOpensThePortal()
        {
            Opener.Clear();
            NotifyIcon icon = null;
            Tray.Run(
                () =>
                {
                    icon = (NotifyIcon)Tray.Field("_sysTrayIcon");
                    Assert.True(icon.Visible);
                    Tray.WaitFor(() => Tray.Window(Resources.StartMessage) != null, "the start balloon");

                    // A left click waits for a double click, then leaves the menu to the right click on Mono.
                    Tray.Raise(icon, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Thread.Sleep(2 * SystemInformation.DoubleClickTime);
                    Tray.ClickMenu(Resources.PortalLinkTitle);
                    Tray.WaitFor(() => Opener.Opened().Length > 0, "the portal");
                },
                () => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            Assert.Equal(new[] { Resources.SiteMainUrl }, Opener.Opened());
        }
    }
}
