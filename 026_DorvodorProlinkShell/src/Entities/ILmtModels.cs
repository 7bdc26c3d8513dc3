namespace Dorvodor.Prolink.Shell.Entities
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the LMT data object.
    /// </summary>
    public interface ILmtConfigItem
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; }
    }

    /// <summary>
    /// Defines the LMT Category data object type.
    /// </summary>
    public interface ILmtConfigCategory : ILmtConfigItem
    {
        /// <summary>
        /// Gets the name of the child node.
        /// </summary>
        /// <value>
        /// The name of the child node.
        /// </value>
        string ChildNodeName { get; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        IList<ILmtConfigItem> Items { get; }
    }

    /// <summary>
    /// Defines the LMT Module data object type.
    /// </summary>
    public interface ILmtConfigModule : ILmtConfigItem
    {
        /// <summary>
        /// Gets the module identifier.
        /// </summary>
        /// <value>
        /// The module identifier.
        /// </value>
        int ModuleId { get; }

        /// <summary>
        /// Gets the data protocol.
        /// </summary>
        /// <value>
        /// The data protocol.
        /// </value>
        Dorvodor.IQ.Xvds.Protocol Protocol { get; }

        /// <summary>
        /// Gets the mode of the automatic identifier scanner.
        /// </summary>
        /// <value>
        /// The mode of the automatic identifier scanner.
        /// </value>
        Dorvodor.IQ.Xvds.AutoIdScanMode AutoIdScanMode { get; }

        /// <summary>
        /// Gets the .bin file.
        /// </summary>
        /// <value>
        /// The .bin file.
        /// </value>
        string BinFile { get; }

        /// <summary>
        /// Gets the CAN channel.
        /// </summary>
        /// <value>
        /// The CAN channel.
        /// </value>
        int CanChannel { get; }

        /// <summary>
        /// Gets the ECU identifier.
        /// </summary>
        /// <value>
        /// The ECU identifier.
        /// </value>
        string EcuId { get; }
    }

    /// <summary>
    /// Defines the LMT Vehicle data object type.
    /// </summary>
    public interface ILmtConfigVehicle : ILmtConfigItem
    {
        /// <summary>
        /// Gets the modules.
        /// </summary>
        /// <value>
        /// The modules.
        /// </value>
        List<ILmtConfigModule> Modules { get; }
    }
}
