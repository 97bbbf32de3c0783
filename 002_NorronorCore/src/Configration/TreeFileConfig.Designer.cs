namespace Norronor.Core.Configration {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class TreeFileConfig : global::System.Configuration.ApplicationSettingsBase {
        
        private static TreeFileConfig defaultInstance = ((TreeFileConfig)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TreeFileConfig())));
        
        public static TreeFileConfig Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TreeName {
            get {
                return ((string)(this["TreeName"]));
            }
            set {
                this["TreeName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TreeVersion {
            get {
                return ((string)(this["TreeVersion"]));
            }
            set {
                this["TreeVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TypeTreeVersion {
            get {
                return ((string)(this["TypeTreeVersion"]));
            }
            set {
                this["TypeTreeVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TypeTreeName {
            get {
                return ((string)(this["TypeTreeName"]));
            }
            set {
                this["TypeTreeName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HeaderVersion {
            get {
                return ((string)(this["HeaderVersion"]));
            }
            set {
                this["HeaderVersion"] = value;
            }
        }
    }
}
