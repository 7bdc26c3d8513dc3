using System;
using System.Collections.Generic;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for a RepairConnect menu screen: its items and the action run on the chosen one.
   /// </summary>
   public class RepairConnectMenuOptions
   {
      public List<SelectableItem> Items { get; set; }

      public Action<SelectableItem> OnItemSelected { get; set; }
   }
}
