namespace CefGtaLauncher.Properties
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
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string fivemlokasyon
        {
            get { return ((string)(this["fivemlokasyon"])); }
            set { this["fivemlokasyon"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string gtalokasyon
        {
            get { return ((string)(this["gtalokasyon"])); }
            set { this["gtalokasyon"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string steamloc
        {
            get { return ((string)(this["steamloc"])); }
            set { this["steamloc"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string redmlokasyon
        {
            get { return ((string)(this["redmlokasyon"])); }
            set { this["redmlokasyon"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string rdr2lokasyon
        {
            get { return ((string)(this["rdr2lokasyon"])); }
            set { this["rdr2lokasyon"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtsteamid
        {
            get { return ((string)(this["txtsteamid"])); }
            set { this["txtsteamid"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string steamimage
        {
            get { return ((string)(this["steamimage"])); }
            set { this["steamimage"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string steamname
        {
            get { return ((string)(this["steamname"])); }
            set { this["steamname"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.ipify.org/?format=text")]
        public string ipapi
        {
            get { return ((string)(this["ipapi"])); }
        }
    }
}
