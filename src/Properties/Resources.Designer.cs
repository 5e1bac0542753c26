namespace AutoUpdater.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    var temp = new ResourceManager("AutoUpdater.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static Bitmap AboutIcon
        {
            get { return (Bitmap)ResourceManager.GetObject("AboutIcon", resourceCulture); }
        }

        public static Bitmap AboutImage
        {
            get { return (Bitmap)ResourceManager.GetObject("AboutImage", resourceCulture); }
        }

        public static string AboutTitle
        {
            get { return ResourceManager.GetString("AboutTitle", resourceCulture); }
        }

        public static string AvailableUpdatesMessage
        {
            get { return ResourceManager.GetString("AvailableUpdatesMessage", resourceCulture); }
        }

        public static string AvailableUpdatesTitle
        {
            get { return ResourceManager.GetString("AvailableUpdatesTitle", resourceCulture); }
        }

        public static string CantAddToAutorunMessage
        {
            get { return ResourceManager.GetString("CantAddToAutorunMessage", resourceCulture); }
        }

        public static Bitmap CheckIcon
        {
            get { return (Bitmap)ResourceManager.GetObject("CheckIcon", resourceCulture); }
        }

        public static string CheckTitle
        {
            get { return ResourceManager.GetString("CheckTitle", resourceCulture); }
        }

        public static string ConnectionErrorTitle
        {
            get { return ResourceManager.GetString("ConnectionErrorTitle", resourceCulture); }
        }

        public static string ErrorTitle
        {
            get { return ResourceManager.GetString("ErrorTitle", resourceCulture); }
        }

        public static Bitmap ExitIcon
        {
            get { return (Bitmap)ResourceManager.GetObject("ExitIcon", resourceCulture); }
        }

        public static string ExitTitle
        {
            get { return ResourceManager.GetString("ExitTitle", resourceCulture); }
        }

        public static string LoadOnStartupTipMessage
        {
            get { return ResourceManager.GetString("LoadOnStartupTipMessage", resourceCulture); }
        }

        public static string LoadOnStartupTitle
        {
            get { return ResourceManager.GetString("LoadOnStartupTitle", resourceCulture); }
        }

        public static Icon MainIcon
        {
            get { return (Icon)ResourceManager.GetObject("MainIcon", resourceCulture); }
        }

        public static string PeriodicallyCheckTipMessage
        {
            get { return ResourceManager.GetString("PeriodicallyCheckTipMessage", resourceCulture); }
        }

        public static string PeriodicallyCheckTitle
        {
            get { return ResourceManager.GetString("PeriodicallyCheckTitle", resourceCulture); }
        }

        public static string PortalLinkTitle
        {
            get { return ResourceManager.GetString("PortalLinkTitle", resourceCulture); }
        }

        public static string ProgramAlreadyStartedMessage
        {
            get { return ResourceManager.GetString("ProgramAlreadyStartedMessage", resourceCulture); }
        }

        public static string ProgramName
        {
            get { return ResourceManager.GetString("ProgramName", resourceCulture); }
        }

        public static string RegistryErrorTitle
        {
            get { return ResourceManager.GetString("RegistryErrorTitle", resourceCulture); }
        }

        public static string ServerUpdaterUrl
        {
            get { return ResourceManager.GetString("ServerUpdaterUrl", resourceCulture); }
        }

        public static Bitmap SettingsIcon
        {
            get { return (Bitmap)ResourceManager.GetObject("SettingsIcon", resourceCulture); }
        }

        public static string SettingsTitle
        {
            get { return ResourceManager.GetString("SettingsTitle", resourceCulture); }
        }

        public static Bitmap SiteIcon
        {
            get { return (Bitmap)ResourceManager.GetObject("SiteIcon", resourceCulture); }
        }

        public static string SiteMainUrl
        {
            get { return ResourceManager.GetString("SiteMainUrl", resourceCulture); }
        }

        public static string StartMessage
        {
            get { return ResourceManager.GetString("StartMessage", resourceCulture); }
        }

        public static string StartPeriodicallyCheckMessage
        {
            get { return ResourceManager.GetString("StartPeriodicallyCheckMessage", resourceCulture); }
        }

        public static string UrlNotFoundConnectionErrorMessage
        {
            get { return ResourceManager.GetString("UrlNotFoundConnectionErrorMessage", resourceCulture); }
        }

        public static string WorkingMessage
        {
            get { return ResourceManager.GetString("WorkingMessage", resourceCulture); }
        }
    }
}
