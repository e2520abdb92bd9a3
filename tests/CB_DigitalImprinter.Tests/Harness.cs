using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CB_DigitalImprinter_3._3;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;

// The connectors keep static state (activation settings, the temporary folder) and show
// windows: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CB_DigitalImprinter.Tests
{
    /// <summary>Shared helpers: settings streams, a scratch folder, answering dialogs.</summary>
    internal static class Harness
    {
        internal static readonly string Sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/sample"));
        internal static readonly Guid MultiPageFolder = new FolderExportConnector().Id;
        internal static readonly Guid SinglePageFolder = new SinglePageFolderExportConnector().Id;

        static Harness()
        {
            // The activation code is saved per user: the tests keep theirs in a folder of their own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "imprinter-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The default settings, changed by <paramref name="change"/>, as a settings stream.</summary>
        internal static byte[] Settings(Action<ImprinterSettings> change)
        {
            ImprinterSettings settings = ImprinterSettings.Deserialize("Digital Imprinter", new MemoryStream());
            change(settings);
            MemoryStream output = new MemoryStream();
            settings.Serialize("Digital Imprinter", output);
            return output.ToArray();
        }

        /// <summary>Points the folder sub connector <paramref name="connector"/> at <paramref name="destination"/>.</summary>
        internal static void ExportTo(ImprinterSettings settings, Guid connector, string destination)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryWriter(stream).Write(destination);
            settings.Connector = connector;
            settings.ConnectorSettings[connector] = stream.ToArray();
        }

        internal static ImprinterSettings Read(byte[] settings)
        {
            return ImprinterSettings.Deserialize("Digital Imprinter", new MemoryStream(settings));
        }

        internal static byte[] Write(IReleaseScript connector)
        {
            MemoryStream output = new MemoryStream();
            connector.SerializeSettings(output);
            return output.ToArray();
        }

        /// <summary>
        /// Runs <paramref name="action"/> while a timer hands every newly shown form to
        /// <paramref name="answer"/>, as a user would answer the windows it opens.
        /// </summary>
        internal static void Answering(Action action, Action<Form> answer)
        {
            HashSet<Form> seen = new HashSet<Form>();
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Answered after the tick, so that a window the answer opens gets its own tick.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                    {
                        form.BeginInvoke(new Action(() =>
                        {
                            try { answer(form); }
                            catch (Exception ex) { failure = failure ?? ex; form.Close(); }
                        }));
                    }
                };
                timer.Start();
                action();
            }
            if (null != failure)
                throw failure;
        }

        /// <summary>Runs <paramref name="action"/> once, a moment later, on this thread.</summary>
        internal static void Later(Action action)
        {
            Timer later = new Timer { Interval = 300 };
            later.Tick += delegate { later.Dispose(); action(); };
            later.Start();
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Saves (or, with null, clears) the activation code that the connectors read.</summary>
        internal static void SaveActivationCode(string code)
        {
            ExportConnectorSettings.CreateInstance("Digital Imprinter", "KE-0000-EXAMPLE", "Pro");
            ExportConnectorSettings.Instance.ActivationCode = code;
            ExportConnectorSettings.Instance.Save();
        }
    }
}
