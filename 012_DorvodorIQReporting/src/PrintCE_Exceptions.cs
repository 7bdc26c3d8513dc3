/*
 * Exceptions whose Message is fixed text reporting that PrintCE.dll is missing or older than
 * version 2.5.
 */
namespace Dorvodor.IQ.Reporting
{
  using System;

  public class PrintCE_LoadLib_Exception : Exception
  {
    public override string Message
    {
      get
      {
        return "PrintCE.dll not found";
      }
    }
  }

  public class PrintCE_VersionLib_Exception : Exception
  {
    public override string Message
    {
      get
      {
        return "You need PrintCE.dll version 2.5 or higher";
      }
    }
  }
}
