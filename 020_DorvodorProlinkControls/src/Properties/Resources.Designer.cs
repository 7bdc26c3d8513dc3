namespace Dorvodor.Prolink.Controls.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Images and icons are read from the embedded files under Resources.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.Prolink.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        private static global::System.IO.Stream GetStream(string fileName)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("Dorvodor.Prolink.Controls.Resources." + fileName);
        }

        internal static string Keyboard_English_UnitedStates
        {
            get
            {
                return ResourceManager.GetString("Keyboard_English_UnitedStates", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Faults_Default
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Faults_Default.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Faults_Selected
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Faults_Selected.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Params_Default
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Params_Default.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Params_Selected
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Params_Selected.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Tests_Default
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Tests_Default.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Tests_Selected
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Tests_Selected.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Scroll_Button
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Scroll Button.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Scroll_Button_Pressed
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Scroll Button Pressed.png"));
            }
        }

        internal static global::System.Drawing.Bitmap Waiting_1
        {
            get
            {
                return new global::System.Drawing.Bitmap(GetStream("Waiting 1.png"));
            }
        }

        internal static global::System.Drawing.Icon cal
        {
            get
            {
                return new global::System.Drawing.Icon(GetStream("cal.ico"));
            }
        }

        internal static global::System.Drawing.Icon pdf
        {
            get
            {
                return new global::System.Drawing.Icon(GetStream("pdf.ico"));
            }
        }

        internal static global::System.Drawing.Icon txt
        {
            get
            {
                return new global::System.Drawing.Icon(GetStream("txt.ico"));
            }
        }
    }
}
