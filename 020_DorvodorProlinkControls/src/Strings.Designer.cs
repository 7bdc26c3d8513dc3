namespace Dorvodor.Prolink.Controls
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
            ;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.Prolink.Controls.Strings", typeof(Strings).Assembly);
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

        internal static string FileDialogEx_InvalidFilename
        {
            get
            {
                return ResourceManager.GetString("FileDialogEx_InvalidFilename", resourceCulture);
            }
        }

        internal static string FileDialogEx_PathTooLong
        {
            get
            {
                return ResourceManager.GetString("FileDialogEx_PathTooLong", resourceCulture);
            }
        }

        internal static string FormatVersion
        {
            get
            {
                return ResourceManager.GetString("FormatVersion", resourceCulture);
            }
        }

        internal static string LoadingData
        {
            get
            {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_Abort
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_Abort", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_Cancel
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_Cancel", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_Ignore
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_Ignore", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_No
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_No", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_OK
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_OK", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_Retry
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_Retry", resourceCulture);
            }
        }

        internal static string MessageBoxButtons_Yes
        {
            get
            {
                return ResourceManager.GetString("MessageBoxButtons_Yes", resourceCulture);
            }
        }

        internal static string MessageBoxIcon_Asterisk
        {
            get
            {
                return ResourceManager.GetString("MessageBoxIcon_Asterisk", resourceCulture);
            }
        }

        internal static string MessageBoxIcon_Exclamation
        {
            get
            {
                return ResourceManager.GetString("MessageBoxIcon_Exclamation", resourceCulture);
            }
        }

        internal static string MessageBoxIcon_Hand
        {
            get
            {
                return ResourceManager.GetString("MessageBoxIcon_Hand", resourceCulture);
            }
        }

        internal static string MessageBoxIcon_Question
        {
            get
            {
                return ResourceManager.GetString("MessageBoxIcon_Question", resourceCulture);
            }
        }

        internal static string OpenFileDialogEx_Title
        {
            get
            {
                return ResourceManager.GetString("OpenFileDialogEx_Title", resourceCulture);
            }
        }

        internal static string Registered
        {
            get
            {
                return ResourceManager.GetString("Registered", resourceCulture);
            }
        }

        internal static string SaveFileDialogEx_Overwrite
        {
            get
            {
                return ResourceManager.GetString("SaveFileDialogEx_Overwrite", resourceCulture);
            }
        }

        internal static string SaveFileDialogEx_Title
        {
            get
            {
                return ResourceManager.GetString("SaveFileDialogEx_Title", resourceCulture);
            }
        }

        internal static string UnregisteredTriesRemaining
        {
            get
            {
                return ResourceManager.GetString("UnregisteredTriesRemaining", resourceCulture);
            }
        }

        internal static string UnregisteredTryRemaining
        {
            get
            {
                return ResourceManager.GetString("UnregisteredTryRemaining", resourceCulture);
            }
        }

    }

}
