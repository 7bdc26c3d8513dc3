using System;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for a RepairConnect message screen: the message and its one button.
   /// </summary>
   public class RepairConnectMessageOptions
   {
      public Action Button1Action { get; set; }

      public string Button1Text { get; set; }

      public string Message { get; set; }
   }
}
