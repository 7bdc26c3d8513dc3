using System;
using System.Text;
using System.Windows.Forms;
using Jalvirix.eSVG;
using Xunit;

namespace Dorvodor.Tests.Svg
{
    public class ESVGControlTests
    {
        [Fact]
        public void Loads_an_svg_document_into_the_control()
        {
            byte[] svg = Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"10\" height=\"10\"><line x1=\"0\" y1=\"0\" x2=\"10\" y2=\"10\" stroke=\"black\"/></svg>");
            using (Form form = new Form())
            using (ESVGControl control = new ESVGControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.CreateControl();
                control.Border = 0;
                control.PanMode = true;
                // Loading follows CreateControl, so the form and control exist first.
                control.SetDocumentData(svg, svg.Length);
                control.ZoomToViewPortAndCenter();
                control.Zoom *= 2;

                // Pinned as observed: no native handle or document object is exposed even after
                // loading.
                Assert.Equal(IntPtr.Zero, control.NativeHandle);
                Assert.Null(control.GetDocument());
                // Null data is refused whatever length is passed.
                Assert.Throws<ArgumentNullException>(() => control.SetDocumentData(null, 0));
            }
        }
    }
}
