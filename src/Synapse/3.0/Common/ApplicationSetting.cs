/*
 * Holds settings shared across the process (current device, active profile, brightness flag and
 * culture) on a single instance that is created the first time it is requested.
 */
namespace Ixtelin.Synapse3.Common
{
    using Contract.Common;
    using Ixtelin.Synapse3.Model;

    public class ApplicationSetting
    {
        /// <summary>
        /// Public, so callers can read it directly; it stays null until
        /// GetApplicationSettingInstance first runs, and that method always returns this same
        /// object afterwards.
        /// </summary>
        public static ApplicationSetting _instance;

        public DeviceInfo CurrentDevice { get; set; }
        public Profile ActiveProfile { get; set; }
        public uint IsBrightnessEnables { get; set; }
        public string CurrentCulture { get; set; }

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            if (_instance == null)
            {
                _instance = new ApplicationSetting();
            }
            return _instance;
        }
    }
}
