namespace AutoUpdater.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;

    using AutoUpdater.Helpers;
    using AutoUpdater.Library.Adapters;
    using AutoUpdater.Library.Interfaces;
    using AutoUpdater.Library.Settings;
    using AutoUpdater.Properties;

    /// <summary>
    /// Check controller.
    /// </summary>
    public sealed class CheckController : IDisposable
    {
        /// <summary>
        /// Timer interval, milliseconds: how often it is looked whether a day has passed.
        /// </summary>
        private const int TIMER_INTERVAL = 10000;

        /// <summary>
        /// Form field that holds the software list as JSON.
        /// </summary>
        private const string SOFTWARE_FIELD = "software";

        /// <summary>
        /// Main controller.
        /// </summary>
        private readonly MainController _mainController;

        /// <summary>
        /// Registry.
        /// </summary>
        private readonly IRegistry _registry;

        /// <summary>
        /// Settings.
        /// </summary>
        private readonly SettingsConfigurator _settingsConfigurator;

        /// <summary>
        /// Periodically check timer.
        /// </summary>
        private readonly Timer _timer;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mainController">Main controller.</param>
        /// <param name="registry">Registry.</param>
        /// <param name="settingsConfigurator">Settings.</param>
        public CheckController(
            MainController mainController,
            IRegistry registry,
            SettingsConfigurator settingsConfigurator)
        {
            _mainController = mainController;
            _registry = registry;
            _settingsConfigurator = settingsConfigurator;

            _timer = new Timer();
            _timer.Interval = TIMER_INTERVAL;
            _timer.Tick += OnTimerTick;
            // The saved setting starts the timer without a message: there is no tray yet.
            _timer.Enabled = settingsConfigurator.GetSettings().PeriodicallyCheck;
        }

        /// <summary>
        /// Sends the installed software to the update server.
        /// </summary>
        /// <returns>URL of the page of updates, or empty when nothing is newer.</returns>
        public string Check()
        {
            var softwares = new List<ISoftware>();
            AddSoftwares(softwares, _registry.GetLocalMachineSoftwareKey());
            AddSoftwares(softwares, _registry.GetCurrentUserSoftwareKey());
            AddSoftwares(softwares, _registry.GetLocalMachineSoftwareX64Key());

            // The time of the check is kept even if it fails, so a dead server is asked once a day.
            _settingsConfigurator.LastUpdate = DateTime.Now.Ticks;

            using (IWebClient client = new WebClientAdapter())
            {
                var values = new NameValueCollection();
                values.Add(SOFTWARE_FIELD, new JavaScriptSerializer().Serialize(softwares));
                return client.UploadValues(values).Trim();
            }
        }

        /// <summary>
        /// Executes this instance: checks and opens the page of updates.
        /// </summary>
        public void Execute()
        {
            _mainController.ShowMessage(Resources.CheckTitle, Resources.WorkingMessage, ToolTipIcon.Info);
            var url = Check();
            if (!string.IsNullOrEmpty(url))
            {
                BrowserHelper.Start(url);
            }
        }

        /// <summary>
        /// Starts or stops the periodically check.
        /// </summary>
        /// <param name="periodicallyCheck">True - start, false - stop.</param>
        public void PeriodicallyCheck(bool periodicallyCheck)
        {
            _timer.Enabled = periodicallyCheck;
            if (periodicallyCheck)
            {
                _mainController.ShowMessage(
                    Application.ProductName,
                    Resources.StartPeriodicallyCheckMessage,
                    ToolTipIcon.Info);
            }
        }

        /// <cref>IDisposable.Dispose</cref>
        public void Dispose()
        {
            _timer.Dispose();
        }

        /// <summary>
        /// Adds the software of the key and closes it.
        /// </summary>
        /// <param name="softwares">Software list.</param>
        /// <param name="key">Uninstall key.</param>
        private static void AddSoftwares(List<ISoftware> softwares, IRegistryKey key)
        {
            using (key)
            {
                // A missing key gives no names.
                var subKeyNames = key.GetSubKeyNames();
                if (subKeyNames == null)
                {
                    return;
                }

                foreach (var subKeyName in subKeyNames)
                {
                    // Entries without DisplayName are not installed software.
                    var software = key.GetSoftware(subKeyName);
                    if (software != null)
                    {
                        softwares.Add(software);
                    }
                }
            }
        }

        /// <summary>
        /// Timer tick: checks once a day has passed since the last check.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (DateTime.Now.Ticks - _settingsConfigurator.LastUpdate >= TimeSpan.TicksPerDay)
            {
                _mainController.PeriodicallyCheck();
            }
        }
    }
}
