// Callers import these namespaces (using directives) but call nothing in them; a namespace exists
// only with a type in it, so each holds this empty marker.
namespace Dorvodor.IQ.Platform.Services { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.Font { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.Device.Cab.Font { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.Logging { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.Utilities { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.DataReceiver { internal static class NamespaceMarker { } }
namespace Dorvodor.IQ.Platform.Extensions { internal static class NamespaceMarker { } }
