using System.Reflection;

// The About box shows this assembly's copyright.
[assembly: AssemblyCopyright("Copyright © Dorvodor")]
