/*
 * Names four image kinds: connector, locator, system diagram, component diagram.
 */
namespace Dorvodor.Prolink.Main.Entities
{
    public enum RepairConnectImageType
    {
        Connector,
        Locator,
        SystemDiagram,
        ComponentDiagram,
    }
}
