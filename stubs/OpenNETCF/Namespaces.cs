// OpenNETCF.Extensions and OpenNETCF.IoC.CE are imported by the code (ConnectionService, PluginRoot) but none
// of their members is called; these markers only make the namespaces exist.
namespace OpenNETCF.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace OpenNETCF.IoC.CE
{
    internal static class NamespaceMarker
    {
    }
}
