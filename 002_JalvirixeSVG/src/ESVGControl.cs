using System;
using System.Windows.Forms;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// Control to display SVG images
    /// </summary>
    public class ESVGControl : Control
    {
        public const short SWP_NOSIZE = 0x0001;
        public const short SWP_NOMOVE = 0x0002;
        public const short SWP_NOZORDER = 0x0004;
        public const short SWP_FRAMECHANGED = 0x0020;

        /// <summary>
        /// Handle of the native control; it stays IntPtr.Zero until the handle is created on
        /// Windows CE, and Dispose resets it to zero so the native teardown runs only once.
        /// </summary>
        private IntPtr control;        
        /// <summary>
        /// Keeps the delegate passed to svg_setCallback reachable for as long as the control lives.
        /// If only the native side held it, the garbage collector could collect it and the next
        /// native event would call into freed memory.
        /// </summary>
        private EventCallBack ecallback;
        /// <summary>
        /// Message window whose Hwnd is handed to the native engine; script function calls come
        /// back as window messages through it rather than as direct native calls.
        /// </summary>
        private CallbackHelper callbackHelper;

        #region FunctionCallBack
        private FunctionCallBack functionCallBack;

        /// <summary>
        /// Function callback
        /// </summary>
        public event FunctionCallBack OnCallBack
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe cannot
            // lose a handler while the delegate is being combined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                functionCallBack += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                functionCallBack -= value;
            }
        }
        #endregion

        #region EventCallBack
        private EventCallBack eventCallBack;

        /// <summary>
        /// EventCallback
        /// </summary>
        public event EventCallBack OnEventCallBack
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                eventCallBack += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                eventCallBack -= value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ESVGControl() {
        }
        #endregion
        /// <summary>
        /// Get the handle for the control and creates the eSVG control 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The native engine exists only on Windows CE. On any other platform no native control
            // is created and control stays zero, so the native calls below would receive a zero
            // handle.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // The native control must exist before either callback is registered, because both
                // registrations pass its handle.
                CreateControl(this);
                callbackHelper = new CallbackHelper(this);
                eSVGInterface.svg_setFunctionCallbackCF(control, callbackHelper.Hwnd);

                // Stored in a field rather than passed as a temporary so the delegate outlives
                // this method for as long as native code may call it.
                ecallback = new EventCallBack(this.ECallBackFunction);
                eSVGInterface.svg_setCallback(control, ecallback, IntPtr.Zero);

            }
            // The base call comes after native setup, so HandleCreated subscribers already find
            // NativeHandle set.
            base.OnHandleCreated(e);
        }
        #region Windows API
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError=true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Windows API
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="hWndInsertAfter"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="wFlags"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        private static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        #endregion

        #region Called Functions


        /// <summary>
        /// Function called when the size of the control changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The native engine draws into its own child window, which does not follow the managed
            // control's size; it is resized to match here. SWP_NOZORDER keeps the stacking order,
            // and x and y are 0 so it fills the client area.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            { 
                IntPtr childHandle = eSVGInterface.svg_getControlWindowHandle(control);
                SetWindowPos(childHandle, 0, 0, 0, Width, Height, SWP_NOZORDER);
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Called from CallbackHelper when the native engine reports a script function call. It
        /// returns false when no handler is subscribed; with several handlers, only the last one's
        /// result is returned.
        /// </summary>
        internal bool FCallBackFunction(string name, IntPtr hEvent, IntPtr data)
        {
            bool res = false;
            if (functionCallBack != null)
            {
                res = functionCallBack.Invoke(name, hEvent, data);
            }
            return res;
        }
        
        /// <summary>
        /// Forwarded to subscribers from the native event callback. With no subscriber, the element
        /// handle passed in is returned unchanged. With several, only the last handler's return
        /// value reaches the native engine.
        /// </summary>
        internal IntPtr ECallBackFunction(IntPtr pApplControl, int Event, IntPtr hElement, int flags,
                                   int xPos, int yPos)
        {
            IntPtr res = hElement;
            if (eventCallBack != null)
            {
                res = eventCallBack.Invoke(pApplControl, Event, hElement, flags, xPos, yPos);
            }
            return res;
        }
        #endregion

        #region Control
        private void CreateControl(Control control)
        {
            // Library-wide initialisation, paired with svg_terminate in Dispose; it runs once for
            // each control that is created.
            eSVGInterface.svg_initialize(false);
            // The native control is created as a child of this control's window, at the origin and
            // at the current size; OnResize keeps that size in step afterwards.
            this.control=eSVGInterface.svg_createControl(control.Handle, 
                        0, 0, this.Width, this.Height);

        }
        #endregion

        #region Properties
        /// <summary>
        /// The name of the source file
        /// </summary>
        public string DocumentName
        {
            set
            {
                // File names are converted to ANSI before they reach the native side. Document
                // data, by contrast, is passed as is.
                eSVGInterface.svg_setDocumentName(control, eSVGInterface.ConvertAutoToAnsi(value), false);
            }
        }

        /// <summary>
        /// The SVG document to display
        /// </summary>
        public string DocumentData
        {
            set
            {
                eSVGInterface.svg_setDocumentData(control, value, false, false);
            }
        }

        /// <summary>
        /// Sets the SVG document to display from binary data
        /// </summary>
        /// <param name="data">the document bytes</param>
        /// <param name="length">the number of bytes to use</param>
        public void SetDocumentData(byte[] data, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // length is passed through without being checked against data.Length, so callers must
            // keep it within the array.
            eSVGInterface.svg_setDocumentDataBin(control, data, length, false, false);
        }

        /// <summary>
        /// Sets the font kerning
        /// </summary>
        public int FontKerning
        {
            set
            {
                eSVGInterface.svg_setFontKerning(control, value);
            }
        }
        /// <summary>
        /// Zoom in the images
        /// </summary>
        public float Zoom
        {
            get
            {
                return eSVGInterface.svg_getZoom(control);
            }
            set
            {
                eSVGInterface.svg_setZoom(control, value);
            }
        }

        /// <summary>
        /// Defines if external media (like movies, animations)
        /// should be loaded from time to time
        /// </summary>
        public bool ForceDownload
        {
            get
            {
                return eSVGInterface.svg_getForceDownload();
            }
            set
            {
                eSVGInterface.svg_setForceDownload(value);
            }
        }

        /// <summary>
        /// Defines if native ScrollBars for the Control should be enabled
        /// </summary>
        public bool ScrollBars
        {
            get
            {
                return eSVGInterface.svg_getScrollBars(control);
            }
            set
            {
                eSVGInterface.svg_setScrollBars(control, value);
            }
        }

        /// <summary>
        /// Defines if pan mode for the Control should be enabled
        /// </summary>
        public bool PanMode
        {
            get
            {
                return eSVGInterface.svg_getPanMode(control);
            }
            set
            {
                eSVGInterface.svg_setPanMode(control, value);
            }
        }

        /// <summary>
        /// Controls the border of the Control window
        /// </summary>
        public int Border
        {
            get
            {
                return eSVGInterface.svg_getBorder(control);
            }
            set
            {
                eSVGInterface.svg_setBorder(control, value);
            }
        }

        /// <summary>
        /// Gets or sets the full screen mode
        /// </summary>
        public bool Popup
        {
            get
            {
                return eSVGInterface.svg_getPopup(control);
            }
            set
            {
                eSVGInterface.svg_setPopup(control, value);
            }
        }

        /// <summary>
        /// Raw native handle for direct calls into eSVGInterface; it is IntPtr.Zero before the
        /// handle is created or after Dispose.
        /// </summary>
        public IntPtr NativeHandle
        {
            get
            {
                return control;
            }
        }
        #endregion
        #region Control funcitons
        /// <summary>
        /// Sets the debug mode
        /// </summary>
        public void DebugDialog()
        {
            eSVGInterface.svg_debugDialog();
        }

        /// <summary>
        /// Reloads the graphic
        /// </summary>
        public void Reload()
        {
            eSVGInterface.svg_reload(control, false, false);
        }

        /// <summary>
        /// Evaluate javascript
        /// </summary>
        /// <param name="strEvalCode"></param>
        /// <returns></returns>
        public int Evaluate(string strEvalCode)
        {
           return eSVGInterface.svg_evaluate(control, strEvalCode);
        }

        /// <summary>
        /// Start the debugger
        /// </summary>
        /// <returns></returns>
        public int StartDebugger()
        {
            return eSVGInterface.svg_startDebugger();
        }

        /// <summary>
        /// Go back in access history
        /// </summary>
        public void HistoryBack()
        {
            eSVGInterface.svg_historyBack(control);
        }

        /// <summary>
        /// Go forward in access history
        /// </summary>
        public void HistoryForward()
        {
            eSVGInterface.svg_historyForward(control);
        }

        /// <summary>
        /// Zoom the content to the selection
        /// </summary>
        public void ZoomToSelection()
        {
            eSVGInterface.svg_zoomToSelection(control, false);
        }

        /// <summary>
        /// Zoom with the content of the viewport
        /// </summary>
        public void ZoomToViewPort()
        {
            eSVGInterface.svg_zoomToViewport(control);
        }

        /// <summary>
        /// Center with the viewport
        /// </summary>
        public void ZoomToViewPortAndCenter()
        {
            eSVGInterface.svg_zoomToViewportAndCenter(control);
        }

        /// <summary>
        /// Center with the canvas
        /// </summary>
        public void ZoomCenter()
        {
            eSVGInterface.svg_center(control);
        }

        /// <summary>
        /// Zoom with the content of the canvas
        /// </summary>
        public void ZoomToCanvas()
        {
            eSVGInterface.svg_zoomToCanvas(control);
        }

        public Document GetDocument()
        {
            return Document.GetDocumentFromControl(control);
        }

        public Window GetWindow()
        {
            return Window.GetWindowFromControl(control);
        }

        /// <summary>
        /// Export of the <paramref name="strPathName"/> client 
        /// image
        /// </summary>
        /// <param name="xStart">
        /// the X coordinate of the top left corner of the client 
        /// image to export (starting at 0)
        /// </param>
        /// <param name="yStart">
        /// the Y coordinate of the top left corner of the client 
        /// image to export (starting at 0)
        /// </param>
        /// <param name="xWidth">
        /// the x-axis width of the client image to export
        /// </param>
        /// <param name="yHeight">
        /// the y-axis width of the client image to export
        /// </param>
        /// <param name="strPathName">
        /// the file name for the client image to export
        /// </param>
        /// <param name="iOptions">allows to specify
        /// <code>eSVGConstant.EXPORT_FOMAT_PNG</code> or 
        /// <code>eSVGConstant.EXPORT_FOMAT_XBM</code> 
        /// </param>
        /// <returns></returns>
        public bool ExportImage(int xStart, int yStart, int xWidth, int yHeight, string strPathName, int iOptions)
        {
            // The native call takes corner coordinates, not a size. For example, xStart 10 with
            // xWidth 100 exports the range 10 to 110.
            return eSVGInterface.svg_exportRasterImage(control, (eSVGInterface.ConvertAutoToAnsi(strPathName)), iOptions, xStart, yStart, xStart + xWidth, yStart + yHeight, true);
        }


        /// <summary>
        /// Sets the orientation
        /// </summary>
        /// <param name="orientation"></param>
        public void SetOrientation(int orientation)
        {
            eSVGInterface.svg_setOrientation(control, orientation);
        }

        /// <summary>
        /// Does the movements for the panning of the control
        /// </summary>
        /// <param name="xPos"></param>
        /// <param name="yPos"></param>
        public void PanMove(int xPos, int yPos)
        {
            eSVGInterface.svg_panMove(control, xPos, yPos);
        }

        /// <summary>
        /// Closes the pan mode
        /// </summary>
        public void PanClose()
        {
            eSVGInterface.svg_panClose(control);
        }

        /// <summary>
        /// Forces drawing
        /// </summary>
        public void ForceDrawing()
        {
            eSVGInterface.svg_forceDrawing(control);
        }

        /// <summary>
        /// Marks the control as valid
        /// </summary>
        public void Validate()
        {
            // The same native call handles both states: a flag of 0 marks the control valid, and 1
            // (in Invalidate) marks it invalid.
            eSVGInterface.svg_invalidate(control, (int)0);
        }

        /// <summary>
        /// Marks the control as invalid
        /// </summary>
        public void Invalidate()
        {
            eSVGInterface.svg_invalidate(control, (int)1);
        }

        /// <summary>
        /// Stops the refreshing of the control
        /// </summary>
        public void LockDrawing()
        {
            eSVGInterface.svg_lockDrawing(control);
        }

        /// <summary>
        /// The refresh is no longer stopped
        /// </summary>
        public void UnlockDrawing()
        {
            eSVGInterface.svg_unlockDrawing(control);
        }

        /// <summary>
        /// Frees the resources of the control
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless and skips native teardown when no
            // native control was ever created.
            if (control != IntPtr.Zero)
            {
                eSVGInterface.svg_destroyControl(control);
                // Pairs with the svg_initialize call in CreateControl, and runs right after this
                // control is destroyed.
                eSVGInterface.svg_terminate();
                control = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
