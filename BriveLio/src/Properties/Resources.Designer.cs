namespace BriveLio.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BriveLio.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap attention {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("attention")));
            }
        }
        
        internal static System.Drawing.Bitmap fast {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fast")));
            }
        }
        
        internal static System.Drawing.Bitmap loud {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("loud")));
            }
        }
        
        internal static System.Drawing.Bitmap progress {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("progress")));
            }
        }
        
        internal static System.Drawing.Bitmap quiet {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("quiet")));
            }
        }
        
        internal static System.Drawing.Bitmap slow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("slow")));
            }
        }
        
        internal static System.Drawing.Bitmap timer {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("timer")));
            }
        }
        
        internal static System.Drawing.Bitmap zaltario {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zaltario")));
            }
        }
    }
}
