// Part of the Stimulsoft stand-in: writes rendered pages as a PDF, each page a picture of the
// page with its text laid over it invisibly, so that text tools read the page's words.
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Stimulsoft.Report
{
    static class PdfWriter
    {
        public static void Write(string file, List<StiPage> pages)
        {
            var objects = new List<byte[]>();
            int Add(string head, byte[] stream = null)
            {
                var ms = new MemoryStream();
                var h = Encoding.ASCII.GetBytes(head);
                ms.Write(h, 0, h.Length);
                if (stream != null)
                {
                    var s = Encoding.ASCII.GetBytes($"\nstream\n");
                    ms.Write(s, 0, s.Length);
                    ms.Write(stream, 0, stream.Length);
                    s = Encoding.ASCII.GetBytes("\nendstream");
                    ms.Write(s, 0, s.Length);
                }
                objects.Add(ms.ToArray());
                return objects.Count;
            }
            Add("<< /Type /Catalog /Pages 2 0 R >>");
            Add("");
            var cmap = new StringBuilder("/CIDInit /ProcSet findresource begin 12 dict begin begincmap /CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def /CMapName /Adobe-Identity-UCS def /CMapType 2 def 1 begincodespacerange <0000> <FFFF> endcodespacerange\n");
            for (int block = 0; block < 256; block += 64)
            {
                cmap.Append("64 beginbfrange\n");
                for (int hi = block; hi < block + 64; hi++) cmap.Append($"<{hi:X2}00> <{hi:X2}FF> <{hi:X2}00>\n");
                cmap.Append("endbfrange\n");
            }
            cmap.Append("endcmap CMapName currentdict /CMap defineresource pop end end");
            var cmapBytes = Encoding.ASCII.GetBytes(cmap.ToString());
            int toUnicode = Add($"<< /Length {cmapBytes.Length} >>", cmapBytes);
            int descriptor = Add("<< /Type /FontDescriptor /FontName /StandIn /Flags 4 /FontBBox [0 -200 1000 900] /ItalicAngle 0 /Ascent 900 /Descent -200 /CapHeight 700 /StemV 80 >>");
            int cidFont = Add($"<< /Type /Font /Subtype /CIDFontType2 /BaseFont /StandIn /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >> /FontDescriptor {descriptor} 0 R /DW 500 >>");
            int font = Add($"<< /Type /Font /Subtype /Type0 /BaseFont /StandIn /Encoding /Identity-H /DescendantFonts [{cidFont} 0 R] /ToUnicode {toUnicode} 0 R >>");
            var kids = new List<int>();
            foreach (var page in pages)
            {
                byte[] jpeg;
                using (var bmp = page.ToBitmap())
                using (var ms = new MemoryStream()) { bmp.Save(ms, ImageFormat.Jpeg); jpeg = ms.ToArray(); }
                int image = Add($"<< /Type /XObject /Subtype /Image /Width 1240 /Height 1754 /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpeg.Length} >>", jpeg);
                var content = new StringBuilder("q 595 0 0 842 0 0 cm /Im0 Do Q\nBT 3 Tr /F1 11 Tf\n");
                for (int i = 0; i < page.Lines.Count; i++)
                {
                    var hex = string.Concat(page.Lines[i].Select(c => ((int)c).ToString("X4")));
                    content.Append($"1 0 0 1 38 {842 - 38 - i * 16.3:0.##} Tm <{hex}> Tj\n");
                }
                content.Append("ET");
                var contentBytes = Encoding.ASCII.GetBytes(content.ToString());
                int contents = Add($"<< /Length {contentBytes.Length} >>", contentBytes);
                kids.Add(Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 {font} 0 R >> /XObject << /Im0 {image} 0 R >> >> /Contents {contents} 0 R >>"));
            }
            objects[1] = Encoding.ASCII.GetBytes($"<< /Type /Pages /Kids [{string.Join(" ", kids.Select(k => k + " 0 R"))}] /Count {kids.Count} >>");

            using (var fs = File.Create(file))
            {
                void W(string s) { var b = Encoding.ASCII.GetBytes(s); fs.Write(b, 0, b.Length); }
                W("%PDF-1.4\n");
                var offsets = new List<long>();
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(fs.Position);
                    W($"{i + 1} 0 obj\n");
                    fs.Write(objects[i], 0, objects[i].Length);
                    W("\nendobj\n");
                }
                long xref = fs.Position;
                W($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
                foreach (var o in offsets) W($"{o:D10} 00000 n \n");
                W($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            }
        }
    }
}
