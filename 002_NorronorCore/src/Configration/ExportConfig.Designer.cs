namespace Norronor.Core.Configration
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed partial class ExportConfig : global::System.Configuration.ApplicationSettingsBase {
        
        private static ExportConfig defaultInstance = ((ExportConfig)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ExportConfig())));
        
        public static ExportConfig Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExportPath {
            get {
                return ((string)(this["ExportPath"]));
            }
            set {
                this["ExportPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoUpdateExportFile {
            get {
                return ((bool)(this["AutoUpdateExportFile"]));
            }
            set {
                this["AutoUpdateExportFile"] = value;
            }
        }
    }
}
