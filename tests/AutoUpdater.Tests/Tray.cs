using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using AutoUpdater.Controllers;
using AutoUpdater.Views;

using Microsoft.Win32;

using Xunit;

// The tests share the tray's thread state, the registry, the config file and the server's port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoUpdater.Tests
{
    /// <summary>Runs the tray in this process and drives it on its own thread.</summary>
    internal static class Tray
    {
        private const int TIMEOUT = 30000;

        /// <summary>The tray's main form, once its message loop runs.</summary>
        private static MainForm _form;

        /// <summary>Starts the tray as Program.Main does, runs the script, then exits by the menu.</summary>
        public static void Run(Action script)
        {
            Run(script, () =>
            {
                using (var controller = new MainController())
                {
                    controller.Execute();
                }
            });
        }

        /// <summary>Runs main on a new thread, the script on this one once the tray is up, then exits by the menu.</summary>
        public static void Run(Action script, Action main)
        {
            _form = null;
            OnIdle(() => Application.OpenForms.OfType<MainForm>().SingleOrDefault(), form => _form = form);
            var thread = new Thread(() => main());
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            WaitFor(() => _form != null, "the tray");
            try
            {
                script();
            }
            finally
            {
                ClickMenu(Properties.Resources.ExitTitle);
                Assert.True(thread.Join(TIMEOUT), "the tray did not exit");
            }
        }

        /// <summary>Chooses an item of the tray menu; a dialog it opens does not block the caller.</summary>
        public static void ClickMenu(string title)
        {
            var menu = (ContextMenuStrip)Field("_sysTrayMenu");
            _form.BeginInvoke(new Action(menu.Items.Cast<ToolStripItem>().Single(item => item.Text == title).PerformClick));
        }

        /// <summary>A private field of the main form.</summary>
        public static object Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_form);
        }

        /// <summary>Raises a mouse handler of the tray icon or a balloon, as a click would.</summary>
        public static void Raise(object target, string handler, MouseEventArgs e)
        {
            var method = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            _form.BeginInvoke(new Action(() => method.Invoke(target, new object[] { e })));
        }

        /// <summary>Waits until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < TIMEOUT, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>The open window or balloon with this text, or null.</summary>
        public static Form Window(string text)
        {
            return (Form)_form.Invoke(new Func<Form>(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == text)));
        }

        /// <summary>Chooses the menu item, runs drive on the dialog it opens, and waits until that closes.</summary>
        public static void Dialog<T>(string title, Action<T> drive) where T : Form
        {
            var driven = false;
            OnIdle(() => Application.OpenForms.OfType<T>().FirstOrDefault(), form =>
            {
                drive(form);
                driven = true;
            });
            ClickMenu(title);
            WaitFor(() => driven && (bool)_form.Invoke(new Func<bool>(() => !Application.OpenForms.OfType<T>().Any())), "the dialog to close");
        }

        /// <summary>Once the message loop is idle with a window that find returns and its handle, runs use on it there.</summary>
        private static void OnIdle<T>(Func<T> find, Action<T> use) where T : Form
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Mono lists the main form among the open forms before its handle exists.
                var form = find();
                if (form != null && form.IsHandleCreated)
                {
                    Application.Idle -= idle;
                    use(form);
                }
            };
            Application.Idle += idle;
        }
    }

    /// <summary>A stand-in xdg-open first on PATH that writes down the URLs it is given.</summary>
    internal static class Opener
    {
        private static readonly string Log = Path.Combine(Path.GetTempPath(), "autoupdater-opened-" + Process.GetCurrentProcess().Id);

        static Opener()
        {
            var folder = Directory.CreateDirectory(Log + "-bin").FullName;
            var script = Path.Combine(folder, "xdg-open");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> '" + Log + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>Forgets what was opened so far.</summary>
        public static void Clear()
        {
            File.Delete(Log);
        }

        /// <summary>The URLs opened since the last Clear.</summary>
        public static string[] Opened()
        {
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }
    }

    /// <summary>The stand-in update server of stubs/ on the port that ServerUpdaterUrl names.</summary>
    internal sealed class UpdateServer : IDisposable
    {
        private readonly Process _process;

        public UpdateServer()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "update_server.py")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }

            _process = Process.Start(new ProcessStartInfo("python3", Path.Combine(folder, "stubs", "update_server.py")) { UseShellExecute = false });
            var port = new Uri(Properties.Resources.ServerUpdaterUrl).Port;
            Tray.WaitFor(() => Listens(port), "the update server");
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }

        private static bool Listens(int port)
        {
            try
            {
                new TcpClient("localhost", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    /// <summary>Programs written under HKCU's Uninstall key, removed on Dispose.</summary>
    internal sealed class InstalledSoftware : IDisposable
    {
        private const string UNINSTALL = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\autoupdater-test-";

        private int _count;

        /// <summary>Adds a program; a null name leaves DisplayName out.</summary>
        public InstalledSoftware Add(string name, string version)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(UNINSTALL + _count++))
            {
                key.SetValue("DisplayVersion", version);
                if (name != null)
                {
                    key.SetValue("DisplayName", name);
                }
            }

            return this;
        }

        public void Dispose()
        {
            for (var i = 0; i < _count; i++)
            {
                Registry.CurrentUser.DeleteSubKeyTree(UNINSTALL + i);
            }
        }
    }
}
