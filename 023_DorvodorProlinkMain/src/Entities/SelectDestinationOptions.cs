/*
 * Settings for choosing a destination: a default filename, prompt and internal-destination flags,
 * and a callback that receives the chosen string.
 */
using System;
namespace Dorvodor.Prolink.Main.Entities
{
   public class SelectDestinationOptions
   {
      public string DefaultFilename { get; set; }

      public Action<string> OnDestinationSelected { get; set; }

      public bool PromptForFilename { get; set; }

      public bool ShowInternalDestination { get; set; }
   }
}
