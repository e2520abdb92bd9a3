using System;
using System.Collections.Generic;
using System.IO;
using ExampleHost;
using Kofax.Eclipse.Base;
using Xunit;

namespace CB_DigitalImprinter.Tests
{
    /// <summary>The connectors' own entry points besides the export.</summary>
    public class ConnectorTests
    {
        [Theory]
        [InlineData("3.2", "GALRANIA.Id", "Kofax Express,3.2")]
        [InlineData("3.3", "CB.Id", "Kofax Express,3.3")]
        public void ProductInfosIdentifiesTheProduct(string version, string key, string host)
        {
            IReleaseScript2 connector = Program.CreateConnector(version);
            IDictionary<string, string[]> infos = ((CB_ProductInfo.ICbProductInfo)connector).ProductInfos(new Dictionary<string, string[]>());
            Assert.Equal(new[] { "0", connector.Id.ToString(), "Digital Imprinter", "Digital Imprinter", "1.0.0.0", "Kofax Express,Export Connectors", host }, infos[key]);
            Assert.Equal(2, infos.Count);
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void GuardsTheSinglePageAndObsoleteEntryPoints(string version)
        {
            IReleaseScript2 connector = Program.CreateConnector(version);
            Assert.True(connector.IsSupported(ReleaseMode.MultiPage));
            Assert.False(connector.IsSupported(ReleaseMode.SinglePage));
            string singlePage = "Multipage connector is called like a single-page one: Digital Imprinter";
            Assert.Equal(singlePage, Assert.ThrowsAny<Exception>(() => connector.StartDocument(null)).Message);
            Assert.Equal(singlePage, Assert.ThrowsAny<Exception>(() => connector.Release((IPage)null)).Message);
            Assert.Equal(singlePage, Assert.ThrowsAny<Exception>(() => connector.EndDocument(null, null, ReleaseResult.Successful)).Message);
#pragma warning disable 612
            Assert.Equal("Obsolete method is called: Setup() v1.0", Assert.ThrowsAny<Exception>(() => connector.Setup(null, (IIndexField[])null, null)).Message);
            Assert.Equal("Obsolete method is called: StartRelease() v1.0", Assert.ThrowsAny<Exception>(() => connector.StartRelease(null, null, null)).Message);
#pragma warning restore 612
        }

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void CustomizeSettingsNeedsAnInstalledSubConnector(string version)
        {
            IReleaseScript2 connector = Program.CreateConnector(version);
            connector.DeserializeSettings(new MemoryStream(Harness.Settings(s => s.Connector = Guid.Empty)));
            Exception missing = Assert.ThrowsAny<Exception>(() => connector.CustomizeSettings(new List<IExporter>(), new HostJob(), new HostApplication()));
            Assert.Contains("is not installed", missing.Message);
        }
    }
}
