#pragma warning disable 1591

namespace WebTube.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("120")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string DownloadRequestTimeoutSecs {
            get {
                return ((string)(this["DownloadRequestTimeoutSecs"]));
            }
            set {
                this["DownloadRequestTimeoutSecs"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ProxyUse {
            get {
                return ((string)(this["ProxyUse"]));
            }
            set {
                this["ProxyUse"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ProxyIP {
            get {
                return ((string)(this["ProxyIP"]));
            }
            set {
                this["ProxyIP"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ProxyPort {
            get {
                return ((string)(this["ProxyPort"]));
            }
            set {
                this["ProxyPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://gdata.youtube.com/feeds/api/users/")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string RSSFeedPrefix {
            get {
                return ((string)(this["RSSFeedPrefix"]));
            }
            set {
                this["RSSFeedPrefix"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\temp")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string DownloadDIR {
            get {
                return ((string)(this["DownloadDIR"]));
            }
            set {
                this["DownloadDIR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("38,37,22,18,45,44,43,35,34,5,17")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string QualityPreference {
            get {
                return ((string)(this["QualityPreference"]));
            }
            set {
                this["QualityPreference"] = value;
            }
        }
    }
}

#pragma warning restore 1591
