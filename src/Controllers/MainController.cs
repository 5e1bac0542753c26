namespace AutoUpdater.Controllers
{
    using System;
    using System.Windows.Forms;

    using AutoUpdater.Helpers;
    using AutoUpdater.Library.Adapters;
    using AutoUpdater.Library.Interfaces;
    using AutoUpdater.Library.Settings;
    using AutoUpdater.Properties;
    using AutoUpdater.Views;

    /// <summary>
    /// Main controller.
    /// </summary>
    public sealed class MainController : IDisposable
    {
        /// <summary>
        /// Registry.
        /// </summary>
        private static IRegistry _registry;

        /// <summary>
        /// Settings.
        /// </summary>
        private SettingsConfigurator _settingsConfigurator;

        /// <summary>
        /// About controller.
        /// </summary>
        private AboutController _aboutController;

        /// <summary>
        /// Settings controller.
        /// </summary>
        private SettingsController _settingsController;

        /// <summary>
        /// Check controller.
        /// </summary>
        private CheckController _checkController;

        /// <summary>
        /// Main form.
        /// </summary>
        private MainForm _mainForm;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainController()
        {
            // Initialization errors go through ExceptionHelper instead of escaping the
            // constructor.
            ExceptionHelper.DoSafeMethod(this, Initialize);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // init
            _registry = new RegistryAdapter();

            // settings
            _settingsConfigurator = new SettingsConfigurator();

            // controllers
            _aboutController = new AboutController();
            // The check controller gets this controller so it can show messages through it.
            _checkController = new CheckController(this, _registry, _settingsConfigurator);
            _settingsController = new SettingsController(
                _settingsConfigurator,
                DoBySettings);
        }

        /// <summary>
        /// Do something via settings.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void DoBySettings(object sender, EventArgs<AutoUpdater.Models.Settings> e)
        {
            // Periodic checking is applied before autorun, so it takes effect even if the registry
            // write fails.
            _checkController.PeriodicallyCheck(e.Data.PeriodicallyCheck);
            // SetAutorun returns false when the Run key cannot be opened or written.
            if (!_registry.SetAutorun(e.Data.LoadOnStartup))
            {
                // Failing to change autorun is reported but does not undo the other settings.
                ShowMessage(
                    Resources.ErrorTitle, 
                    Resources.CantAddToAutorunMessage, 
                    ToolTipIcon.Error);
            }
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // The form is created only here; until then ShowMessage falls back to a message box.
            _mainForm = new MainForm(this);
            // Blocks until Application.Exit, after which Program disposes this controller.
            Application.Run(_mainForm);
        }

        /// <summary>
        /// Exit.
        /// </summary>
        public void Exit()
        {
            Application.Exit();
        }

        /// <summary>
        /// Show settings.
        /// </summary>
        public void ShowSettings()
        {
            ExceptionHelper.DoSafeMethod(
                this, 
                _settingsController.Execute);
        }

        /// <summary>
        /// Show about.
        /// </summary>
        public void ShowAbout()
        {
            ExceptionHelper.DoSafeMethod(
                this, 
                _aboutController.Execute);
        }

        /// <summary>
        /// Check.
        /// </summary>
        public void Check()
        {
            // A new helper is created for each check.
            var exceptionHelper = new ExceptionHelper();
            exceptionHelper.DoAsyncSafeMethod(
                this, 
                _checkController.Execute);
        }

        /// <summary>
        /// Run periodically check.
        /// </summary>
        public void PeriodicallyCheck()
        {
            ExceptionHelper.DoSafeMethod(this, PeriodicallyCheckSafe);
        }

        /// <summary>
        /// Показать мессадж.
        /// </summary>
        /// <param name="title">The заголовок.</param>
        /// <param name="message">The текст.</param>
        /// <param name="info">The info.</param>
        public void ShowMessage(string title, string message, ToolTipIcon info)
        {
            // Before Execute creates the form there is no tray icon, so a modal message box is
            // used.
            if (_mainForm == null)
            {
                // Info and None map to Asterisk; only Error and Warning change the icon.
                MessageBoxIcon icon = MessageBoxIcon.Asterisk;
                switch (info)
                {
                    case ToolTipIcon.Error:
                        icon = MessageBoxIcon.Hand;
                        break;
                    case ToolTipIcon.Warning:
                        icon = MessageBoxIcon.Exclamation;
                        break;
                }

                MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
            }
            else if (_mainForm.InvokeRequired)
            {
                // The async check calls from a worker thread; Mono shows a balloon only from the
                // thread of the tray's message loop.
                _mainForm.BeginInvoke(new Action(() => _mainForm.ShowMessage(title, message, info)));
            }
            else
            {
                _mainForm.ShowMessage(title, message, info);    
            }
        }

        /// <cref>IDisposable.Dispose</cref>
        public void Dispose()
        {
            // Every field is checked for null, since Initialize may have failed partway.
            if (_aboutController != null)
            {
                _aboutController.Dispose();
            }

            if (_checkController != null)
            {
                _checkController.Dispose();
            }

            if (_settingsController != null)
            {
                _settingsController.Dispose();
            }

            if (_mainForm != null)
            {
                _mainForm.Dispose();
            }
        }

        /// <summary>
        /// Start site.
        /// </summary>
        public void OpenPortal()
        {
            ExceptionHelper.DoSafeMethod(this, OpenPortalSafe);
        }

        /// <summary>
        /// Periodically check safe version.
        /// </summary>
        private void PeriodicallyCheckSafe()
        {
            // An empty or null URL means no updates, and then no balloon is shown.
            var url = _checkController.Check();
            if (!string.IsNullOrEmpty(url))
            {
                // Relies on _mainForm existing, so this must not run before Execute.
                _mainForm.ShowAvailableUpdatesMessage(url);
            }
        }

        /// <summary>
        /// Open portal safe version.
        /// </summary>
        private static void OpenPortalSafe()
        {
            // The URL passes BrowserHelper's http or https check.
            BrowserHelper.Start(Resources.SiteMainUrl);
        }
    }
}
