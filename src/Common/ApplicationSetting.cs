using Contract.Common;

namespace Ixtelin.Welbevia.Common
{
    /// <summary>
    /// Settings that the host program sets for the whole application: the UI culture and the
    /// receiver that is selected.
    /// </summary>
    public class ApplicationSetting
    {
        #region "Veriables"

        private static readonly ApplicationSetting applicationSetting = new ApplicationSetting();

        #endregion

        #region "Properties"

        /// <summary>
        /// Culture name of the UI, for example "zh-CHS".
        /// </summary>
        public string CurrentCulture { get; set; }

        /// <summary>
        /// The receiver that the host has selected; requests to the device service are made for it.
        /// </summary>
        public Device CurrentDevice { get; set; }

        #endregion

        #region "Constructor"

        private ApplicationSetting()
        {
        }

        /// <summary>
        /// The one settings instance of the application.
        /// </summary>
        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return applicationSetting;
        }

        #endregion
    }
}
