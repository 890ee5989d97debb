namespace QuranNavigator {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed partial class QuranSetting : global::System.Configuration.ApplicationSettingsBase {
        
        private static QuranSetting defaultInstance = ((QuranSetting)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new QuranSetting())));
        
        public static QuranSetting Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Style {
            get {
                return ((int)(this["Style"]));
            }
            set {
                this["Style"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Page {
            get {
                return ((int)(this["Page"]));
            }
            set {
                this["Page"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public float zoom {
            get {
                return ((float)(this["zoom"]));
            }
            set {
                this["zoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReciterID {
            get {
                return ((int)(this["ReciterID"]));
            }
            set {
                this["ReciterID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TranslationID {
            get {
                return ((int)(this["TranslationID"]));
            }
            set {
                this["TranslationID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public long TranslationXtra {
            get {
                return ((long)(this["TranslationXtra"]));
            }
            set {
                this["TranslationXtra"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LanguageID {
            get {
                return ((int)(this["LanguageID"]));
            }
            set {
                this["LanguageID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isFirstTime {
            get {
                return ((bool)(this["isFirstTime"]));
            }
            set {
                this["isFirstTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255,255,240:0,0,0:0,128,0:192,0,0:128,0,128:0,0,160:0,96,96:96,160,160:0,64,64\r\n255,255,255:0,0,0:0,0,255:255,0,0:0,128,0:128,64,0:64,64,128:128,128,192:32,32,96\r\n32,32,32:240,240,240:255,200,0:255,96,96:160,200,255:200,255,160:64,64,64:128,128,128:96,96,96")]
        public string ToneString {
            get {
                return ((string)(this["ToneString"]));
            }
            set {
                this["ToneString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255, 255, 240")]
        public global::System.Drawing.Color BackColor {
            get {
                return ((global::System.Drawing.Color)(this["BackColor"]));
            }
            set {
                this["BackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color ForeColor {
            get {
                return ((global::System.Drawing.Color)(this["ForeColor"]));
            }
            set {
                this["ForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public global::System.Drawing.Color MouseOnColor {
            get {
                return ((global::System.Drawing.Color)(this["MouseOnColor"]));
            }
            set {
                this["MouseOnColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192, 0, 0")]
        public global::System.Drawing.Color RecitingColor {
            get {
                return ((global::System.Drawing.Color)(this["RecitingColor"]));
            }
            set {
                this["RecitingColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Purple")]
        public global::System.Drawing.Color SignColor {
            get {
                return ((global::System.Drawing.Color)(this["SignColor"]));
            }
            set {
                this["SignColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 160")]
        public global::System.Drawing.Color AyaColor {
            get {
                return ((global::System.Drawing.Color)(this["AyaColor"]));
            }
            set {
                this["AyaColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 96, 96")]
        public global::System.Drawing.Color TitleBarColor {
            get {
                return ((global::System.Drawing.Color)(this["TitleBarColor"]));
            }
            set {
                this["TitleBarColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("96, 160, 160")]
        public global::System.Drawing.Color BarMoveColor {
            get {
                return ((global::System.Drawing.Color)(this["BarMoveColor"]));
            }
            set {
                this["BarMoveColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 64, 64")]
        public global::System.Drawing.Color BarSelectColor {
            get {
                return ((global::System.Drawing.Color)(this["BarSelectColor"]));
            }
            set {
                this["BarSelectColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color CheckBgColor {
            get {
                return ((global::System.Drawing.Color)(this["CheckBgColor"]));
            }
            set {
                this["CheckBgColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gray")]
        public global::System.Drawing.Color CheckFrameColor {
            get {
                return ((global::System.Drawing.Color)(this["CheckFrameColor"]));
            }
            set {
                this["CheckFrameColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public global::System.Drawing.Color CheckCheckColor {
            get {
                return ((global::System.Drawing.Color)(this["CheckCheckColor"]));
            }
            set {
                this["CheckCheckColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string bookmark {
            get {
                return ((string)(this["bookmark"]));
            }
            set {
                this["bookmark"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string favourite {
            get {
                return ((string)(this["favourite"]));
            }
            set {
                this["favourite"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SerialNumber {
            get {
                return ((string)(this["SerialNumber"]));
            }
            set {
                this["SerialNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActivationNumber {
            get {
                return ((string)(this["ActivationNumber"]));
            }
            set {
                this["ActivationNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ComputerID {
            get {
                return ((string)(this["ComputerID"]));
            }
            set {
                this["ComputerID"] = value;
            }
        }
    }
}
