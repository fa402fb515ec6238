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
        
        internal static string IoErrString {
            get {
                return ResourceManager.GetString("IoErrString");
            }
        }
        
        internal static string CheckInString {
            get {
                return ResourceManager.GetString("CheckInString");
            }
        }
        
        internal static string CheckOutString {
            get {
                return ResourceManager.GetString("CheckOutString");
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
