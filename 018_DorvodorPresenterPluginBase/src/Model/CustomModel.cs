namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Fro validation of Injector Codes.
    /// </summary>
    public class InjectorCodeValidateStruct
    {
        /// <summary>
        /// Holds an injector code together with its index.
        /// </summary>
        public int Index;
        public string Code;
    }

    /// <summary>
    /// Holds the two injector codes to be swapped.
    /// </summary>
    public class SwapInjectorCodesModel
    {
        public string code1;
        public string code2;
    }
}
