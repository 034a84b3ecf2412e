namespace DesktopDialing.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableLog
        {
            get { return ((bool)(this["EnableLog"])); }
            set { this["EnableLog"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogLocal
        {
            get { return ((bool)(this["LogLocal"])); }
            set { this["LogLocal"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogTcp
        {
            get { return ((bool)(this["LogTcp"])); }
            set { this["LogTcp"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MigrateSettings
        {
            get { return ((bool)(this["MigrateSettings"])); }
            set { this["MigrateSettings"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoUpdate
        {
            get { return ((bool)(this["AutoUpdate"])); }
            set { this["AutoUpdate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InterceptKey
        {
            get { return ((bool)(this["InterceptKey"])); }
            set { this["InterceptKey"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InterceptAlt
        {
            get { return ((bool)(this["InterceptAlt"])); }
            set { this["InterceptAlt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InterceptMouse
        {
            get { return ((bool)(this["InterceptMouse"])); }
            set { this["InterceptMouse"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SendKeyAfter
        {
            get { return ((bool)(this["SendKeyAfter"])); }
            set { this["SendKeyAfter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool KeyToggle
        {
            get { return ((bool)(this["KeyToggle"])); }
            set { this["KeyToggle"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogPath
        {
            get { return ((string)(this["LogPath"])); }
            set { this["LogPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Message")]
        public string LogLevel
        {
            get { return ((string)(this["LogLevel"])); }
            set { this["LogLevel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Message")]
        public string DefaultLogLevel
        {
            get { return ((string)(this["DefaultLogLevel"])); }
            set { this["DefaultLogLevel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NextGenIpAddress
        {
            get { return ((string)(this["NextGenIpAddress"])); }
            set { this["NextGenIpAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int KeyAfterDelay
        {
            get { return ((int)(this["KeyAfterDelay"])); }
            set { this["KeyAfterDelay"] = value; }
        }
    }
}
