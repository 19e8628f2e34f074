#pragma warning disable 1591

namespace Dralevik.Mobile.Droid {
    
    
    /// <summary>
    ///  This file is auto-generated and maintains the values of your application resources.
    ///  Do not edit by hand; it will be re-generated whenever resources are added, removed, or updated.
    ///  To add resources to your application: put resource files in the appropriate resource folders
    ///  and then rebuild your application.  For example, to add an icon...
    ///  
    ///  1) place your icon at Resources/drawable/icon.png
    ///  2) build your project
    ///  3) use the identifier Resource.Drawable.Icon
    /// 
    /// 
    ///  To add a layout to your app, follow steps 1) and 2), then access your layout using the identifier
    ///  Resource.Layout.NameOfYourLayoutFile.  It is important to never use the R.java file to access
    ///  resources and never add or remove resource entries directly in this file.
    /// 
    ///  Changing the name of this class would be a source-breaking change for any existing Android projects.
    /// 
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.0.155")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7F070060
            public const int app_icon_notify = 2131165280;
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7F0801B6
            public const int VideoPlayer = 2131231158;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7F0B001C
            public const int activity_extension = 2131427356;
            
            // aapt resource value: 0x7F0B0070
            public const int progress_placeholder = 2131427440;
            
            // aapt resource value: 0x7F0B0089
            public const int videoPlayer = 2131427465;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
    }
}
#pragma warning restore 1591
