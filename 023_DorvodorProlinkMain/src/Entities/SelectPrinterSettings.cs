using System;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for choosing a printer. OnPrinterSelected receives the chosen printer, and
   /// OnDestinationSelected the file destination when printing to a file.
   /// </summary>
   public class SelectPrinterSettings
   {
      public bool AllowPrintToFile { get; set; }

      public string DefaultFilename { get; set; }

      public Action<string> OnDestinationSelected { get; set; }

      public Action<Printer> OnPrinterSelected { get; set; }
   }
}
