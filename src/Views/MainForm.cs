namespace AutoUpdater.Views
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using AutoUpdater.Controllers;
    using AutoUpdater.Helpers;
    using AutoUpdater.Properties;

    /// <summary>
    /// Main form.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Show balloon time, milliseconds.
        /// </summary>
        private const int SHOW_BALOON_TIME = 3000;

        /// <summary>
        /// Main controller.
        /// </summary>
        private readonly MainController _controller;

        /// <summary>
        /// Tray <see cref="NotifyIcon"/>.
        /// </summary>
        private NotifyIcon _sysTrayIcon;

        /// <summary>
        /// Tray <see cref="ContextMenuStrip"/>.
        /// </summary>
        private ContextMenuStrip _sysTrayMenu;

        /// <summary>
        /// Left click detect timer.
        /// </summary>
        private Timer _timerClick;

        /// <summary>
        /// Double click detect timer.
        /// </summary>
        private Timer _timerDoubleClick;

        /// <summary>
        /// Url for update page.
        /// </summary>
        private string _availableUpdatesUrl;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="controller">Main controller.</param>
        public MainForm(MainController controller)
        {
            // The controller must be set before Initialize, because menu and click handlers call
            // it.
            _controller = controller;

            // initialize
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // context menu
            _sysTrayMenu = new ContextMenuStrip();
            // Each menu entry is bound to a handler that forwards to the controller.
            _sysTrayMenu.Items.Add(Resources.CheckTitle, Resources.CheckIcon, OnCheck);
            _sysTrayMenu.Items.Add(Resources.SettingsTitle, Resources.SettingsIcon, OnSettings);
            _sysTrayMenu.Items.Add(Resources.AboutTitle, Resources.AboutIcon, OnAbout);
            // A "-" item is rendered as a separator line in ContextMenuStrip.
            _sysTrayMenu.Items.Add("-");
            _sysTrayMenu.Items.Add(Resources.PortalLinkTitle, Resources.SiteIcon, OnOpenPortal);
            _sysTrayMenu.Items.Add("-");
            _sysTrayMenu.Items.Add(Resources.ExitTitle, Resources.ExitIcon, OnExit);

            // notifyIcon
            _sysTrayIcon = new NotifyIcon();
            _sysTrayIcon.Text = Resources.ProgramName;
            _sysTrayIcon.Icon = Resources.MainIcon;
            _sysTrayIcon.ContextMenuStrip = _sysTrayMenu;
            // The icon is shown here, before the form loads, so it is in the tray once the message
            // loop starts.
            _sysTrayIcon.Visible = true;
            _sysTrayIcon.MouseDoubleClick += OnMouseDoubleClick;
            _sysTrayIcon.MouseUp += OnMouseUp;

            // timerClick
            _timerClick = new Timer();
            // Left click waits one system double-click interval before opening the menu, so a
            // double click can cancel it.
            _timerClick.Interval = SystemInformation.DoubleClickTime;
            _timerClick.Tick += OnTimerClickTick;

            // timerDoubleClick
            _timerDoubleClick = new Timer();
            // After a double click this timer blocks the trailing mouse-up for one interval from
            // starting a single-click menu.
            _timerDoubleClick.Interval = SystemInformation.DoubleClickTime;
            _timerDoubleClick.Tick += OnTimerDoubleClickTick;
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="icon">The type.</param>
        public void ShowMessage(string title, string message, ToolTipIcon icon = ToolTipIcon.None)
        {
            // The balloon timeout is SHOW_BALOON_TIME, 3000 ms, though Windows may clamp it.
            _sysTrayIcon.ShowBalloonTip(SHOW_BALOON_TIME, title, message, icon);
        }

        /// <cref>Form.OnLoad</cref>
        protected override void OnLoad(EventArgs e)
        {
            // hide form
            Visible = false;
            // The form stays hidden and off the taskbar; the tray icon is the only interface.
            ShowInTaskbar = false;

            // super
            base.OnLoad(e);

            // show balloon
            ShowMessage(Application.ProductName, Resources.StartMessage, ToolTipIcon.Info);
        }

        /// <summary>
        /// Open portal click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnOpenPortal(object sender, EventArgs e)
        {
            _controller.OpenPortal();
        }

        /// <summary>
        /// About click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnAbout(object sender, EventArgs e)
        {
            _controller.ShowAbout();
        }

        /// <summary>
        /// Settings click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnSettings(object sender, EventArgs e)
        {
            _controller.ShowSettings();
        }

        /// <summary>
        /// Check click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnCheck(object sender, EventArgs e)
        {
            _controller.Check();
        }

        /// <summary>
        /// Exit click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnExit(object sender, EventArgs e)
        {
            // The tray icon is disposed before exiting so it does not linger in the notification
            // area.
            _sysTrayMenu.Dispose();
            _sysTrayIcon.Dispose();
            _controller.Exit();
        }

        /// <summary>
        /// Shows the available updates message.
        /// </summary>
        /// <param name="availableUpdatesUrl">Url for update page.</param>
        public void ShowAvailableUpdatesMessage(string availableUpdatesUrl)
        {
            // The URL is kept in a field because the click handler gets no argument carrying it.
            _availableUpdatesUrl = availableUpdatesUrl;
            // The click handler is attached only for this balloon and removed when it is clicked or
            // closes, so later plain balloons do not open the page.
            _sysTrayIcon.BalloonTipClicked += OpenCheckMessage;
            ShowMessage(
                Resources.AvailableUpdatesTitle,
                Resources.AvailableUpdatesMessage,
                ToolTipIcon.Info);
            // Hooked after showing; the click and close handlers remove both handlers so repeated
            // calls do not stack them.
            _sysTrayIcon.BalloonTipClosed += RemoveBalloonHandler;
        }

        /// <summary>
        /// Remove balloon handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Value.</param>
        private void RemoveBalloonHandler(object sender, EventArgs eventArgs)
        {
            // Both handlers are detached together so the next update message starts clean.
            _sysTrayIcon.BalloonTipClicked -= OpenCheckMessage;
            _sysTrayIcon.BalloonTipClosed -= RemoveBalloonHandler;
        }

        /// <summary>
        /// Open update page.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Value.</param>
        private void OpenCheckMessage(object sender, EventArgs eventArgs)
        {
            // A clicked balloon raises no closed event, so the handlers are removed here too.
            RemoveBalloonHandler(sender, eventArgs);
            // Opens on a separate thread via BrowserHelper, which skips anything that is not an
            // http or https URL.
            BrowserHelper.Start(_availableUpdatesUrl);
        }

        /// <summary>
        /// OnTimerDoubleClickTick.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnTimerDoubleClickTick(object sender, EventArgs e)
        {
            // Ends the window during which mouse-up is ignored after a double click.
            _timerDoubleClick.Stop();
        }

        /// <summary>
        /// OnTimerClick.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Arguments.</param>
        private void OnTimerClickTick(object sender, EventArgs eventArgs)
        {
            // ShowContextMenu is a non-public NotifyIcon method reached by reflection so a left
            // click opens the same menu as a right click.
            var method = typeof(NotifyIcon).GetMethod(
                "ShowContextMenu",
                BindingFlags.Instance | BindingFlags.NonPublic);
            // Mono's NotifyIcon has no such method; there the right click opens the menu.
            if (method != null)
            {
                method.Invoke(_sysTrayIcon, null);
            }

            // Stopping here makes the menu appear once per single click, not on every tick.
            _timerClick.Stop();
        }

        /// <summary>
        /// Tray mouse up.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnMouseUp(object sender, MouseEventArgs args)
        {
            // Right click opens the menu through NotifyIcon itself, and a mouse-up right after a
            // double click must not open it again.
            if (args.Button == MouseButtons.Right || _timerDoubleClick.Enabled)
            {
                return;
            }

            // Only starts the wait; the menu opens in OnTimerClickTick unless a double click stops
            // it first.
            _timerClick.Start();
        }

        /// <summary>
        /// Tray mouse double click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnMouseDoubleClick(object sender, MouseEventArgs args)
        {
            // A right double click does nothing, so only a left double click starts a check.
            if (args.Button == MouseButtons.Right)
            {
                return;
            }

            // Stopping the click timer cancels the menu scheduled by the first click of the pair.
            _timerClick.Stop();
            _timerDoubleClick.Start();

            // The check runs asynchronously, so the tray stays responsive.
            _controller.Check();
        }
    }
}
