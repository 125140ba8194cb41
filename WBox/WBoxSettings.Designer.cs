namespace WBox {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class WBoxSettings : global::System.Configuration.ApplicationSettingsBase {
        private static WBoxSettings defaultInstance = ((WBoxSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new WBoxSettings())));

        public static WBoxSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UseAddr {
            get {
                return ((string)(this["UseAddr"]));
            }
            set {
                this["UseAddr"] = value;
            }
        }
    }
}
