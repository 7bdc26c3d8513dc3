using System;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Window object provides a view into the page.
    /// </summary>
    public class Window
    {
        private IntPtr pWindow;

        /// <summary>
        /// Gets a window from a control
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static Window GetWindowFromControl(IntPtr control)
        {
            IntPtr pointer;
            pointer = eSVGInterface.svg_getWindowHandle(control);
            // A zero native handle means there is no window, and it becomes null rather than a
            // wrapper around zero.
            if (pointer == IntPtr.Zero)
                return (null);
            return (new Window(pointer));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pWindow"></param>
        public Window(IntPtr pWindow)
        {
            this.pWindow = pWindow;
        }

        /// <summary>
        /// Document defines the root node of the document tree. 
        /// </summary>
        public virtual Document Document
        {
            get
            {
                // The cast throws an exception if CreateNode returns a node that is not a
                // Document.
                return (Document)(Node.CreateNode(eSVGInterface.svg_document(pWindow)));
            }
        }

        /// <summary>
        /// <para>The SVGDocument attribute defines the root node 
        /// of the document tree. </para> 
        /// <para>Note that the inheritance
        /// mechanisms in place for DOM2 Events also apply to the JavaScript binding's
        /// naming of event listener.</para> 
        /// </summary>
        public virtual Document SVGDocument
        {
            get
            {
                // Alias of Document; both make the same native call.
                return Document;
            }
        }

        /// <summary>
        /// If the user agent supports scripting then the inner width of a
        /// window's content area as available for scripting. 
        /// </summary>
        public virtual int InnerWidth
        {
            get
            {
                return (eSVGInterface.svg_getInnerWidth(pWindow));
            }
        }


        /// <summary>
        /// If the user agent supports scripting then the inner height of a
        /// window's content area as available for scripting. 
        /// </summary>
        public virtual int InnerHeight
        {
            get
            {
                return (eSVGInterface.svg_getInnerHeight(pWindow));
            }
        }

        /// <summary>
        /// Gets or sets the src value.
        /// </summary>
        public virtual string Src
        {
            get
            {
                return eSVGInterface.svg_getSrc2(pWindow);
            }
            set
            {
                eSVGInterface.svg_setSrc(pWindow, eSVGInterface.ConvertAutoToAnsi(value));
            }
        }

        /// <summary>
        /// The function alert will cause a dialog window
        /// to pop up in front of the current document view, containing
        /// whatever message is passed as the parameter, and an OK button.
        /// </summary>
        /// <param name="message"></param>
        public virtual void alert(string message)
        {
            // Shown with the managed MessageBox on the caller's thread, not through the native
            // engine.
            System.Windows.Forms.MessageBox.Show(message);
        }

        /// <summary>
        /// Get an external URL into the system. 
        /// </summary>
        /// <param name="URLAddress"></param>
        /// <returns></returns>
        public virtual string getURL(string URLAddress)
        {
            return (eSVGInterface.svg_getURL2(pWindow, eSVGInterface.ConvertAutoToAnsi(URLAddress)));
        }

        /// <summary>
        /// To parse a XML <paramref name="content"/> into the document 
        /// engine (xlm2dom) for example to create arbitrary SVG elements.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public virtual Document parseXML(string content)
        {
            // The cast assumes the parsed root is a Document.
            return (Document)(Node.CreateNode(eSVGInterface.svg_parseXML(pWindow, eSVGInterface.ConvertAutoToAnsi(content))));
        }

        /// <summary>
        /// Get a node of xlm2dom into a stream 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public virtual string printNode(Node node)
        {
            // node must not be null; its Handle is read before any native call.
            return eSVGInterface.svg_printNode2(node.Handle);
        }
    }
}
