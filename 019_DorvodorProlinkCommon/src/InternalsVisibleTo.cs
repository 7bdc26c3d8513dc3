using System.Runtime.CompilerServices;

// The shell and the main part read this assembly's Strings resource class.
[assembly: InternalsVisibleTo("Dorvodor.Prolink.Main")]
[assembly: InternalsVisibleTo("Dorvodor.Prolink.Shell")]
