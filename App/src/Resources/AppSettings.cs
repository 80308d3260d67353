#pragma warning disable 1591

namespace App.Resources
{
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so settings can be read and written from more than one
        /// thread without racing on the store.
        /// </summary>
        private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings())));
        
        /// <summary>
        /// Every caller shares this one instance, so a value set anywhere is seen everywhere at
        /// once.
        /// </summary>
        public static AppSettings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Caption of every message box and title of the tray icon and its balloon tips.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Contoso DataProtect")]
        public string AppTitle {
            get {
                return ((string)(this["AppTitle"]));
            }
        }

        /// <summary>
        /// Address that ShowHelpForm hands to Process.Start to open help.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example/dataprotect_desktop.html")]
        public string AppURL {
            get {
                return ((string)(this["AppURL"]));
            }
        }

        /// <summary>
        /// Like every application-scoped entry it has only a getter; its value can change only in
        /// the configuration file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("info@contoso.example")]
        public string AppEmail {
            get {
                return ((string)(this["AppEmail"]));
            }
        }

        /// <summary>
        /// Each indexer key must match its property's name, or the lookup fails at run time; keep
        /// both in step when renaming.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example")]
        public string CompanyURL {
            get {
                return ((string)(this["CompanyURL"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example/dataprotect_mobile.html")]
        public string MobileURL {
            get {
                return ((string)(this["MobileURL"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example/files/DataProtect_Demo.CAB")]
        public string MobileSetupURL {
            get {
                return ((string)(this["MobileSetupURL"]));
            }
        }

        /// <summary>
        /// User-scoped: setters change the in-memory value for this user, which is kept across runs
        /// only once Save is called.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsWordWrap {
            get {
                return ((bool)(this["IsWordWrap"]));
            }
            set {
                this["IsWordWrap"] = value;
            }
        }

        /// <summary>
        /// Stored as HorizontalAlignment; the default text is parsed by enum name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Left")]
        public global::System.Windows.Forms.HorizontalAlignment TextAlignment {
            get {
                return ((global::System.Windows.Forms.HorizontalAlignment)(this["TextAlignment"]));
            }
            set {
                this["TextAlignment"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowProgressBar {
            get {
                return ((bool)(this["ShowProgressBar"]));
            }
            set {
                this["ShowProgressBar"] = value;
            }
        }

        /// <summary>
        /// Per-user switch that defaults to on, given as the text "True" and converted to bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsAutoUpdate {
            get {
                return ((bool)(this["IsAutoUpdate"]));
            }
            set {
                this["IsAutoUpdate"] = value;
            }
        }

        /// <summary>
        /// Off by default, so by default FileNamer leaves names unchanged and FinalizeFile deletes
        /// nothing. Turning it on makes encryption write a new file and remove the original.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAddEncExt {
            get {
                return ((bool)(this["IsAddEncExt"]));
            }
            set {
                this["IsAddEncExt"] = value;
            }
        }

        /// <summary>
        /// Start folder of PickFolder's dialog; PickFolder writes the user's last choice back here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EncryptRootFolder {
            get {
                return ((string)(this["EncryptRootFolder"]));
            }
            set {
                this["EncryptRootFolder"] = value;
            }
        }

        /// <summary>
        /// Application-scoped address, the same for all users at run time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example/files/DataProtectSetup.msi")]
        public string SetupURL {
            get {
                return ((string)(this["SetupURL"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.contoso.example/autoupdate/Versions_Desktop.xml")]
        public string AutoupdateURL {
            get {
                return ((string)(this["AutoupdateURL"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsWizard {
            get {
                return ((bool)(this["IsWizard"]));
            }
            set {
                this["IsWizard"] = value;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DataProtectSetup.msi")]
        public string SetupFileName {
            get {
                return ((string)(this["SetupFileName"]));
            }
        }
    }
}

#pragma warning restore 1591
