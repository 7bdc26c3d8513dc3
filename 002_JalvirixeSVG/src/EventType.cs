using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Enum to get Type of Event
    /// </summary>
    public enum EventType : int
    {
        /// <summary>
        /// Represents the event when an element receives focus
        /// </summary>
        AN_ONFOCUSIN = 0,
        /// <summary>
        /// Represents the event when an element loses focus 
        /// </summary>
        AN_ONFOCUSOUT = 1,
        /// <summary>
        /// Corresponds to an element activation
        /// </summary>
        AN_ONACTIVATE = 2,
        /// <summary>
        /// Corresponds to a mouse button 1 activation
        /// </summary>
        AN_ONCLICK = 3,
        /// <summary>
        /// Corresponds to the DOM2 beginEvent 
        /// </summary>
        AN_ONBEGIN = 4,
        /// <summary>
        /// Corresponds to the DOM2 endEvent
        /// </summary>
        AN_ONEND = 5,
        /// <summary>
        /// Corresponds to the DOM2 repeatEvent
        /// </summary>
        AN_ONREPEAT = 6,
        /// <summary>
        /// Represents the event when the user pushes a mouse button 
        /// down
        /// </summary>
        AN_ONMOUSEDOWN = 7,
        /// <summary>
        /// Represents the event when the user releases a mouse button
        /// </summary>
        AN_ONMOUSEUP = 8,
        /// <summary>
        /// Represents the event when the user moves the mouse pointer
        /// into an element or its children
        /// </summary>
        AN_ONMOUSEOVER = 9,
        /// <summary>
        /// Represents the event when the user moves the mouse pointer
        /// within an element or its children 
        /// </summary>
        AN_ONMOUSEMOVE = 10,
        /// <summary>
        /// Represents the event when the user moves the mouse pointer
        /// away from the element or one of its children
        /// </summary>
        AN_ONMOUSEOUT = 11,
        /// <summary>
        /// Represents the event when a key is pressed and released
        /// </summary>
        AN_ONKEYPRESS = 12,
        /// <summary>
        /// Represents the event when any document has completed loading.
        /// </summary>
        AN_ONLOAD = 13,
        /// <summary>
        /// Represents the event when the visual representation of a document
        /// or SVG template has been removed.
        /// </summary>
        AN_ONUNLOAD = 14,
        /// <summary>
        /// Represents the event when loading of a resource has been aborted.
        /// </summary>
        AN_ONABORT = 15,
        /// <summary>
        /// Represents the event when a resource failed to load
        /// after it has been referenced.
        /// </summary>
        AN_ONERROR = 16,
        /// <summary>
        /// Represents the event when an SVG template or document is resized;
        /// more precisely, when the SVGGlobal object's onresize attribute is
        /// assigned to.
        /// </summary>
        AN_ONRESIZE = 17,
        /// <summary>
        /// Represents the event when a user scrolls the visible region of an
        /// SVG template or document; more precisely, when the SVGGlobal
        /// object's onscroll attribute is assigned to
        /// </summary>
        AN_ONSCROLL = 18,
        /// <summary>
        /// Represents the event when an SVG template or document is zoomed;
        /// more precisely, when the SVGGlobal object's onzoom attribute is
        /// assigned to.
        /// </summary>
        AN_ONZOOM = 19,
        /// <summary>
        /// Corresponds to a document object model event. This is not
        /// a standard XML event 
        /// </summary>
        AN_ONSELECT = 200,
        /// <summary>
        /// Corresponds to a document object model event. This is not
        /// a standard XML event 
        /// </summary>
        AN_ONSTYLECHANGED = 201,
        /// <summary>
        /// Corresponds to a document redraw event. This is not a standard XML
        /// event
        /// </summary>
        AN_ONREDRAW = 202,
        /// <summary>
        /// Corresponds to timepoints layer selected event
        /// </summary>
        AN_ONLAYERSELECT = 203,
        /// <summary>
        /// Corresponds to a document page change event
        /// </summary>
        AN_ONPAGECHANGE = 204,
    }
}
