// The example host, standing in for the scanning host (Kofax Express), which can't be had: it
// builds the host's objects (HostObjects.cs) and drives the real ExportConnector of the chosen
// connector (3.2: CB_DigitalImprinter, 3.3: CB_DigitalImprinter_3._3) in the host's order, and does
// nothing of the connector's part.
//
//   setup  <3.2|3.3> <settings file> [index field label ...]   settings dialog (needs a display)
//   export <3.2|3.3> <settings file> <batch file>              export a batch (see HostBatch.Load)
//   info   <3.2|3.3>                                           the connector's product infos
using System;
using System.Collections.Generic;
using System.IO;
using Kofax.Eclipse.Base;

namespace ExampleHost
{
    public static class Program
    {
        public const string Usage =
            "usage: ExampleHost setup <3.2|3.3> <settings file> [index field label ...] | export <3.2|3.3> <settings file> <batch file> | info <3.2|3.3>";

        [STAThread]
        public static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            bool known = args.Length > 1 && IsVersion(args[1]) &&
                (("setup" == command && args.Length >= 3) || ("export" == command && 4 == args.Length) || ("info" == command && 2 == args.Length));
            if (!known)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            try
            {
                if ("setup" == command)
                {
                    string[] labels = new string[args.Length - 3];
                    Array.Copy(args, 3, labels, 0, labels.Length);
                    Setup(args[1], args[2], labels);
                }
                else if ("export" == command)
                    Export(args[1], args[2], args[3]);
                else
                    Info(args[1], Console.Out);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0}: {1}", ex.GetType().FullName, ex.Message);
                return 1;
            }
        }

        private static bool IsVersion(string version) { return "3.2" == version || "3.3" == version; }

        /// <summary>A new connector of the given host version, "3.2" or "3.3".</summary>
        public static IReleaseScript2 CreateConnector(string version)
        {
            switch (version)
            {
                case "3.2": return new CB_DigitalImprinter.ExportConnector();
                case "3.3": return new CB_DigitalImprinter_3._3.ExportConnector();
                default: throw new ArgumentException("Unknown connector version \"" + version + "\" (3.2 or 3.3).", "version");
            }
        }

        /// <summary>The settings dialog: DeserializeSettings, Setup, SerializeSettings into the file.</summary>
        public static void Setup(string version, string settingsFile, string[] labels)
        {
            IReleaseScript2 connector = CreateConnector(version);
            LoadSettings(connector, settingsFile);
            connector.Setup(new List<IExporter>(), new HostJob(labels), new Dictionary<string, string>(), new HostApplication());
            using (MemoryStream output = new MemoryStream())
            {
                connector.SerializeSettings(output);
                File.WriteAllBytes(settingsFile, output.ToArray());
            }
        }

        /// <summary>
        /// Exports the batch file's batch: DeserializeSettings, CustomizeSettings, StartRelease,
        /// StartBatch, Release of each document, EndBatch, EndRelease. The job's index fields are
        /// the first document's labels.
        /// </summary>
        public static void Export(string version, string settingsFile, string batchFile)
        {
            HostBatch batch = HostBatch.Load(batchFile);
            List<string> labels = new List<string>();
            if (batch.DocumentCount > 0)
            {
                IDocument first = batch.GetDocument(1);
                for (int i = 0; i < first.IndexDataCount; i++)
                    labels.Add(first.GetIndexDataLabel(i));
            }
            HostJob job = new HostJob(labels);
            HostApplication application = new HostApplication();
            List<IExporter> exporters = new List<IExporter>();

            IReleaseScript2 connector = CreateConnector(version);
            LoadSettings(connector, settingsFile);
            connector.CustomizeSettings(exporters, job, application);

            object releaseHandle = connector.StartRelease(exporters, job.IndexFields, new Dictionary<string, string>(), application);
            ReleaseResult releaseResult = ReleaseResult.Failed;
            try
            {
                object batchHandle = connector.StartBatch(batch);
                ReleaseResult batchResult = ReleaseResult.Failed;
                try
                {
                    for (int documentNumber = 1; documentNumber <= batch.DocumentCount; documentNumber++)
                        connector.Release(batch.GetDocument(documentNumber));
                    batchResult = ReleaseResult.Successful;
                }
                finally
                {
                    connector.EndBatch(batch, batchHandle, batchResult);
                }
                releaseResult = ReleaseResult.Successful;
            }
            finally
            {
                connector.EndRelease(releaseHandle, releaseResult);
            }
        }

        /// <summary>Writes the connector's product infos, one "key: v1 | v2 | ..." line each.</summary>
        public static void Info(string version, TextWriter output)
        {
            CB_ProductInfo.ICbProductInfo connector = (CB_ProductInfo.ICbProductInfo)CreateConnector(version);
            foreach (KeyValuePair<string, string[]> entry in connector.ProductInfos(new Dictionary<string, string[]>()))
                output.WriteLine("{0}: {1}", entry.Key, string.Join(" | ", entry.Value));
        }

        /// <summary>DeserializeSettings from the file's bytes, or from an empty stream when there is no file yet.</summary>
        private static void LoadSettings(IReleaseScript2 connector, string settingsFile)
        {
            byte[] bytes = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : new byte[0];
            using (MemoryStream input = new MemoryStream(bytes))
                connector.DeserializeSettings(input);
        }
    }
}
