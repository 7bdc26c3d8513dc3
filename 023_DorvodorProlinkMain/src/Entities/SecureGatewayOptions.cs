using System;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for the secure gateway screen: the module to unlock, its gateway configuration and
   /// the action run when the screen is done.
   /// </summary>
   public class SecureGatewayOptions
   {
      public Action Callback { get; set; }

      public SecureGatewayConfiguration Configuration { get; set; }

      public Module Module { get; set; }
   }
}
