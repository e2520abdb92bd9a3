using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ExampleHost;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;
using Settings = CB_DigitalImprinter_3._3.ImprinterSettings;

namespace CB_DigitalImprinter.Tests
{
    /// <summary>SerializeSettings / DeserializeSettings of both connectors.</summary>
    public class SettingsTests
    {
        private static void ChangeEverything(Settings s)
        {
            s.Selection = 2; s.SelectPages = 4;
            s.TopEdge = true; s.TopEdgeSize = 1.25F; s.TopEdgeColor = Color.FromArgb(255, 1, 2, 3);
            s.BottomEdge = true; s.BottomEdgeSize = 0.5F; s.BottomEdgeColor = Color.FromArgb(255, 4, 5, 6);
            s.Text = "\"Page \"<DocImageNumber>"; s.TextLocation = BitmapExt.ImprintLocation.TopRight;
            s.CultureInfoName = "fr-FR";
            s.TextTopMargin = "1,5"; s.TextLeftMargin = "Margin"; s.TextBottomMargin = "0.3"; s.TextRightMargin = "0.4";
            s.TextFont = new Font("DejaVu Sans", 14, FontStyle.Bold); s.TextColor = Color.FromArgb(255, 7, 8, 9);
            s.Outline = false; s.OutlineColor = Color.FromArgb(255, 10, 11, 12);
            s.ImageFileName = "\"/tmp/logo.png\""; s.ImageLocation = BitmapExt.ImprintLocation.MiddleLeft;
            s.ImageTopMargin = "0.1"; s.ImageLeftMargin = "0.2"; s.ImageBottomMargin = "0.3"; s.ImageRightMargin = "Margin";
            Harness.ExportTo(s, Harness.SinglePageFolder, "/tmp/out");
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void KeepsEveryValue(string version)
        {
            byte[] written = Harness.Settings(ChangeEverything);
            IReleaseScript2 connector = Program.CreateConnector(version);
            connector.DeserializeSettings(new MemoryStream(written));
            Assert.Equal(written, Harness.Write(connector));

            Settings read = Harness.Read(written);
            Assert.Equal(4, read.SelectPages);
            Assert.Equal("1,5", read.TextTopMargin);
            Assert.Equal("fr-FR", read.CultureInfoName);
            Assert.Equal("\"/tmp/logo.png\"", read.ImageFileName);
            Assert.Equal(14F, read.TextFont.Size);
            Assert.Equal(Harness.SinglePageFolder, read.Connector);
        }

        /// <summary>A stream in the layout of versions 0 to 4.</summary>
        private static byte[] OldVersion(int version)
        {
            MemoryStream stream = new MemoryStream();
            using (Serializer w = new Serializer(stream))
            {
                w.Write(version);
                if (version < 2) w.Write(true); else w.Write(1);
                if (version > 0) w.Write(3);
                w.Write(true); w.Write(0.9F); w.Write(Color.FromArgb(255, 1, 2, 3));
                w.Write(false); w.Write(0.8F); w.Write(Color.FromArgb(255, 4, 5, 6));
                w.Write("<DocNumber>"); w.Write((int)BitmapExt.ImprintLocation.TopCenter);
                if (version == 4) w.Write("de-DE");
                for (int i = 0; i < 4; i++) { if (version < 3) w.Write(0.5F + i); else w.Write((0.5F + i).ToString(System.Globalization.CultureInfo.InvariantCulture)); }
                w.Write(new Font("DejaVu Sans", 12)); w.Write(Color.Red); w.Write(true); w.Write(Color.Blue);
                w.Write("/tmp/old logo.png"); w.Write((int)BitmapExt.ImprintLocation.BottomRight);
                for (int i = 0; i < 4; i++) { if (version < 3) w.Write(1.5F + i); else w.Write((1.5F + i).ToString(System.Globalization.CultureInfo.InvariantCulture)); }
                w.Write(Harness.SinglePageFolder);
                w.WriteConnectorSettings(new Dictionary<Guid, byte[]> { { Harness.SinglePageFolder, new byte[] { 1, 2, 3 } } });
            }
            return stream.ToArray();
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ReadsTheOlderVersions(int version)
        {
            Settings read = Harness.Read(OldVersion(version));
            Assert.Equal(1, read.Selection);
            Assert.Equal(version == 0 ? 1 : 3, read.SelectPages);
            Assert.Equal("<DocNumber>", read.Text);
            Assert.Equal("0.5", read.TextTopMargin);
            Assert.Equal("4.5", read.ImageRightMargin);
            Assert.Equal("\"/tmp/old logo.png\"", read.ImageFileName);
            Assert.Equal(BitmapExt.ImprintLocation.BottomRight, read.ImageLocation);
            Assert.Equal(version == 4 ? "de-DE" : System.Threading.Thread.CurrentThread.CurrentCulture.Name, read.CultureInfoName);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.ConnectorSettings[Harness.SinglePageFolder]);

            // The 3.2 connector reads them the same, and writes version 5.
            IReleaseScript2 connector = Program.CreateConnector("3.2");
            connector.DeserializeSettings(new MemoryStream(OldVersion(version)));
            Assert.Equal(5, BitConverter.ToInt32(Harness.Write(connector), 0));
            Assert.Equal("<DocNumber>", Harness.Read(Harness.Write(connector)).Text);
        }

        [Theory]
        [InlineData(new byte[0])]
        [InlineData(new byte[] { 6, 0, 0, 0 })]
        [InlineData(new byte[] { 5, 0, 0, 0, 1, 0 })]
        public void FallsBackToTheDefaultsOnUnreadableData(byte[] data)
        {
            Settings read = Harness.Read(data);
            Assert.Equal("<DocImageNumber>", read.Text);
            Assert.Equal(0, read.Selection);
            Assert.Equal(BitmapExt.ImprintLocation.BottomCenter, read.TextLocation);
            Assert.Equal(Harness.MultiPageFolder, read.Connector);
            Assert.Empty(read.ConnectorSettings);
        }

        [Fact]
        public void TagsSpecialFolderPaths()
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            byte[] written = Harness.Settings(s => s.ImageFileName = "\"" + Path.Combine(personal, "logo.png") + "\"");
            Assert.Contains("\"%" + Environment.SpecialFolder.Personal + "%" + Path.DirectorySeparatorChar + "logo.png\"", System.Text.Encoding.UTF8.GetString(written));
            Assert.Equal("\"" + Path.Combine(personal, "logo.png") + "\"", Harness.Read(written).ImageFileName);
            // A tag that names no folder gives the defaults.
            Assert.Equal(string.Empty, Harness.Read(Harness.Settings(s => s.ImageFileName = "\"%NoSuchFolder%/x.png\"")).ImageFileName);
        }
    }
}
