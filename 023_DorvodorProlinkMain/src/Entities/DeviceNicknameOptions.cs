using System;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for the device nickname screen. OnDeviceNicknameEntered receives the nickname.
   /// </summary>
   public class DeviceNicknameOptions
   {
      public Action<string> OnDeviceNicknameEntered { get; set; }
   }
}
