using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// The function type to register function callback
    /// </summary>
    /// <param name="ptr"></param>
    /// <param name="hEvent"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public delegate bool FunctionCallBack(string ptr, IntPtr hEvent, IntPtr data);

    /// <summary>
    /// The function type to register event callback
    /// </summary>
    /// <param name="hElement">handle of XML element concerned</param>
    /// <param name="Event">type of event</param>
    /// <param name="xPos">x position in the client area of the pointer concerned (for static events only)</param>
    /// <param name="yPos">y position in the client area of the
    /// pointer concerned (for static events only)</param>
    /// <param name="pApplControl">ptr to the control of client application</param> 
    /// <param name="flags">additional flags</param> 
    /// <returns></returns>
    public delegate IntPtr EventCallBack(IntPtr pApplControl,  Int32 Event, IntPtr hElement, Int32 flags, Int32 xPos, Int32 yPos);
}
