namespace Dorvodor.CE.Windows.Forms
{
    public static class ApplicationEx
    {
        /// <summary>
        /// The product name of the running program (its AssemblyProduct, else its name).
        /// </summary>
        public static string ProductName
        {
            get { return System.Windows.Forms.Application.ProductName; }
        }
    }
}
