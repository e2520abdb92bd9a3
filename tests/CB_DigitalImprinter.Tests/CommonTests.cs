using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GALRANIA.Common;
using Xunit;

namespace CB_DigitalImprinter.Tests
{
    /// <summary>The rules of the common code that the export rests on.</summary>
    public class CommonTests
    {
        private static readonly List<string> Fields = new List<string> { "ACME", "4711" };

        private static string Evaluate(string expression, bool lastSheet = true)
        {
            return EvaluateImprintValue.Instance.Evaluate(expression, "Batch7", new DateTime(2026, 1, 2, 3, 4, 5), 42, 3, 9,
                new DateTime(2026, 2, 3, 4, 5, 6), Fields, 5, 2, lastSheet, "scan.tif");
        }

        [Fact]
        public void EvaluatesEveryTag()
        {
            string typed = "<BatchName>/<BatchImageNumber>/<DocNumber>/<DocImageNumber>/<DocImageCount>/<DocSheetNumber>/<LastSheet>/<InputFileName>/<L1>/<L2>/\"q\"";
            Assert.Equal("Batch7/42/3/5/9/2/Last/scan.tif/ACME/4711/\"q\"", Evaluate(EvaluateImprintValue.Instance.Normalize(typed)));
            Assert.Equal("", Evaluate("<LastSheet>", false));
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5).ToShortDateString() + new DateTime(2026, 2, 3, 4, 5, 6).ToLongTimeString(), Evaluate("<ExportDate><Time>"));
            // The older versions' quoted image path is one literal.
            Assert.Equal("/tmp/a \"b\".png", Evaluate("\"/tmp/a \"\"b\"\".png\""));
        }

        [Theory]
        [InlineData("<NoSuchTag>")]
        [InlineData("<L3>")]
        [InlineData("plain text")]
        [InlineData("\"unterminated")]
        public void RefusesWhatIsNotAnExpression(string expression)
        {
            Assert.Throws<FormatException>(() => Evaluate(expression));
        }

        [Theory]
        [InlineData("Page <DocImageNumber> of <DocImageCount>", "\"Page \"<DocImageNumber>\" of \"<DocImageCount>")]
        [InlineData("", "")]
        [InlineData("say \"hi\"", "\"say \"\"hi\"\"\"")]
        public void NormalizesWhatTheUserTypesAndBack(string typed, string stored)
        {
            Assert.Equal(stored, EvaluateImprintValue.Instance.Normalize(typed));
            Assert.Equal(typed, EvaluateImprintValue.Instance.Localize(stored));
        }

        [Theory]
        [InlineData("Page <Nope>")]
        [InlineData("Page <DocNumber")]
        public void NormalizeRefusesUnknownOrOpenTags(string typed)
        {
            Assert.Throws<FormatException>(() => EvaluateImprintValue.Instance.Normalize(typed));
        }

        [Fact]
        public void TempDirectoryNamesFilesFromTheSeedAndRemovesThemOnClose()
        {
            TempDirectory.Open("imprinter-tests", 0x0FFFFFFF);
            string first = TempDirectory.NewShortFileName(".tif");
            Assert.Equal("0FFFFFFF.tif", Path.GetFileName(first));
            File.WriteAllText(first, "x");
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(first), "10000000.tif"), "x");
            // Existing files are never handed out.
            Assert.Equal("10000001.tif", Path.GetFileName(TempDirectory.NewShortFileName(".tif")));
            TempDirectory.Close();
            Assert.False(Directory.Exists(Path.GetDirectoryName(first)));
            TempDirectory.Close();
        }

        /// <summary>A white page at 254 dpi, where 1 cm is 100 pixels.</summary>
        private static Bitmap WhitePage(int width, int height)
        {
            Bitmap page = new Bitmap(width, height);
            page.SetResolution(254, 254);
            using (Graphics g = Graphics.FromImage(page)) g.Clear(Color.White);
            return page;
        }

        [Fact]
        public void ImprintAddsTheEdgesInCentimetresAtTheImageResolution()
        {
            using (Bitmap page = WhitePage(254, 254))
            {
                // 1 cm at 254 dpi is 100 pixels.
                Bitmap imprinted = BitmapExt.Imprint(page, true, 1F, Color.Blue, true, 0.5F, Color.Lime,
                    "", BitmapExt.ImprintLocation.TopLeft, 0, 0, 0, 0, new Font("DejaVu Sans", 10), Color.Black, false, Color.White,
                    "", BitmapExt.ImprintLocation.TopLeft, 0, 0, 0, 0);
                Assert.Equal(new Size(254, 404), imprinted.Size);
                Assert.Equal(254F, imprinted.HorizontalResolution);
                Assert.Equal(Color.Blue.ToArgb(), imprinted.GetPixel(10, 99).ToArgb());
                Assert.Equal(Color.White.ToArgb(), imprinted.GetPixel(10, 100).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), imprinted.GetPixel(10, 354).ToArgb());
            }
        }

        [Fact]
        public void ImprintPlacesTheTextAtItsLocationInsideItsMargins()
        {
            using (Bitmap page = WhitePage(400, 400))
            {
                Bitmap imprinted = BitmapExt.Imprint(page, false, 0, Color.Empty, false, 0, Color.Empty,
                    "X", BitmapExt.ImprintLocation.BottomRight, 0, 0, 0.5F, 0.5F, new Font("DejaVu Sans", 10), Color.Black, false, Color.White,
                    "", BitmapExt.ImprintLocation.TopLeft, 0, 0, 0, 0);
                Rectangle ink = Rectangle.Empty;
                for (int y = 0; y < 400; y++)
                    for (int x = 0; x < 400; x++)
                        if (imprinted.GetPixel(x, y).R < 128)
                            ink = ink.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(ink, new Rectangle(x, y, 1, 1));
                // 0.5 cm = 50 pixels from the right and bottom edges.
                Assert.InRange(ink.Right, 340, 352);
                Assert.InRange(ink.Bottom, 340, 352);
                Assert.True(ink.Left > 200 && ink.Top > 200);
            }
        }
    }
}
