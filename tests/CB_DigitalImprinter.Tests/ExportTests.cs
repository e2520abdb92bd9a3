using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ExampleHost;
using GALRANIA.Common;
using Xunit;

namespace CB_DigitalImprinter.Tests
{
    /// <summary>The export job, driven through the example host as the host drives it.</summary>
    public class ExportTests
    {
        private static string Export(string version, Guid subConnector, string batchFile, Action<CB_DigitalImprinter_3._3.ImprinterSettings> change = null)
        {
            string work = Harness.NewFolder();
            string settingsFile = Path.Combine(work, "settings.bin");
            File.WriteAllBytes(settingsFile, Harness.Settings(s =>
            {
                Harness.ExportTo(s, subConnector, Path.Combine(work, "out"));
                if (null != change) change(s);
            }));
            Program.Export(version, settingsFile, Path.Combine(Harness.Sample, batchFile));
            return Path.Combine(work, "out", "Sample");
        }

        private static bool HasRed(string file)
        {
            using (Bitmap bitmap = new Bitmap(file))
                for (int y = 0; y < bitmap.Height; y += 2)
                    for (int x = 0; x < bitmap.Width; x += 2)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        if (c.R > c.G + 60 && c.R > c.B + 60) return true;
                    }
            return false;
        }

        [Theory]
        [InlineData("3.2", true)]
        [InlineData("3.3", false)]
        public void ExportsTheSelectedPagesImprintedAndTheOthersUnchanged(string version, bool multiPage)
        {
            string tempRoot = Path.Combine(Path.GetTempPath(), "Digital Imprinter");
            int foldersBefore = Directory.Exists(tempRoot) ? Directory.GetDirectories(tempRoot).Length : 0;

            // Fronts only: of document 1 (sheets 1, 1, 2) pages 1 and 3, and page 1 of document 2.
            string output = Export(version, multiPage ? Harness.MultiPageFolder : Harness.SinglePageFolder, "sample.batch", s => s.SelectPages = 1);

            string[] files = Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "D0001_P0001.tif", "D0001_P0002.tif", "D0001_P0003.tif", "D0002_P0001.tif" }, files);
            Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Sample, "page2.tif")), File.ReadAllBytes(Path.Combine(output, "D0001_P0002.tif")));
            foreach (var imprinted in new[] { new[] { "D0001_P0001.tif", "page1.tif" }, new[] { "D0001_P0003.tif", "page3.tif" }, new[] { "D0002_P0001.tif", "page4.tif" } })
            {
                Assert.NotEqual(File.ReadAllBytes(Path.Combine(Harness.Sample, imprinted[1])), File.ReadAllBytes(Path.Combine(output, imprinted[0])));
                Assert.True(HasRed(Path.Combine(output, imprinted[0])), imprinted[0] + " carries no demonstration stamp");
            }
            // The temporary folder of the release is gone.
            Assert.Equal(foldersBefore, Directory.Exists(tempRoot) ? Directory.GetDirectories(tempRoot).Length : 0);
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void OddImagesAreCountedThroughTheBatch(string version)
        {
            // Images 1 to 3 are document 1, image 4 is page 1 of document 2.
            string output = Export(version, Harness.MultiPageFolder, "sample.batch", s => s.SelectPages = 3);
            Assert.NotEqual(File.ReadAllBytes(Path.Combine(Harness.Sample, "page3.tif")), File.ReadAllBytes(Path.Combine(output, "D0001_P0003.tif")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Sample, "page4.tif")), File.ReadAllBytes(Path.Combine(output, "D0002_P0001.tif")));
        }

        /// <summary>Exports the sample with no settings file, so with the defaults, under <paramref name="culture"/>.</summary>
        private static byte[] ExportWithTheDefaults(string version, string culture)
        {
            string directory = Environment.CurrentDirectory;
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Environment.CurrentDirectory = Harness.NewFolder();
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                Program.Export(version, "settings.bin", Path.Combine(Harness.Sample, "sample.batch"));
                return File.ReadAllBytes(Path.Combine("Export", "Sample", "D0001_P0002.tif"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
                Environment.CurrentDirectory = directory;
            }
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void TheDefaultMarginsAreTheSameUnderACommaCulture(string version)
        {
            Assert.Equal(ExportWithTheDefaults(version, ""), ExportWithTheDefaults(version, "de-DE"));
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void RefusesABatchOfElevenDocumentsInDemonstrationMode(string version)
        {
            Exception refused = Assert.ThrowsAny<Exception>(() => Export(version, Harness.MultiPageFolder, "eleven.batch"));
            Assert.Contains("only batches containing up to 10 documents or a total of 100 images can be exported", refused.Message);
            Assert.Contains("click 'Activate...'", refused.Message);
        }

        [Fact]
        public void SkipsADocumentWithNoPages()
        {
            string work = Harness.NewFolder();
            string settingsFile = Path.Combine(work, "settings.bin");
            File.WriteAllBytes(settingsFile, Harness.Settings(s => Harness.ExportTo(s, Harness.SinglePageFolder, work)));
            Program.Export("3.3", settingsFile, Path.Combine(Harness.Sample, "empty-document.batch"));
            Assert.Equal(new[] { "D0001_P0001.tif" }, Directory.GetFiles(Path.Combine(work, "EmptyDocument")).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void AMarginNamingAnIndexFieldTakesThatFieldsValue()
        {
            Func<string, byte[]> firstPage = margin => File.ReadAllBytes(Path.Combine(Export("3.3", Harness.MultiPageFolder, "sample.batch", s =>
            {
                s.TextLocation = BitmapExt.ImprintLocation.TopLeft;
                s.TextTopMargin = margin;
                s.TextLeftMargin = margin;
            }), "D0001_P0001.tif"));

            byte[] byField = firstPage("Margin");
            Assert.Equal(firstPage("0.5"), byField);
            Assert.NotEqual(firstPage("1.5"), byField);
        }

        [Fact]
        public void WithASavedCodeStartBatchAsksAndNoCancels()
        {
            string question = null;
            Harness.SaveActivationCode("NOT-A-VALID-CODE");
            try
            {
                Exception cancelled = null;
                Harness.Answering(
                    () => cancelled = Record.Exception(() => Export("3.3", Harness.MultiPageFolder, "sample.batch")),
                    form =>
                    {
                        if (!(form is XtraMessageBoxForm)) return;
                        question = ((XtraMessageBoxForm)form).Message;
                        Harness.Find<Button>(form, "buttonNo").PerformClick();
                    });
                Assert.Equal("Export cancelled by user.", cancelled.Message);
                Assert.Contains("Do you want to export batch Sample?", question);
            }
            finally
            {
                Harness.SaveActivationCode(null);
            }
        }
    }
}
