/*
 * Passes the nickname typed in its view to the OnDeviceNicknameEntered callback held in Options,
 * and navigates back on request. It removes itself from RootWorkItem.Items when its view is
 * disposed.
 */
using System;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Entities;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class DeviceNicknamePresenter
    {
        public DeviceNicknamePresenter(IDeviceNicknameView view)
        {
            View = view;
            View.Disposed += View_Disposed;
            View.DeviceNicknameEntered += View_DeviceNicknameEntered;
            View.NavigateBack += View_NavigateBack;
        }

        IDeviceNicknameView View { get; set; }

        public DeviceNicknameOptions Options { get; set; }

        void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        void View_DeviceNicknameEntered(object sender, EventArgs e)
        {
            // Without Options, or without a callback in it, the entered nickname is ignored.
            if (Options != null && Options.OnDeviceNicknameEntered != null)
                Options.OnDeviceNicknameEntered(View.DeviceNickname);
        }

        void View_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }
    }
}
