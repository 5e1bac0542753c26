using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using AutoUpdater.Library.Settings;
using AutoUpdater.Models;
using AutoUpdater.Properties;
using AutoUpdater.Views;

using Microsoft.Win32;

using Xunit;

namespace AutoUpdater.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreSavedAppliedAndShownAfterARestart()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            bool[] shown = null;
            try
            {
                Tray.Run(() =>
                {
                    Tray.Dialog<SettingsForm>(Resources.SettingsTitle, form => Choose(form, true).AcceptButton.PerformClick());
                    Tray.WaitFor(() => Tray.Window(Resources.StartPeriodicallyCheckMessage) != null, "the periodic check's message");
                });
                Assert.Equal(Application.ExecutablePath, Autorun());
                var saved = new SettingsConfigurator().GetSettings();
                Assert.True(saved.PeriodicallyCheck && saved.LoadOnStartup);

                var file = File.ReadAllText(config);
                Tray.Run(() =>
                {
                    Tray.Dialog<SettingsForm>(Resources.SettingsTitle, form =>
                    {
                        shown = new[] { Box(form, "cbPeriodicallyCheck").Checked, Box(form, "cbLoadOnStartup").Checked };
                        Choose(form, false).CancelButton.PerformClick();
                    });
                    Assert.Equal(file, File.ReadAllText(config));

                    Tray.Dialog<SettingsForm>(Resources.SettingsTitle, form => Choose(form, false).AcceptButton.PerformClick());
                });
                Assert.Equal(new[] { true, true }, shown);
                Assert.Null(Autorun());
                saved = new SettingsConfigurator().GetSettings();
                Assert.False(saved.PeriodicallyCheck || saved.LoadOnStartup);
            }
            finally
            {
                new SettingsConfigurator().SaveSettings(new Settings());
            }
        }

        [Fact]
        public void AboutShowsItsImageNameAndVersion()
        {
            string caption = null, text = null;
            Image image = null;
            Tray.Run(() =>
            {
                Tray.Dialog<AboutForm>(Resources.AboutTitle, form =>
                {
                    caption = form.Text;
                    image = form.Controls.OfType<PictureBox>().Single().Image;
                    text = form.Controls.OfType<Label>().Single().Text;
                    form.AcceptButton.PerformClick();
                });
            });
            Assert.Equal(Resources.AboutTitle, caption);
            Assert.Equal(Resources.AboutImage.Size, image.Size);
            var version = typeof(AboutForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(Resources.ProgramName + "\n" + version, text);
        }

        private static CheckBox Box(Form form, string name)
        {
            return (CheckBox)form.Controls.Find(name, true).Single();
        }

        private static Form Choose(Form form, bool on)
        {
            Box(form, "cbPeriodicallyCheck").Checked = on;
            Box(form, "cbLoadOnStartup").Checked = on;
            return form;
        }

        private static string Autorun()
        {
            using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                var product = typeof(AboutForm).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
                return run == null ? null : (string)run.GetValue(product);
            }
        }
    }
}
