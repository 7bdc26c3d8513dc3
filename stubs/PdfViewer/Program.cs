// Stands in for the device's PDF viewer (PdfViewer.exe, an outside program the shell starts with a file name):
// it opens the file it is given and says what it got (name, size, PDF version and page count), on screen and
// on its standard output. It renders no pages.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PdfViewer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string text = Describe(args.Length > 0 ? string.Join(" ", args) : null);
            Console.WriteLine(text);
            var form = new Form { Text = "PDF Viewer", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 800, 480) };
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60 };
            close.Click += (sender, e) => form.Close();
            form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericSansSerif, 14f), Padding = new Padding(20) });
            form.Controls.Add(close);
            Application.Run(form);
        }

        static string Describe(string path)
        {
            if (path == null)
            {
                return "No file was given.";
            }
            try
            {
                byte[] data = File.ReadAllBytes(path);
                string content = Encoding.GetEncoding("ISO-8859-1").GetString(data);
                Match version = Regex.Match(content, @"^%PDF-(\d\.\d)");
                if (!version.Success)
                {
                    return string.Format("{0}\r\n{1} bytes, not a PDF file.", path, data.Length);
                }
                int pages = Regex.Matches(content, @"/Type\s*/Page(?![a-zA-Z])").Count;
                return string.Format("{0}\r\nPDF {1}, {2} page(s), {3} bytes.", path, version.Groups[1].Value, pages, data.Length);
            }
            catch (Exception ex)
            {
                return string.Format("{0}\r\ncannot be opened: {1}", path, ex.Message);
            }
        }
    }
}
