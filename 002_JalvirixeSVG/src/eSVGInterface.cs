/*
 * Declares bindings for the functions of the native library named by ocxFileName, three kernel32
 * memory functions, and helpers that adapt their signatures. The class keeps no state: controls,
 * nodes, elements and events are reached through opaque IntPtr handles that are passed back into
 * later calls. Text goes in either as a String converted by the marshaler or as a zero-terminated
 * UTF-8 Byte[] from ConvertAutoToAnsi. Text that comes back as a raw pointer is copied into a
 * String by GetMarshString inside the public wrappers whose names end in 2. Functions ending in
 * CF10 take floats by reference, and plain-named wrappers pass local floats to them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Jalvirix.eSVG
{
    /// <summary>
    /// The class is not static, but it declares only static members, so an instance holds nothing
    /// and its members are reached through the type name.
    /// </summary>
    public class eSVGInterface
    {
        /// <summary>
        /// Every import except the three kernel32 ones loads from this file name. The runtime
        /// resolves it at the first such call, so a missing file surfaces as DllNotFoundException
        /// at that call rather than at startup.
        /// </summary>
        private const String ocxFileName = "eSVG control.dll";

        /// <summary>
        /// With no MarshalAs attribute, a bool parameter or return value in these imports crosses
        /// as a four-byte Win32 BOOL. The calling convention is the platform default, Winapi.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_initialize(bool isDebugAllowed);
        [DllImport(ocxFileName)]
        public static extern void svg_terminate();
        /// <summary>
        /// Returns the native control handle that most later calls take as ctrl or pControl. The
        /// parent handle and the four coordinates are passed through unchanged.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_createControl(IntPtr parent, int left, int top, int right, int bottom);
        /// <summary>
        /// No member of this class destroys a control by itself, so any cleanup of a handle from
        /// svg_createControl goes through this call.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_destroyControl(IntPtr ctrl);
        /// <summary>
        /// The delegate is turned into a native function pointer for this call only. The runtime
        /// does not keep it alive afterward, so the caller must hold a reference for as long as the
        /// library may call back; otherwise the garbage collector can reclaim it.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setCallback(IntPtr ctrl, EventCallBack callingObj, IntPtr strEventCallback);
        /// <summary>
        /// The same lifetime rule as svg_setCallback applies: keep the FunctionCallBack delegate
        /// referenced while the control can still invoke it. The IntPtr argument is passed through
        /// untouched.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setFunctionCallback(IntPtr ctrl, FunctionCallBack callingObj, IntPtr pFunctionCallbackProcParam);
        /// <summary>
        /// Takes a window handle in place of a delegate, so this variant has no managed callback
        /// whose lifetime must be kept.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setFunctionCallbackCF(IntPtr ctrl, IntPtr windowHandle);


        /// <summary>
        /// Fields follow the order and widths of the Windows bitmap info header. A C# struct
        /// without StructLayout gets sequential layout, so this order is the order the marshaler
        /// uses. In that header biSize holds the struct's own size, which is 40 bytes for these
        /// fields.
        /// </summary>
        internal struct BITMAPINFOHEADER
        {
            public UInt32 biSize;
            public Int32 biWidth;
            public Int32 biHeight;
            public Int16 biPlanes;
            public Int16 biBitCount;
            public UInt32 biCompression;
            public UInt32 biSizeImage;
            public Int32 biXPelsPerMeter;
            public Int32 biYPelsPerMeter;
            public UInt32 biClrUsed;
            public UInt32 biClrImportant;
        }

        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getWindowHandle(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getControlWindowHandle(IntPtr ctrl);
        /// <summary>
        /// Byte[] parameters, here and throughout the class, are passed as a pointer to the pinned
        /// first element with no length. The size of such a text argument can therefore only travel
        /// in its bytes, and ConvertAutoToAnsi ends each array with a zero byte.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_setDocumentName(IntPtr ctrl, Byte[] documentName, bool bStatic);
        /// <summary>
        /// The String is marshaled with the default CharSet.Ansi. The runtime converts it to a
        /// zero-terminated string in the system ANSI code page, not to the UTF-8 bytes the Byte[]
        /// imports receive, and a character missing from that code page may be replaced during
        /// conversion.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setDocumentData(IntPtr ctrl, String documentData, bool bStatic, bool keepZoom);
        /// <summary>
        /// Binary form of svg_setDocumentData: the bytes go in without conversion and iLength
        /// carries their count, so the size does not depend on a terminating zero.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setDocumentDataBin(IntPtr ctrl, Byte[] documentData, Int32 iLength, bool bStatic, bool keepZoom);
        [DllImport(ocxFileName)]
        public static extern void svg_setFontKerning(IntPtr ctrl, Int32 kerning);
        [DllImport(ocxFileName)]
        public static extern void svg_forceDrawing(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_invalidate(IntPtr ctrl, int invalidate);
        [DllImport(ocxFileName)]
        public static extern void svg_lockDrawing(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_unlockDrawing(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_panMove(IntPtr ctrl, Int32 x, Int32 y);
        [DllImport(ocxFileName)]
        public static extern void svg_panClose(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToViewportAndCenter(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setTouchDistance(IntPtr ctrl, Int32 distance);
        [DllImport(ocxFileName)]
        public static extern void svg_updateCursor(IntPtr ctrl, Int32 flags);
        [DllImport(ocxFileName)]
        public static extern void svg_setViewboxSnapDistance(IntPtr ctrl, Int32 distance);
        [DllImport(ocxFileName)]
        public static extern void svg_setSelection(IntPtr ctrl, bool isSelection);
        /// <summary>
        /// selhitcolor, like the other color arrays in this class, crosses as a bare pointer with
        /// no length or format. Its byte layout must match what the library reads.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_defineSelection(IntPtr ctrl, Int32 hitsize, Byte[] selhitcolor);
        [DllImport(ocxFileName)]
        public static extern void svg_setExclusiveGroupSelection(IntPtr ctrl, bool isExclusive);
        [DllImport(ocxFileName)]
        public static extern int svg_getSelectionMode(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setSelectionMode(IntPtr ctrl, int mode);
        [DllImport(ocxFileName)]
        public static extern void svg_setOutlinedTransformation(IntPtr ctrl, Int32 type);
        [DllImport(ocxFileName)]
        public static extern void svg_validateSelection(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_removeSelection(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_addSelectionObject(IntPtr ctrl, IntPtr selObject);
        [DllImport(ocxFileName)]
        public static extern void svg_removeSelectionObject(IntPtr ctrl, IntPtr selObject);
        [DllImport(ocxFileName)]
        public static extern void svg_moveSelection(IntPtr ctrl, Int32 dx, Int32 dy);
        [DllImport(ocxFileName)]
        public static extern void svg_resizeSelection(IntPtr ctrl, Int32 dleft, Int32 dtop, Int32 dright, Int32 dbottom);
        [DllImport(ocxFileName)]
        public static extern void svg_rotateSelection(IntPtr ctrl, Int32 dangle, Int32 rx, Int32 ry);
        [DllImport(ocxFileName)]
        public static extern void svg_skewSelection(IntPtr ctrl, Int32 dangle, Int32 side);
        /// <summary>
        /// The layer is identified by a handle, not by a name or an index; the IntPtr is passed
        /// through as given.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setActiveLayer(IntPtr ctrl, IntPtr layer);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToActiveLayer(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToSelected(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_defineGridlines(IntPtr ctrl, Byte[] color, Int32 gridx, Int32 gridy, Int32 dash, Int32 dashspace);
        [DllImport(ocxFileName)]
        public static extern void svg_snapToGrid(IntPtr ctrl, bool selection, bool editPath);
        [DllImport(ocxFileName)]
        public static extern void svg_showGridlines(IntPtr ctrl, bool isShown);
        [DllImport(ocxFileName)]
        public static extern void svg_snapSelection(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_createGuideline(IntPtr ctrl, Int32 xPos, Int32 yPos);
        [DllImport(ocxFileName)]
        public static extern void svg_setGuidelinesColor(IntPtr ctrl, Byte[] color);
        [DllImport(ocxFileName)]
        public static extern void svg_showGuidelines(IntPtr ctrl, bool show);
        [DllImport(ocxFileName)]
        public static extern void svg_setGuidelinesSelectable(IntPtr ctrl, bool selectable);
        [DllImport(ocxFileName)]
        public static extern void svg_setSnapDistance(IntPtr ctrl, Int32 distance);
        [DllImport(ocxFileName)]
        public static extern bool svg_isActiveGuideline(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_deleteActiveGuideline(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_moveActiveGuideline(IntPtr ctrl, Int32 delta);
        [DllImport(ocxFileName)]
        public static extern void svg_setPathEdit(IntPtr ctrl, bool isPathEdit);
        [DllImport(ocxFileName)]
        public static extern void svg_definePathEdit(IntPtr ctrl, Int32 hitsize, Byte[] selhitcolor);
        [DllImport(ocxFileName)]
        public static extern void svg_movePathEdit(IntPtr ctrl, Int32 dx, Int32 dy);
        [DllImport(ocxFileName)]
        public static extern void svg_addPathPointType(IntPtr ctrl, Int32 type);
        [DllImport(ocxFileName)]
        public static extern void svg_setSyncMode(IntPtr ctrl, bool isSync);
        [DllImport(ocxFileName)]
        public static extern void svg_setClipPathVisible(IntPtr ctrl, bool visible);
        [DllImport(ocxFileName)]
        public static extern void svg_setLineSpacing(IntPtr ctrl, Int32 lineSpacing);
        [DllImport(ocxFileName)]
        public static extern int svg_getTrueLineSpacing(IntPtr ctrl, IntPtr textElement);
        /// <summary>
        /// timeout and maxGroups are passed as Int32 as given. The resulting groups are counted by
        /// svg_getUndoGroupsCount and svg_getRedoGroupsCount, and their descriptions are read by
        /// index through the 2 wrappers.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_defineUndoRedo(IntPtr pControl, Int32 timeout, Int32 maxGroups);
        [DllImport(ocxFileName)]
        public static extern void svg_deleteUndoList(IntPtr pControl);
        [DllImport(ocxFileName)]
        public static extern void svg_setDescriptionCloseGroup(IntPtr pControl, Byte[] strDescription);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getUndoGroupsCount(IntPtr pControl);
        [DllImport(ocxFileName)]
        public static extern void svg_undoGroups(IntPtr pControl, Int32 nGroups);
        /// <summary>
        /// Kept private; svg_getUndoGroupDescription2 turns the returned pointer into a String.
        /// Because EntryPoint names the export explicitly, renaming this method would not change
        /// which native function is called.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_getUndoGroupDescription")]
        private static extern IntPtr svg_getUndoGroupDescription(IntPtr pControl, int iGroupIndex);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getRedoGroupsCount(IntPtr pControl);
        [DllImport(ocxFileName)]
        public static extern void svg_redoGroups(IntPtr pControl, Int32 nGroups);
        [DllImport(ocxFileName, EntryPoint = "svg_getRedoGroupDescription")]
        private static extern IntPtr svg_getRedoGroupDescription(IntPtr pControl, int iGroupIndex);
        /// <summary>
        /// Takes the path as bytes, while svg_loadCursor takes a String, so the two calls convert
        /// their text differently before it reaches the library.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setDocumentPath(IntPtr pControl, Byte[] path);
        /// <summary>
        /// The StringBuilder is marshaled as a writable native buffer sized by its Capacity, and
        /// its contents are copied back into the builder after the call. No size is passed, so the
        /// caller chooses the capacity, as svg_printNode2 does.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_generateSource(System.IntPtr node, System.Text.StringBuilder source);
        [DllImport(ocxFileName)]
        public static extern void svg_setTextCaretPosition(System.IntPtr textNode, Int32 position);
        /// <summary>
        /// Takes two element handles and no control handle. isOver crosses as a four-byte BOOL, and
        /// alignment and distance cross as Int32.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_alignTextToLine(System.IntPtr lineElement, System.IntPtr textElement, Int32 alignment, bool isOver, Int32 distance);
        /// <summary>
        /// Private; svg_getObjectMatrix2 copies the returned text. noZoom is passed as a BOOL.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_getObjectMatrix")]
        private static extern IntPtr svg_getObjectMatrix(System.IntPtr element, bool noZoom);
        /// <summary>
        /// Results come back through out parameters, which the marshaler passes as pointers to the
        /// caller's variables. This call yields floats, while svg_getObjectBoundingBox yields ints.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_getElementBoundingBox(System.IntPtr element, out float left, out float top, out float right, out float bottom);
        [DllImport(ocxFileName)]
        public static extern void svg_getObjectBoundingBox(System.IntPtr element, out int left, out int top, out int right, out int bottom);
        [DllImport(ocxFileName)]
        public static extern void svg_setObjectBoundingBox(System.IntPtr element, Int32 left, Int32 top, Int32 right, Int32 bottom);
        /// <summary>
        /// Takes two rectangles as eight Int32 values, passed in declaration order: the four
        /// o-prefixed values first, then the other four.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_resizeElement(IntPtr element, Int32 oleft, Int32 otop, Int32 oright, Int32 obottom, Int32 left, Int32 top, Int32 right, Int32 bottom);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_copyElementFromTemplate(IntPtr element, IntPtr newParent, Int32 left, Int32 top, Int32 right, Int32 bottom);
        [DllImport(ocxFileName)]
        public static extern void svg_ApplyParentTransform(IntPtr parent);
        /// <summary>
        /// mtx is a Byte[], not the float[] the matrix calls below use, so their results cannot be
        /// passed here without conversion.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_ApplyTransform(IntPtr element, Byte[] mtx);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_calculateElementArea(IntPtr element);
        /// <summary>
        /// Another String import, so fileName goes through CharSet.Ansi conversion like
        /// svg_setDocumentData. svg_exportRasterImage, below, takes its file name as raw bytes
        /// instead.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_loadCursor(String fileName);
        /// <summary>
        /// The bool result is read from a four-byte BOOL. options, the four Int32 bounds and zoom
        /// pass through unchanged.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern bool svg_exportRasterImage(IntPtr ctrl, Byte[] fileName, Int32 options, Int32 left, Int32 top, Int32 right, Int32 bottom, bool zoom);

        /// <summary>
        /// Windows global-memory functions. GlobalLock maps a global memory handle to a pointer and
        /// counts a lock, GlobalUnlock drops that lock, and GlobalFree releases the handle. They
        /// are private, so only code inside this class can call them.
        /// </summary>
        [DllImport("kernel32")]
        private static extern IntPtr GlobalLock(IntPtr hMem);
        [DllImport("kernel32")]
        private static extern IntPtr GlobalUnlock(IntPtr hMem);
        [DllImport("kernel32")]
        private static extern Int32 GlobalFree(IntPtr hMem);

        /// <summary>
        /// Private import whose EntryPoint matches its name. It takes the control handle and two
        /// ints and hands back a raw IntPtr with no conversion.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_getPicture")]
        private static extern IntPtr svg_getPicture(IntPtr ctrl, int width, int height);
        /// <summary>
        /// Declared unsafe, so the project must compile with unsafe code enabled and callers need
        /// an unsafe context. The marshaler neither pins nor copies a raw byte pointer, so a
        /// managed buffer behind image must stay fixed for the whole call. The ten ints pass in
        /// declaration order as given.
        /// </summary>
        [DllImport(ocxFileName)]
        private static extern unsafe IntPtr svg_getPictureRect(IntPtr ctrl, byte* image, int stride, int ystride, int dleft, int dtop, int dright, int dbottom, int sleft, int stop, int sright, int sbottom);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToRectangle(IntPtr ctrl, Int32 left, Int32 top, Int32 right, Int32 bottom);
        /// <summary>
        /// The float travels by reference, so the library returns its value by writing through the
        /// pointer. svg_getZoom wraps this call and returns that float.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_getZoomCF10(IntPtr ctrl, ref float val);
        /// <summary>
        /// The set forms also take ref float. svg_setZoom and svg_setScale pass the address of
        /// their own parameter copy, so nothing written back reaches their callers.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_setZoomCF10(IntPtr ctrl, ref float val);
        [DllImport(ocxFileName)]
        public static extern void svg_setScaleCF10(IntPtr ctrl, ref float val);
        [DllImport(ocxFileName)]
        public static extern void svg_reload(IntPtr ctrl, bool bStatic, bool bKeepZoom);
        /// <summary>
        /// sequence is a String, so it crosses as an ANSI-converted string. The Int32 result is
        /// returned to the caller unchanged.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern Int32 svg_evaluate(IntPtr ctrl, String sequence);
        [DllImport(ocxFileName)]
        public static extern void svg_aboutBox();
        [DllImport(ocxFileName)]
        public static extern void svg_debugDialog();
        [DllImport(ocxFileName)]
        public static extern Int32 svg_startDebugger();
        [DllImport(ocxFileName)]
        public static extern void svg_historyBack(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_historyForward(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToSelection(IntPtr ctrl, bool mode);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToCanvas(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_zoomToViewport(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_center(IntPtr ctrl);
        /// <summary>
        /// This getter and svg_setForceDownload take no control handle, so in these signatures the
        /// setting is not tied to any one control.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern bool svg_getForceDownload();
        [DllImport(ocxFileName)]
        public static extern void svg_setForceDownload(bool mode);
        [DllImport(ocxFileName)]
        public static extern bool svg_getPanMode(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setPanMode(IntPtr ctrl, bool mode);
        [DllImport(ocxFileName)]
        public static extern bool svg_getScrollBars(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setScrollBars(IntPtr ctrl, bool mode);
        [DllImport(ocxFileName)]
        public static extern int svg_getBorder(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setBorder(IntPtr ctrl, Int32 val);
        [DllImport(ocxFileName)]
        public static extern bool svg_getPopup(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setPopup(IntPtr ctrl, bool val);
        [DllImport(ocxFileName)]
        public static extern int svg_getOrientation(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern void svg_setOrientation(IntPtr ctrl, Int32 orientation);
        [DllImport(ocxFileName)]
        public static extern void svg_setHMI(IntPtr ctrl, bool isSelection);
        [DllImport(ocxFileName)]
        public static extern void svg_setLadders(IntPtr ctrl, Int32 nState);
        [DllImport(ocxFileName)]
        public static extern void svg_setHMIFlags(IntPtr ctrl, Int32 nFlags);
        [DllImport(ocxFileName)]
        public static extern void svg_showKeyboardWindow(IntPtr ctrl, bool nShow);
        [DllImport(ocxFileName)]
        public static extern void svg_setIOPanel(IntPtr ctrl, bool nShow);
        [DllImport(ocxFileName)]
        public static extern void svg_showPropertyWindow(IntPtr ctrl, bool nShow);
        [DllImport(ocxFileName)]
        public static extern void svg_saveLadders(IntPtr ctrl);
        /// <summary>
        /// Returns another opaque handle obtained from the control. The calls below take handles of
        /// this kind as iHandle.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_document(IntPtr ctrl);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getInnerHeight(IntPtr pControl);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getInnerWidth(IntPtr pControl);
        /// <summary>
        /// The text goes over as bytes rather than as a String, so UTF-8 content from
        /// ConvertAutoToAnsi reaches the parser without code-page conversion. svg_parseSVG has the
        /// same shape.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_parseXML(IntPtr pControl, Byte[] Text);
        [DllImport(ocxFileName, EntryPoint = "svg_getURL")]
        private static extern IntPtr svg_getURL(IntPtr pControl, Byte[] MaybeRelative);
        [DllImport(ocxFileName)]
        public static extern void svg_setSrc(IntPtr pControl, Byte[] Src);
        [DllImport(ocxFileName, EntryPoint = "svg_getSrc")]
        private static extern IntPtr svg_getSrc(IntPtr pControl);
        /// <summary>
        /// Fills a caller-supplied StringBuilder. Within this class, only svg_printNode2 calls it,
        /// with a fixed capacity.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_printNode")]
        private static extern void svg_printNode(System.IntPtr node, System.Text.StringBuilder buffer);
        [DllImport(ocxFileName)]
        public static extern void svg_setOverflow(IntPtr pControl, bool mode);
        [DllImport(ocxFileName)]
        public static extern void svg_setViewboxBorder(IntPtr pControl, bool isVievbox);
        [DllImport(ocxFileName, EntryPoint = "svg_getXMLheader")]
        private static extern IntPtr svg_getXMLheader(IntPtr pControl);
        [DllImport(ocxFileName, EntryPoint = "svg_getDoctype")]
        private static extern IntPtr svg_getDoctype(IntPtr pControl);
        /// <summary>
        /// The library fills the four out ints through pointers to the caller's variables, in the
        /// order left, top, right, bottom.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_getViewbox(IntPtr pControl, out int left, out int top, out int right, out int bottom);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_parseSVG(IntPtr pControl, Byte[] Text);
        /// <summary>
        /// These private name and value readers follow one pattern with their 2 wrappers below: the
        /// returned pointer is copied into a String before the wrapper returns.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_getName")]
        private static extern IntPtr svg_getName(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getValue")]
        private static extern IntPtr svg_getValue(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getPropertyValue")]
        private static extern IntPtr svg_getPropertyValue(IntPtr iHandle, Byte[] name);
        [DllImport(ocxFileName)]
        public static extern void svg_setValue(IntPtr iHandle, Byte[] val);
        [DllImport(ocxFileName)]
        public static extern void svg_setProperty(IntPtr iHandle, Byte[] name, Byte[] val);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getOwnerElement(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern void svg_removeProperty(IntPtr iHandle, Byte[] name);
        /// <summary>
        /// svg_getFirstProperty and svg_getNextProperty return IntPtr handles, which the property
        /// readers in this group take as iHandle.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getFirstProperty(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getStyleName")]
        private static extern IntPtr svg_getStyleName(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getStyleValue")]
        private static extern IntPtr svg_getStyleValue(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern bool svg_isStandardStyle(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getNextProperty(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getLength(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getData")]
        private static extern IntPtr svg_getData(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern void svg_appendData(IntPtr iHandle, Byte[] arg);
        /// <summary>
        /// offset and count are passed as Int32 as given. The inserted or replacing text is a
        /// caller-built Byte[].
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_insertData(IntPtr iHandle, Int32 offset, Byte[] arg);
        [DllImport(ocxFileName)]
        public static extern void svg_deleteData(IntPtr iHandle, Int32 offset, Int32 count);
        [DllImport(ocxFileName)]
        public static extern void svg_replaceData(IntPtr iHandle, Int32 offset, Int32 count, Byte[] arg);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getDocumentElement(IntPtr iHandle);
        /// <summary>
        /// Both calls return IntPtr handles for nodes built from the given bytes. The insertBefore,
        /// replaceChild and appendChild calls further down take such handles as their new-child
        /// argument.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_createElement(IntPtr iHandle, Byte[] data);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_createTextNode(IntPtr iHandle, Byte[] data);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getElementById(IntPtr iHandle, Byte[] data);
        /// <summary>
        /// Unlike the other EntryPoint imports, this one is public. svg_getComputedTextLength wraps
        /// it with a local float that starts at zero.
        /// </summary>
        [DllImport(ocxFileName, EntryPoint = "svg_getComputedTextLengthCF10")]
        public static extern void svg_getComputedTextLengthCF10(IntPtr iHandle, ref float val);
        [DllImport(ocxFileName, EntryPoint = "svg_getTagName")]
        private static extern IntPtr svg_getTagName(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern void svg_setAttribute(IntPtr iHandle, Byte[] name, Byte[] val);
        [DllImport(ocxFileName, EntryPoint = "svg_getAttribute")]
        private static extern IntPtr svg_getAttribute(IntPtr iHandle, Byte[] name);
        [DllImport(ocxFileName)]
        public static extern void svg_removeAttribute(IntPtr iHandle, Byte[] name);
        [DllImport(ocxFileName, EntryPoint = "svg_getId")]
        private static extern IntPtr svg_getId(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getFirstAttribute(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getStyle(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getElementsByTagName(IntPtr iHandle, Byte[] name);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getChildNodes(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern void svg_beginElement(IntPtr iHandle);
        /// <summary>
        /// The matrix calls use float[] buffers. An array of floats is blittable, so it is pinned
        /// and passed as a pointer, and values the library writes into result are visible in the
        /// caller's array after the call. No length is passed, so each array must be at least as
        /// long as the library reads or writes.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_getCTM(IntPtr iHandle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_setCTM(IntPtr iHandle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_getScreenCTM(IntPtr iHandle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_setScreenCTM(IntPtr iHandle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_getTransformToElement(IntPtr iHandle, IntPtr iOther, float[] result);
        /// <summary>
        /// bUseCapture is declared Int32 rather than bool. Four bytes cross either way, and the
        /// caller's integer is passed directly.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_addEventListener(IntPtr iHandle, Byte[] Type, Byte[] Expression, Int32 bUseCapture);
        [DllImport(ocxFileName)]
        public static extern void svg_removeEventListener(IntPtr iHandle, Byte[] Type, Byte[] Expression, Int32 bUseCapture);
        [DllImport(ocxFileName)]
        public static extern void svg_setNodeValue(IntPtr iHandle, Byte[] strValue);
        [DllImport(ocxFileName, EntryPoint = "svg_getNodeName")]
        private static extern IntPtr svg_getNodeName(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getNodeValue")]
        private static extern IntPtr svg_getNodeValue(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern void svg_setNodeType(IntPtr iHandle, Int32 type);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getNodeType(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getParentNode(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getFirstChild(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getLastChild(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getPreviousSibling(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getNextSibling(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getOwnerDocument(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_insertBefore(IntPtr iHandle, IntPtr iHandleNewChild, IntPtr iHandleRefChild);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_replaceChild(IntPtr iHandle, IntPtr iHandleNewChild, IntPtr iHandleOldChild);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_removeChild(IntPtr iHandle, IntPtr iHandleRefChild);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_appendChild(IntPtr iHandle, IntPtr iHandleNewChild);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_cloneNode(IntPtr iHandle, bool bDeep);
        [DllImport(ocxFileName)]
        public static extern bool svg_hasChildNodes(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getTarget(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern IntPtr svg_getCurrentTarget(IntPtr iHandle);
        /// <summary>
        /// Each event reader takes an event handle and returns an Int32 as the library reports it.
        /// svg_getType is the only event reader here that returns text, so it goes through a
        /// wrapper.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getClientX(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getClientY(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getScreenX(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getScreenY(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getKeyCode(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getCharCode(IntPtr iHandle);
        [DllImport(ocxFileName, EntryPoint = "svg_getType")]
        private static extern IntPtr svg_getType(IntPtr iHandle);
        [DllImport(ocxFileName)]
        public static extern Int32 svg_getButton(IntPtr iHandle);
        /// <summary>
        /// Matrix arithmetic on caller arrays; none of these calls takes a control or node handle,
        /// and result is written by the library.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_matrixTransform(float[] Point, float[] Matrix, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_multiply(float[] Params1, float[] Params2, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_inverse(float[] Params1, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_flipX(float[] Params1, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_flipY(float[] Params1, float[] result);
        /// <summary>
        /// The CF10 forms take each scalar by reference. The wrappers svg_translate through
        /// svg_skewY, below, accept plain floats and pass references to their own parameters.
        /// </summary>
        [DllImport(ocxFileName)]
        public static extern void svg_translateCF10(float[] Params1, ref float fX, ref float fY, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_scaleCF10(float[] Params1, ref float fScale, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_scaleNonUniformCF10(float[] Params1, ref float fScaleX, ref float fScaleY, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_rotateCF10(float[] Params1, ref float fAngle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_rotateFromVectorCF10(float[] Params1, ref float fX, ref float fY, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_skewXCF10(float[] Params1, ref float fAngle, float[] result);
        [DllImport(ocxFileName)]
        public static extern void svg_skewYCF10(float[] Params1, ref float fAngle, float[] result);

        /// <summary>
        /// Copies the description into a managed String before returning, so the result stays
        /// usable whatever the library later does with its buffer. The native call must return a
        /// non-zero pointer to zero-terminated bytes, because GetMarshString reads from it with no
        /// check.
        /// </summary>
        public static String svg_getUndoGroupDescription2(IntPtr pControl, int iGroupIndex)
        {
            IntPtr strName = svg_getUndoGroupDescription(pControl, iGroupIndex);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// Same pattern as svg_getUndoGroupDescription2, but it calls svg_getRedoGroupDescription;
        /// iGroupIndex is passed unchanged.
        /// </summary>
        public static String svg_getRedoGroupDescription2(IntPtr pControl, int iGroupIndex)
        {
            IntPtr strName = svg_getRedoGroupDescription(pControl, iGroupIndex);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// Returns the matrix as text decoded by GetMarshString. Parsing that text into numbers is
        /// left to the caller.
        /// </summary>
        public static String svg_getObjectMatrix2(IntPtr element, bool noZoom) 
        {
            IntPtr strName = svg_getObjectMatrix(element, noZoom);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// flval starts at 0.0 and is passed by reference, so the result is whatever the library
        /// stores there; if the library stores nothing, 0 comes back.
        /// </summary>
        public static float svg_getZoom(IntPtr ctrl)
        {
            float flval = (float)0.0;
            svg_getZoomCF10(ctrl, ref flval);

            return flval;
        }
        /// <summary>
        /// val is this method's own copy, so the library receives its address, and a change made
        /// through that address never reaches the caller's variable.
        /// </summary>
        public static void svg_setZoom(IntPtr ctrl, float val)
        {
            svg_setZoomCF10(ctrl, ref val);
        }
        /// <summary>
        /// Same copy-and-reference pattern as svg_setZoom, calling svg_setScaleCF10.
        /// </summary>
        public static void svg_setScale(IntPtr ctrl, float val)
        {
            svg_setScaleCF10(ctrl, ref val);
        }
        /// <summary>
        /// MaybeRelative goes in as raw bytes, for example from ConvertAutoToAnsi, and the URL text
        /// comes back through GetMarshString.
        /// </summary>
        public static String svg_getURL2(IntPtr pControl, Byte[] MaybeRelative) 
        {
            IntPtr strName = svg_getURL(pControl, MaybeRelative);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// The String form of svg_getSrc. The setter, svg_setSrc, takes Byte[], so a round trip
        /// goes through ConvertAutoToAnsi on the way in and GetMarshString on the way out.
        /// </summary>
        public static String svg_getSrc2(IntPtr pControl) 
        {
            IntPtr strName = svg_getSrc(pControl);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// Allocates a builder with a capacity of 256*1024 = 262,144 characters, which sets the
        /// size of the buffer the marshaler hands to svg_printNode. ToString then returns the text
        /// copied back from that buffer. The capacity is the same for every node.
        /// </summary>
        public static String svg_printNode2(IntPtr node) 
        {
            StringBuilder sbVal = new StringBuilder(256*1024);
            svg_printNode(node, sbVal);

            return sbVal.ToString();
        }
        /// <summary>
        /// Same read-and-copy pattern, with the control handle as the only argument.
        /// </summary>
        public static String svg_getXMLheader2(IntPtr pControl) 
        {
            IntPtr strName = svg_getXMLheader(pControl);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getDoctype2(IntPtr pControl) 
        {
            IntPtr strName = svg_getDoctype(pControl);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getName2(IntPtr iHandle)
        {
            IntPtr strName = svg_getName(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getValue2(IntPtr iHandle)
        {
            IntPtr strName = svg_getValue(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// name is passed as raw bytes, so the caller encodes it, for instance with
        /// ConvertAutoToAnsi; the value comes back as a copied String.
        /// </summary>
        public static String svg_getPropertyValue2(IntPtr iHandle, Byte[] name)
        {
            IntPtr strName = svg_getPropertyValue(iHandle, name);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getStyleName2(IntPtr iHandle)
        {
            IntPtr strName = svg_getStyleName(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getStyleValue2(IntPtr iHandle)
        {
            IntPtr strName = svg_getStyleValue(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// GetMarshString stops at the first zero byte, so this text ends there whatever
        /// svg_getLength reports for the same handle.
        /// </summary>
        public static String svg_getData2(IntPtr iHandle)
        {
            IntPtr strName = svg_getData(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// Same zero-initialized reference pattern as svg_getZoom, applied to the CF10 text-length
        /// import.
        /// </summary>
        public static float svg_getComputedTextLength(IntPtr iHandle)
        {
            float flval = (float)0.0;
            svg_getComputedTextLengthCF10(iHandle, ref flval);

            return flval;
        }
        public static String svg_getTagName2(IntPtr iHandle) 
        {
            IntPtr strName = svg_getTagName(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// The attribute name goes in as caller-encoded bytes, and the value comes back copied into
        /// a new String on each call.
        /// </summary>
        public static String svg_getAttribute2(IntPtr iHandle, Byte[] name)
        {
            IntPtr strName = svg_getAttribute(iHandle, name);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getId2(IntPtr iHandle) 
        {
            IntPtr strName = svg_getId(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getNodeName2(IntPtr iHandle) 
        {
            IntPtr strName = svg_getNodeName(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        public static String svg_getNodeValue2(IntPtr iHandle) 
        {
            IntPtr strName = svg_getNodeValue(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }
        /// <summary>
        /// Event type as text; the other event readers return Int32 or IntPtr directly.
        /// </summary>
        public static String svg_getType2(IntPtr iHandle) 
        {
            IntPtr strName = svg_getType(iHandle);
            String strVal = GetMarshString(strName);

            return strVal;
        }

        /// <summary>
        /// Passes fX and fY by reference to this method's copies, so callers can supply plain
        /// values and literals, which C# cannot pass by ref.
        /// </summary>
        public static void svg_translate(
          float[] Params1,
          float fX,
          float fY,
          float[] result)
        {
            svg_translateCF10(Params1, ref fX, ref fY, result);
        }
        /// <summary>
        /// Same copy-and-reference adaptation for a single uniform scale factor.
        /// </summary>
        public static void svg_scale(
          float[] Params1,
          float fScale,
          float[] result)
        {
            svg_scaleCF10(Params1, ref fScale, result);
        }
        /// <summary>
        /// Same adaptation with two factors, each passed by reference to its own copy.
        /// </summary>
        public static void svg_scaleNonUniform(
          float[] Params1,
          float fScaleX,
          float fScaleY,
          float[] result)
        {
            svg_scaleNonUniformCF10(Params1, ref fScaleX, ref fScaleY, result);
        }
        /// <summary>
        /// Same adaptation for a single angle.
        /// </summary>
        public static void svg_rotate(
          float[] Params1,
          float fAngle,
          float[] result)
        {
            svg_rotateCF10(Params1, ref fAngle, result);
        }
        /// <summary>
        /// Same adaptation for the two vector components.
        /// </summary>
        public static void svg_rotateFromVector(
          float[] Params1,
          float fX,
          float fY,
          float[] result)
        {
            svg_rotateFromVectorCF10(Params1, ref fX, ref fY, result);
        }
        /// <summary>
        /// Same adaptation for the skew angle along x.
        /// </summary>
        public static void svg_skewX(
          float[] Params1,
          float fAngle,
          float[] result)
        {
            svg_skewXCF10(Params1, ref fAngle, result);
        }
        /// <summary>
        /// Same adaptation for the skew angle along y.
        /// </summary>
        public static void svg_skewY(
          float[] Params1,
          float fAngle,
          float[] result)
        {
            svg_skewYCF10(Params1, ref fAngle, result);
        }

        /// <summary>
        /// Reads a zero-terminated single-byte string from native memory, one byte at a time, and
        /// stops at the first zero. The zero is not copied, so bytes 0x41 0x42 0x00 read three
        /// bytes and give "AB". A zero first byte gives an empty string. The pointer is only read
        /// here, never freed. Decoding goes through Encoding.UTF8, matching the bytes that
        /// ConvertAutoToAnsi produces.
        /// </summary>
        internal static String GetMarshString(System.IntPtr ptr)
        {
            Encoding ASCIIEncoding = Encoding.ASCII;
            // Encoding.Unicode is UTF-16 little-endian, the form in which the final String is
            // built.
            Encoding unicode = Encoding.Unicode;

            byte b;
            int x = 0;
            // An ArrayList of boxed bytes grows as bytes are read, because the length is not known
            // until the zero is found.
            System.Collections.ArrayList array = new System.Collections.ArrayList();
            do 
            {
                // x is the byte offset from ptr, so each pass reads the next byte. The loop ends
                // after it has read the zero itself.
                b = Marshal.ReadByte(ptr, x);
                if (b != 0)
                    array.Add(b);
                x++;
            }
            while (b != 0);

            // Sized to the non-zero bytes only: for 41 42 00, Count is 2.
            byte[] asciiBytes = new byte[array.Count];
            // ArrayList.CopyTo unboxes each stored byte into the typed array.
            array.CopyTo(asciiBytes);
            // The UTF-8-to-UTF-16 round trip yields the same characters that decoding asciiBytes
            // with UTF-8 directly would give.
            byte[] unicodeBytes = System.Text.Encoding.Convert(Encoding.UTF8, unicode, asciiBytes);

            // Bytes that are not valid UTF-8 have already become U+FFFD during the conversion. For
            // example, a lone 0xE9 gives one replacement character, while C3 A9 gives é.
            String strVal = unicode.GetString(unicodeBytes, 0, unicodeBytes.Length);

            return strVal;
        }
        /// <summary>
        /// Produces the zero-terminated UTF-8 byte arrays passed to the Byte[] imports. For "é",
        /// Encoding.Unicode gives E9 00, the conversion gives C3 A9, and the result is C3 A9 00. An
        /// empty string gives a one-byte array holding 0, and null throws ArgumentNullException
        /// from GetBytes. Neither encoding step adds a byte-order mark.
        /// </summary>
        internal static Byte[] ConvertAutoToAnsi(String input)
        {

            // The variable named unicode holds Encoding.UTF8, the target encoding, and Default
            // holds Encoding.Unicode, the UTF-16 source.
            Encoding unicode = Encoding.UTF8;
            Encoding Default = Encoding.Unicode;

            Byte[] unicodeBytes = Default.GetBytes(input);
            Byte[] ansiBytes = System.Text.Encoding.Convert(Default, unicode, unicodeBytes);
            // One extra slot holds the terminator: "AB" converts to 41 42 and ends as 41 42 00,
            // length 3. A U+0000 inside input also becomes a zero byte, so a reader that stops at
            // the first zero, as GetMarshString does, sees only the text before it.
            byte[] finalAnsi = new byte[ansiBytes.Length + 1];
            ansiBytes.CopyTo(finalAnsi, 0);
            finalAnsi[ansiBytes.Length] = 0;

            return finalAnsi;
        }

    }
}
