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
    }
}
