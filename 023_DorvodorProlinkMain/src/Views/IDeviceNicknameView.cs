using System;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The device nickname view
    /// </summary>
    public interface IDeviceNicknameView : IProlinkView
    {
        /// <summary>
        /// Event fired when the device nickname is entered.
        /// </summary>
        event EventHandler DeviceNicknameEntered;

        /// <summary>
        /// Gets or sets the device nickname entry.
        /// </summary>
        string DeviceNickname { get; set; }

    }
}
