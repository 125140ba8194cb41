namespace PLC {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator"+
        "", "16.2.0.0")]
    internal sealed partial class PLCSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static PLCSettings defaultInstance = ((PLCSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new PLCSettings())));
        
        public static PLCSettings Default {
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
