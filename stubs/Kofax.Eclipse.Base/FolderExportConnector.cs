// Stand-in for the scanning host's own folder export connectors, which an imprinting connector
// hands its documents on to: each copies every page file it is given to
// <destination>/<batch name>/ as D<document>_P<page><extension>. The destination is its one
// setting, chosen in Setup with a folder browser; it defaults to the folder Export in the current
// directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Kofax.Eclipse.Base
{
    /// <summary>The multi-page folder connector: takes whole documents.</summary>
    public class FolderExportConnector : IReleaseScript2
    {
        private string m_Destination;
        private string m_BatchFolder;

        public virtual Guid Id { get { return new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}"); } }
        public virtual string Name { get { return "Folder"; } }
        public string Description { get { return "Copies the page images to a folder."; } }
        public virtual ReleaseMode WorkingMode { get { return ReleaseMode.MultiPage; } }
        public bool IsSupported(ReleaseMode mode) { return mode == WorkingMode; }

        public void DeserializeSettings(Stream input)
        {
            m_Destination = Path.Combine(Environment.CurrentDirectory, "Export");
            if (input.Length - input.Position > 0)
                m_Destination = new BinaryReader(input).ReadString();
        }

        public void SerializeSettings(Stream output)
        {
            BinaryWriter writer = new BinaryWriter(output);
            writer.Write(m_Destination);
            writer.Flush();
        }

        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Export folder";
                dialog.SelectedPath = m_Destination;
                if (DialogResult.OK == dialog.ShowDialog())
                    m_Destination = dialog.SelectedPath;
            }
        }

        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData) { }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData) { return null; }

        public object StartBatch(IBatch batch)
        {
            m_BatchFolder = Path.Combine(m_Destination, batch.Name);
            Directory.CreateDirectory(m_BatchFolder);
            return null;
        }

        public void Release(IDocument doc)
        {
            if (ReleaseMode.MultiPage != WorkingMode)
                throw new InvalidOperationException(Name + " takes single pages.");
            for (int pageNumber = 1; pageNumber <= doc.PageCount; pageNumber++)
                Copy(doc.Number, doc.GetPage(pageNumber));
        }

        private int m_DocumentNumber;

        public object StartDocument(IDocument doc)
        {
            if (ReleaseMode.SinglePage != WorkingMode)
                throw new InvalidOperationException(Name + " takes whole documents.");
            m_DocumentNumber = doc.Number;
            return doc.Number;
        }

        public void Release(IPage page) { Copy(m_DocumentNumber, page); }

        private void Copy(int documentNumber, IPage page)
        {
            string name = string.Format("D{0:0000}_P{1:0000}{2}", documentNumber, page.Number, Path.GetExtension(page.OutputFileName));
            File.Copy(page.OutputFileName, Path.Combine(m_BatchFolder, name), true);
        }

        public void EndDocument(IDocument doc, object handle, ReleaseResult result) { }
        public void EndBatch(IBatch batch, object handle, ReleaseResult result) { }
        public void EndRelease(object handle, ReleaseResult result) { }

        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) { throw new NotSupportedException(); }
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) { throw new NotSupportedException(); }
    }

    /// <summary>The single-page folder connector: takes StartDocument, one Release per page, EndDocument.</summary>
    public class SinglePageFolderExportConnector : FolderExportConnector
    {
        public override Guid Id { get { return new Guid("{5B7D0E2A-6C1F-4E8B-9A43-2F6D81C0B7E5}"); } }
        public override string Name { get { return "Folder (single page)"; } }
        public override ReleaseMode WorkingMode { get { return ReleaseMode.SinglePage; } }
    }
}
