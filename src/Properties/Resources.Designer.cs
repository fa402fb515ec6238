namespace Tokiroku.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Tokiroku.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string IoErrString1 {
            get {
                return ResourceManager.GetString("IoErrString1");
            }
        }
        
        internal static string CheckInString5 {
            get {
                return ResourceManager.GetString("CheckInString5");
            }
        }
        
        internal static string CheckOutString5 {
            get {
                return ResourceManager.GetString("CheckOutString5");
            }
        }
        
        internal static string CheckedInStateString {
            get {
                return ResourceManager.GetString("CheckedInStateString");
            }
        }
        
        internal static string CheckedOutStateString {
            get {
                return ResourceManager.GetString("CheckedOutStateString");
            }
        }
        
        internal static string SerialTitleString {
            get {
                return ResourceManager.GetString("SerialTitleString");
            }
        }
        
        internal static string SerialPromptString {
            get {
                return ResourceManager.GetString("SerialPromptString");
            }
        }
        
        internal static string SerialOkString {
            get {
                return ResourceManager.GetString("SerialOkString");
            }
        }
        
        internal static string SerialNgString {
            get {
                return ResourceManager.GetString("SerialNgString");
            }
        }
    }
}
