/*
 * Reads a PDF file by scanning its raw bytes as text. It locates the startxref offset and reads
 * the cross-reference section there into a list of entry lines indexed by object number, then
 * takes the /Root object number from the trailer. From the root it follows /Pages to /Count and
 * /Kids. For each page object it reads the MediaBox width and height, maps each /Font resource to
 * a GDI+ Font, decodes each /XObject image stream into a Bitmap and records the /Contents object
 * number, all stored in mainContainer. Every step reads through the single FileStream field using
 * byte-wise search helpers that seek to their own start offset, so OpenFile must run first; Close
 * or Dispose disposes the loaded bitmaps and closes the stream.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace Dorvodor.IQ.Reporting
{
    public class PdfReader
        : IDisposable
    {
        /// <summary>
        /// Leaves stream null, so every parsing and search method returns early until OpenFile is
        /// called.
        /// </summary>
        public PdfReader()
        {
            mainContainer.xrefTableList = null;
            mainContainer.rootObject = 0;
        }

        /// <summary>
        /// Opens and parses the file at once, so any FormatException or file error from OpenFile
        /// surfaces from this constructor.
        /// </summary>
        public PdfReader(string path)
        {
            mainContainer.xrefTableList = null;
            mainContainer.rootObject = 0;

            OpenFile(path);
        }

        /// <summary>
        /// Opens the file and loads its xref table and page table.
        /// </summary>
        /// <param name="path">Path of the PDF document.</param>
        public void OpenFile(string path)
        {
            // The xref table must be loaded first: BuildPageTable resolves the root, pages and
            // page objects through XrefEntry and rootObject, which LoadXRefTable fills.
            stream = File.OpenRead(path);
            LoadXRefTable();
            BuildPageTable();
        }

        /// <summary>
        /// Overridden. Closes underlying file stream and resources if necessary.
        /// </summary>
        /// <param name="disposing">If true all unmanaged resources are released as well as managed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released here.
            if ( disposing )
            {
                Close();
            }
        }

        /// <summary>
        /// Load the Xref object table by parsing the file's last trailer.
        /// Initialize mainContainer.xrefTableList and mainContainer.rootObject
        /// with their proper values from the file.
        /// </summary>
        private void LoadXRefTable()
        {
            if (stream == null)
                return;

            long trailer_index = -1;
            long startXRef_Index = -1;

            string requestedStr = "startxref";
            // The search scans from byte 0, so the first "startxref" in the file is the one used;
            // FindNumber then skips the whitespace after the keyword to its first digit.
            startXRef_Index = IndexOf(requestedStr) + requestedStr.Length;
            startXRef_Index = FindNumber(startXRef_Index);


            // FindNumber returns -1 only when it reaches the end of the file without meeting a
            // digit.
            if (startXRef_Index < 0)
                throw new FormatException("The specified file is not a valid PDF document.");

            //С начала последней секции Xref найти ближайший конецстроки
            char[] linefeed = { '\n', '\r' };
            long linetFindIndex = this.IndexOf(linefeed, startXRef_Index);
            if (linetFindIndex < 0)
                throw new FormatException("The specified file is not a valid PDF document.");

            //Получить указатель этой последней секции Xref
            requestedStr = this.Substring(startXRef_Index, linetFindIndex - startXRef_Index);
            // The offset text runs from its first digit up to the next CR or LF, so for
            // "startxref\n1234\n" the substring is "1234" and lastXrefPos becomes 1234.
            Int64 lastXrefPos = Convert.ToInt64(requestedStr);

            //С начала последней секции Xref найти trailer
            trailer_index = this.IndexOf("trailer", lastXrefPos);

            //строки последней секции Xref
            string xrefText = this.Substring(lastXrefPos, trailer_index - lastXrefPos);
            // Replacing CR with LF turns a CRLF ending into two LFs, which the second Replace
            // collapses into one, so both line-ending styles split the same way.
            xrefText = xrefText.Replace('\r', '\n').Replace("\n\n", "\n").Trim();

            // Skips two lines: the "xref" keyword and the subsection header that gives the first
            // object number and the count.
            startXRef_Index = xrefText.IndexOf('\n') + 1;
            startXRef_Index = xrefText.IndexOf('\n', (int)startXRef_Index) + 1;

            // Each remaining line is one entry such as "0000000015 00000 n", and its array index
            // is taken as the object number, so this relies on a single subsection starting at
            // object 0.
            mainContainer.xrefTableList = xrefText.Substring((int)startXRef_Index, xrefText.Length - (int)startXRef_Index).Split(new char[] { '\n' });

            //С начала trailer последней секции Xref найти корневой контейнер
            startXRef_Index = IndexOf("/Root ", lastXrefPos) + "/Root ".Length;
            // The /Root key is searched from the xref start, so it is found in the trailer after
            // it; for "/Root 1 0 R" the number read up to the next space is 1.
            startXRef_Index = FindNumber(startXRef_Index);
            linetFindIndex = IndexOf(' ', startXRef_Index);

            //Запомнить его индекс
            mainContainer.rootObject = Convert.ToInt32(Substring(startXRef_Index, linetFindIndex - startXRef_Index));
        }

        /// <summary>
        /// Build the page list, each with /MediaBox size and /Contents stream object index.
        /// </summary>
        private void BuildPageTable()
        {
            if (stream == null)
                return;

            long startXRef_Index = -1;
            long rootObjectIndex = -1;
            // The text of an xref entry before its first space is the object's byte offset, so
            // "0000000015 00000 n" gives 15, and the /Pages search starts there.
            startXRef_Index = XrefEntry(mainContainer.rootObject).IndexOf(' ');
            startXRef_Index = Convert.ToInt64(XrefEntry(mainContainer.rootObject).Substring(0, (int)startXRef_Index).Trim());

            startXRef_Index = IndexOf("/Pages ", startXRef_Index) + "/Pages ".Length;
            startXRef_Index = FindNumber(startXRef_Index);
            rootObjectIndex = IndexOf(' ', startXRef_Index);

            // The pages object number is read up to the next space, then resolved to its byte
            // offset the same way as the root.
            int pagesObjectIndex = Convert.ToInt32(Substring(startXRef_Index, rootObjectIndex - startXRef_Index));
            startXRef_Index = XrefEntry(pagesObjectIndex).IndexOf(' ');
            startXRef_Index = Convert.ToInt64(XrefEntry(pagesObjectIndex).Substring(0, (int)startXRef_Index).Trim());
            startXRef_Index = IndexOf("/Count ", startXRef_Index) + "/Count ".Length;
            startXRef_Index = FindNumber(startXRef_Index);
            // The count ends at a space, slash or line break, so both "/Count 3 " and "/Count
            // 3/Kids" yield 3.
            char[] linefeed = { ' ', '/', '\n', '\r' };
            rootObjectIndex = IndexOf(linefeed, startXRef_Index);
            rootObjectIndex = Convert.ToInt32(Substring(startXRef_Index, rootObjectIndex - startXRef_Index));
            // The page count is bounded by the number of xref entries before it sizes the page
            // array.
            if (rootObjectIndex < 0 || rootObjectIndex > mainContainer.xrefTableList.Length)
                throw new FormatException("The specified file is not a valid PDF document.");
            mainContainer.pageList = new PdfPage[rootObjectIndex];
            // /Kids is searched from the /Count value onward, so the Pages dictionary must list
            // /Count before /Kids.
            startXRef_Index = IndexOf("/Kids [", startXRef_Index) + "/Kids [".Length;
            startXRef_Index = FindNumber(startXRef_Index);

            for ( int i = 0; i < mainContainer.pageList.Length; i++ )
            {
                // Each kid reference is read as the digits up to the next space; for every kid but
                // the last, the scan jumps to the following "R" and then to the next digit, so "[4
                // 0 R 7 0 R]" gives page objects 4 and 7.
                mainContainer.pageList[i].pageMain = Convert.ToInt32(Substring(startXRef_Index, IndexOf(' ', startXRef_Index) - startXRef_Index));
                if ( i + 1 != mainContainer.pageList.Length )
                {
                    startXRef_Index = IndexOf('R', startXRef_Index);
                    startXRef_Index = FindNumber(startXRef_Index);
                }
            }

            // Pages are parsed only after all object numbers are stored, because LoadPage reads
            // pageMain from the array.
            for ( int i = 0; i < mainContainer.pageList.Length; i++ )
            {
                LoadPage(i);
            }
        }

        /// <summary>
        /// Determine the proper integer offset for the main objects in the xref table. 
        /// This is needed because the xref table offsets are relative to the first 
        ///     index in teh xref table (not zero).
        /// </summary>
        /// <param name="pageIndex"></param>
        private void LoadPage(int pageIndex)
        {
            if (stream == null)
                return;

            long startXRef_Index = -1;

            long rootObjectIndex = -1;

            int xrefObjectIndex = mainContainer.pageList[pageIndex].pageMain;

            // Resolves the page's object number to its byte offset through its xref entry; every
            // property search below starts at that offset.
            int xrefObjectOffset = Convert.ToInt32(XrefEntry(xrefObjectIndex).Substring(0, XrefEntry(xrefObjectIndex).IndexOf(' ')));

            LoadPageSize(pageIndex, xrefObjectOffset);

            LoadPageFonts(pageIndex, xrefObjectOffset);

            LoadPageImages(pageIndex, xrefObjectOffset);


            //С начала первого тэга xref найти тэг контента страницы
            startXRef_Index = IndexOf("/Contents ", xrefObjectOffset) + "/Contents ".Length;
            // /Contents is read as an object number up to the next space; FindNumber skips a "[",
            // so for a contents array only the first reference is kept.
            startXRef_Index = FindNumber(startXRef_Index);

            rootObjectIndex = IndexOf(' ', startXRef_Index);
            mainContainer.pageList[pageIndex].pageContent = Convert.ToInt32(Substring(startXRef_Index, rootObjectIndex - startXRef_Index).Trim());
        }

        private void LoadPageSize(int pageIndex, long mainPageIndex)
        {
            if (stream == null)
                return;

            long startXRef_Index = -1;

            startXRef_Index = IndexOf("/MediaBox [", mainPageIndex) + "/MediaBox [".Length;
            startXRef_Index = FindNumber(startXRef_Index);

            // The first "/MediaBox [" after the page offset is used and its entries are split on
            // single spaces, so "[0 0 612 792]" yields width 612 and height 792.
            string[] arrMediaBox = Substring(startXRef_Index, IndexOf(']', startXRef_Index) - startXRef_Index).Trim().Split(new char[] { ' ' });

            Convert.ToInt32(arrMediaBox[0]);
            Convert.ToInt32(arrMediaBox[1]);
            // Each value goes through Convert.ToInt32, so a fractional coordinate such as 595.28
            // raises FormatException.
            mainContainer.pageList[pageIndex].pageWidth = Convert.ToInt32(arrMediaBox[2]);
            mainContainer.pageList[pageIndex].pageHeight = Convert.ToInt32(arrMediaBox[3]);
        }

        private void LoadPageFonts(int pageIndex, long mainPageIndex)
        {
            if (stream == null)
                return;

            long startXRef_Index = -1;
            string[] arrFonts;
            // Takes the text from the slash after "/Font" up to the next ">>" and splits it on
            // '/', so "/Font <</F1 5 0 R/F2 6 0 R>>" gives "F1 5 0 R" and "F2 6 0 R".
            long rootObjectIndex = IndexOf("/Font", mainPageIndex) + "/Font".Length;
            rootObjectIndex = IndexOf('/', rootObjectIndex) + 1;
            arrFonts = Substring(rootObjectIndex, IndexOf(">>", rootObjectIndex) - rootObjectIndex).Trim().Split(new char[] { '/' });

            mainContainer.pageList[pageIndex].pageFonts = new PdfFont[arrFonts.Length];
            for ( int i = 0; i < arrFonts.Length; i++ )
            {
                // The resource name is the text before the first space ("F1"), and the object
                // number is the text between the first and second spaces (5).
                mainContainer.pageList[pageIndex].pageFonts[i].PdfName = arrFonts[i].Substring(0, arrFonts[i].IndexOf(' '));
                startXRef_Index = arrFonts[i].IndexOf(' ') + 1;
                int xrefObjectIndex = Convert.ToInt32(arrFonts[i].Substring((int)startXRef_Index, arrFonts[i].IndexOf(' ', (int)startXRef_Index) - (int)startXRef_Index));
                int xrefObjectOffset = Convert.ToInt32(XrefEntry(xrefObjectIndex).Substring(0, XrefEntry(xrefObjectIndex).IndexOf(' ')));
                // The base font is found by searching the whole file from byte 0 for the resource
                // name followed directly by "/BaseFont/", as in "F1/BaseFont/Helvetica/"; the
                // first match wins and the font name ends at the next slash.
                startXRef_Index = IndexOf(mainContainer.pageList[pageIndex].pageFonts[i].PdfName + "/BaseFont/") + mainContainer.pageList[pageIndex].pageFonts[i].PdfName.Length + "/BaseFont/".Length;
                string fontName = Substring(startXRef_Index, IndexOf('/', startXRef_Index) - startXRef_Index);
                FontStyle fontStyle = 0;

                // Standard Times, Courier and Helvetica base fonts map to Times New Roman, Courier
                // New and Arial with matching bold and italic flags; any other name, such as
                // Symbol, falls back to regular Arial.
                switch ( fontName )
                {
                    case "Times-Roman":
                        fontName = "Times New Roman";
                        fontStyle = FontStyle.Regular;
                        break;
                    case "Times-Bold":
                        fontName = "Times New Roman";
                        fontStyle = FontStyle.Bold;
                        break;
                    case "Times-Italic":
                        fontName = "Times New Roman";
                        fontStyle = FontStyle.Italic;
                        break;
                    case "Times-BoldItalic":
                        fontName = "Times New Roman";
                        fontStyle = FontStyle.Bold | FontStyle.Italic;
                        break;
                    case "Courier":
                        fontName = "Courier New";
                        fontStyle = FontStyle.Regular;
                        break;
                    case "Courier-Bold":
                        fontName = "Courier New";
                        fontStyle = FontStyle.Bold;
                        break;
                    case "Courier-Oblique":
                        fontName = "Courier New";
                        fontStyle = FontStyle.Italic;
                        break;
                    case "Courier-BoldOblique":
                        fontName = "Courier New";
                        fontStyle = FontStyle.Bold | FontStyle.Italic;
                        break;
                    case "Helvetica":
                        fontName = "Arial";
                        fontStyle = FontStyle.Regular;
                        break;
                    case "Helvetica-Bold":
                        fontName = "Arial";
                        fontStyle = FontStyle.Bold;
                        break;
                    case "Helvetica-Oblique":
                        fontName = "Arial";
                        fontStyle = FontStyle.Italic;
                        break;
                    case "Helvetica-BoldOblique":
                        fontName = "Arial";
                        fontStyle = FontStyle.Bold | FontStyle.Italic;
                        break;
                    default:
                        fontName = "Arial";
                        fontStyle = FontStyle.Regular;
                        break;
                }

                // Every font is created at a fixed size of 10, which this Font constructor
                // measures in points.
                mainContainer.pageList[pageIndex].pageFonts[i].Object = new Font(fontName, 10, fontStyle);
            }
        }

        private void LoadPageImages(int pageIndex, long mainPageIndex)
        {
            if (stream == null)
                return;

            long startXRef_Index = -1;

            // Cleared first, so a page without image resources ends up with a null image array.
            mainContainer.pageList[pageIndex].pageImages = null;

            long endImage_Index = IndexOf("endobj", mainPageIndex);
            long startImage_Index = IndexOf("/XObject", mainPageIndex);

            // Image resources count only when /XObject appears before the page object's "endobj";
            // IndexOf returns -1 for an absent keyword, so a missing "endobj" also skips images.
            if (startImage_Index >= 0 && startImage_Index < endImage_Index)
            {
                startImage_Index += "/XObject".Length;
                startImage_Index = IndexOf('/', startImage_Index) + 1;
                // Parsed like the font list, so "/XObject <</Im1 8 0 R>>" gives the entry "Im1 8 0
                // R", with resource name "Im1" and object number 8.
                string[] imagesList = Substring(startImage_Index, IndexOf(">>", startImage_Index) - startImage_Index).Trim().Split(new char[] { '/' });
                mainContainer.pageList[pageIndex].pageImages = new PdfImage[imagesList.Length];
                for ( int i = 0; i < imagesList.Length; i++ )
                {
                    mainContainer.pageList[pageIndex].pageImages[i].PdfName = imagesList[i].Substring(0, imagesList[i].IndexOf(' '));

                    startXRef_Index = imagesList[i].IndexOf(' ') + 1;
                    int xrefObjectIndex = Convert.ToInt32(imagesList[i].Substring((int)startXRef_Index, imagesList[i].IndexOf(' ', (int)startXRef_Index) - (int)startXRef_Index));
                    int xrefObjectOffset = Convert.ToInt32(XrefEntry(xrefObjectIndex).Substring(0, XrefEntry(xrefObjectIndex).IndexOf(' ')));

                    startXRef_Index = IndexOf("<<", xrefObjectOffset) + "<<".Length;
                    // The image dictionary, from the first "<<" after the object offset to the
                    // next ">>", is split into lines, so each key is expected on its own line; on
                    // a line holding several keys only the first matching branch below applies.
                    string[] imageProperties = Substring(startXRef_Index, IndexOf(">>", startXRef_Index) - startXRef_Index).Replace('\r', '\n').Replace("\n\n", "\n").Trim().Split(new char[] { '\n' });

                    int imageLength = -1;
                    foreach ( string line in imageProperties )
                    {
                        string s = line.Trim();
                        if ( (startXRef_Index = s.IndexOf("/Name ")) >= 0 )
                        {
                            // /Name replaces the resource name with the text after the next slash,
                            // so "/Name /Im1" yields "Im1".
                            startXRef_Index = s.IndexOf('/', (int)startXRef_Index + 1) + 1;
                            mainContainer.pageList[pageIndex].pageImages[i].PdfName = s.Substring((int)startXRef_Index);
                        }
                        else if ( (startXRef_Index = s.IndexOf("/Width ")) >= 0 )
                        {
                            startXRef_Index = FindNumber(s, startXRef_Index);
                            Convert.ToInt32(s.Substring((int)startXRef_Index));
                        }
                        else if ( (startXRef_Index = s.IndexOf("/Height ")) >= 0 )
                        {
                            startXRef_Index = FindNumber(s, startXRef_Index);
                            Convert.ToInt32(s.Substring((int)startXRef_Index));
                        }
                        else if ( (startXRef_Index = s.IndexOf("/Length ")) >= 0 )
                        {
                            startXRef_Index = FindNumber(s, startXRef_Index);
                            // /Length must be a direct integer: FindNumber returns the first
                            // digit's index, so "/Length 5120" gives 5120, while an indirect "9 0
                            // R" makes Convert.ToInt32 throw FormatException.
                            imageLength = Convert.ToInt32(s.Substring((int)startXRef_Index));
                        }
                    }


                    startXRef_Index = IndexOf("stream", xrefObjectOffset) + "stream".Length;
                    // Data starts after the "stream" keyword and the CR and LF bytes that NewLine
                    // skips.
                    startXRef_Index = NewLine(startXRef_Index);

                    // The length must be non-negative and fit in the file after the data start;
                    // imageLength stays -1 when no /Length line was found.
                    if (startXRef_Index < 0 || imageLength < 0 || imageLength > stream.Length - startXRef_Index)
                        throw new FormatException("The specified file is not a valid PDF document.");

                    byte[] imageData = new byte[imageLength];
                    Read(imageData, startXRef_Index, imageLength);
                    MemoryStream ms = new MemoryStream(imageData);

                    // GDI+ needs the source stream for the lifetime of a Bitmap built from it, so
                    // the decoded image is copied into a new Bitmap before the memory stream is
                    // closed; data that is not an image file GDI+ can read, such as JPEG bytes,
                    // makes the constructor throw ArgumentException.
                    using (Bitmap decoded = new Bitmap(ms))
                    {
                        mainContainer.pageList[pageIndex].pageImages[i].Object = new Bitmap(decoded);
                    }

                    ms.Close();
                    ms = null;
                }
            }
        }

        public long IndexOf(string requestedString)
        {
            if (stream == null)
                return -1;

            // Searches from byte 0 and returns the first occurrence.
            return IndexOf(requestedString, true);
        }

        public long IndexOf(string requestedString, long startPosition)
        {
            if (stream == null)
                return -1;

            return IndexOf(requestedString, startPosition, true);
        }

        public long IndexOf(string requestedString, bool continueCheckingStream)
        {
            if (stream == null)
                return -1;

            long linePosition = 0;
            return IndexOf(requestedString, linePosition, continueCheckingStream);
        }

        public long IndexOf(string requestedString, long startPosition, bool continueCheckingStream)
        {
            if (stream == null)
                return -1;

            // Each byte, cast to a char, is compared with the string's characters, so only
            // single-byte text such as PDF keywords can match. Returns the start offset of the
            // match, or -1 for an empty string, a negative start or no match; after a match the
            // stream sits just past its last character.
            long requestedStringIndex = -1;
            if (stream != null)
            {
                if (startPosition >= 0)
                {
                    stream.Position = startPosition;

                    if (requestedString.Length > 0)
                    {
                        int streamByte;
                        char currentChar = (char)0;
                        do
                        {
                            streamByte = stream.ReadByte();
                            if (streamByte != -1)
                            {
                                currentChar = (char)streamByte;
                                if (currentChar == requestedString[0])
                                {
                                    requestedStringIndex = (long)(stream.Position - 1);
                                    if (requestedString.Length > 1)
                                    {
                                        // The recursive call reads just one byte per level because
                                        // continueCheckingStream is false, so the rest of the
                                        // string must follow contiguously; searching "obj" in
                                        // "oxobj" fails at 'x', resumes at offset 1 and then
                                        // returns 2.
                                        if (IndexOf(requestedString.Substring(1), requestedStringIndex + 1, false) >= 0)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            stream.Position = requestedStringIndex + 1;
                                            requestedStringIndex = -1;
                                        }
                                    }
                                    else
                                        break;
                                }
                            }
                        } while ((streamByte != -1) && (continueCheckingStream != false));
                    }
                }

                return requestedStringIndex;
            }
            else
                return requestedStringIndex;
        }

        public long IndexOf(char ch)
        {
            if (stream == null)
                return -1;
            long startPosition = 0;
            return IndexOf(ch, startPosition);
        }

        public long IndexOf(char ch, long startPosition)
        {
            if (stream == null)
                return -1;
            char[] arr = new char[1];
            arr[0] = ch;
            return IndexOf(arr, startPosition);
        }

        /// <summary>
        /// Returns the offset of the first byte at or after startPosition equal to any character in
        /// charArray, leaving the stream just past it; at end of file the position is reset to 0,
        /// so the same Position - 1 expression yields -1.
        /// </summary>
        public long IndexOf(char[] charArray, long startPosition)
        {
            if (stream == null)
                return -1;

            stream.Position = startPosition;
            int streamByte = -1;
            bool isFinded = false;
            char ch = (char)0;
            do
            {
                streamByte = stream.ReadByte();
                if (streamByte != -1)
                {
                    ch = (char)streamByte;
                    foreach (char c in charArray)
                    {
                        if (ch == c)
                        {
                            isFinded = true;
                            break;
                        }
                    }
                }
            } while (isFinded == false && streamByte != -1);

            if (streamByte == -1)
                stream.Position = 0;

            return (long)(stream.Position - 1);
        }

        public string Substring(long startPosition, long length)
        {
            // Reads up to length bytes as chars from startPosition, stopping early at end of file.
            // A zero or negative length, or a start at end of file, returns null rather than an
            // empty string.
            if (stream == null)
                return string.Empty;

            int streamByte = -1;
            char currentChar = (char)0;
            StringBuilder builder = new StringBuilder();
            stream.Position = startPosition;
            for ( int i = 0; i < length; i++ )
            {
                streamByte = stream.ReadByte();
                if ( streamByte == -1 )
                {
                    break;
                }
                currentChar = (char)streamByte;
                builder.Append(currentChar);
            }

            // When the loop ended on a byte rather than at end of file, the position steps back
            // one, leaving the stream on the last byte read.
            if ( streamByte != -1 )
            {
                stream.Position--;
            }

            if ( streamByte == (int)(-1) && builder.Length == 0 )
            {
                return null;
            }
            else
            {
                return builder.ToString();
            }
        }

        public long FindNumber(long startPosition)
        {
            // Returns the offset of the first ASCII digit at or after startPosition, or -1 when
            // the end of file comes first, because the position reset to 0 makes Position - 1
            // equal -1.
            if (stream == null)
                return -1;

            stream.Position = startPosition;
            int streamByte = -1;
            char currentChar = (char)0;
            do
            {
                streamByte = stream.ReadByte();
                if (streamByte != -1)
                {
                    currentChar = (char)streamByte;
                }
                if (currentChar >= '0' && currentChar <= '9')
                    break;
            } while (streamByte != -1);

            if (streamByte == -1)
                stream.Position = 0;

            return (long)(stream.Position - 1);
        }

        public long FindNumber(string str, long startPosition)
        {
            // Returns the index of the first digit at or after startPosition in str, or -1 when
            // none comes before the end; for "/Width 640" from 0 it returns 7.
            int i = (int)startPosition;
            while ( ( str[i] < '0' || str[i] > '9' ) && i < str.Length )
            {
                i++;
                if ( i == str.Length )
                {
                    return -1;
                }
            }
            return i;
        }

        private long NewLine(long startPosition)
        {
            // Returns the offset of the first byte after the run of CR and LF bytes at
            // startPosition; callers pass the offset just past "stream" to reach the first data
            // byte.
            if ( stream == null )
                return -1;

            stream.Position = startPosition;
            int streamByte = -1;
            char currentChar = (char)0;
            do
            {
                streamByte = stream.ReadByte();
                if ( streamByte != -1 )
                {
                    currentChar = (char)streamByte;
                }
                if ( currentChar != '\r' && currentChar != '\n' )
                    break;
            } while ( streamByte != -1 );

            return (long)( stream.Position - 1 );
        }

        private string XrefEntry(long objectIndex)
        {
            // Checks the object number against the xref lines, turning a missing table or an
            // out-of-range reference into FormatException instead of an index error.
            if (mainContainer.xrefTableList == null || objectIndex < 0 || objectIndex >= mainContainer.xrefTableList.Length)
                throw new FormatException("The specified file is not a valid PDF document.");
            return mainContainer.xrefTableList[objectIndex];
        }

        private long Read(byte[] buffer, long startPosition, long length)
        {
            // Copies length bytes from startPosition into buffer and returns length, or -1 if the
            // buffer is too short or the file ends first; bytes already copied stay in the buffer.
            if ( stream == null )
                return -1;

            stream.Position = startPosition;

            int streamByte;
            for ( long i = 0; i < length; i++ )
            {
                if ( i < buffer.Length )
                {
                    streamByte = stream.ReadByte();
                    if ( streamByte != -1 )
                    {
                        buffer[i] = (byte)streamByte;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            return length;
        }

        public void Close()
        {
            // Disposes the page bitmaps and closes the stream while other page entries stay in
            // pageList; setting stream to null makes a second Close harmless and makes every
            // reader method return early until OpenFile runs again.
            mainContainer.xrefTableList = null;
            mainContainer.rootObject = 0;

            if (mainContainer.pageList != null)
            {
                for ( int i = 0; i < mainContainer.pageList.Length; i++ )
                {
                    if ( mainContainer.pageList[i].pageImages != null )
                    {
                        for ( int j = 0; j < mainContainer.pageList[i].pageImages.Length; j++ )
                        {
                            if ( mainContainer.pageList[i].pageImages[j].Object != null )
                            {
                                ( (Image)mainContainer.pageList[i].pageImages[j].Object ).Dispose();
                                mainContainer.pageList[i].pageImages[j].Object = null;
                            }
                        }
                        mainContainer.pageList[i].pageImages = null;
                    }
                }
            }

            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // So object will not be finalized (Finalize and destructor) after this clean up has been completed.
            System.GC.SuppressFinalize(this);

            // Actually dispose of the object.
            Dispose(true);

        }

        #endregion

        #region Public Fields

        /// <summary>
        /// File stream of the document loaded.
        /// </summary>
        public FileStream stream;
        /// <summary>
        /// Parse state shared by all loaders: LoadXRefTable fills xrefTableList and rootObject,
        /// BuildPageTable sizes pageList, and the page loaders fill each entry in place by array
        /// index.
        /// </summary>
        public PdfContainer mainContainer;

        #endregion
    }
}
