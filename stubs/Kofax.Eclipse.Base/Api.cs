// Stand-in for the scanning host's export API (assembly Kofax.Eclipse.Base 3.2.0.0): only the
// types and members that the export connectors call or implement. The host program itself is not
// to be had; the example host in examples/ builds these objects and drives a connector.
using System;
using System.Collections.Generic;
using System.IO;

namespace Kofax.Eclipse.Base
{
    /// <summary>How a connector takes documents: whole, or page by page.</summary>
    public enum ReleaseMode
    {
        SinglePage = 0,
        MultiPage = 1,
        /// <summary>The 3.2 name of MultiPage.</summary>
        MultiPageMode = MultiPage,
    }

    /// <summary>The outcome handed to EndDocument, EndBatch and EndRelease.</summary>
    public enum ReleaseResult
    {
        Successful = 0,
        Failed = 1,
        /// <summary>The 3.2 name of Successful.</summary>
        BatchReleased = Successful,
        /// <summary>The 3.2 name of Failed.</summary>
        BatchAborted = Failed,
    }

    public interface IApplication
    {
        string SerialNumber { get; }
        string LicenseLevel { get; }
    }

    public interface IIndexField
    {
        string Label { get; }
    }

    public interface IJob
    {
        IIndexField[] IndexFields { get; }
    }

    public interface IExporter
    {
    }

    public interface IPage
    {
        int Number { get; }
        int SheetNumber { get; }
        DateTime CreationDateTime { get; }
        string OutputFileName { get; }
    }

    public interface IPageEx : IPage
    {
        IDictionary<string, string> Properties { get; }
    }

    public interface IDocument
    {
        int Number { get; }
        DateTime CreationDateTime { get; }
        int IndexDataCount { get; }
        Guid GetIndexDataId(int position);
        string GetIndexDataLabel(int position);
        string GetIndexDataValue(int position);
        string GetIndexDataValue(string label);
        int PageCount { get; }
        /// <summary>Pages are numbered from 1.</summary>
        IPage GetPage(int pageNumber);
    }

    public interface IBatch
    {
        string Name { get; }
        int DocumentCount { get; }
        /// <summary>Documents are numbered from 1.</summary>
        IDocument GetDocument(int documentNumber);
    }

    public interface IReleaseScript
    {
        Guid Id { get; }
        string Name { get; }
        string Description { get; }
        ReleaseMode WorkingMode { get; }
        bool IsSupported(ReleaseMode mode);
        void DeserializeSettings(Stream input);
        void SerializeSettings(Stream output);
        object StartBatch(IBatch batch);
        void Release(IDocument doc);
        object StartDocument(IDocument doc);
        void Release(IPage page);
        void EndDocument(IDocument doc, object handle, ReleaseResult result);
        void EndBatch(IBatch batch, object handle, ReleaseResult result);
        void EndRelease(object handle, ReleaseResult result);
        [Obsolete]
        void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        [Obsolete]
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
    }

    public interface IReleaseScript2 : IReleaseScript
    {
        void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData);
        void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData);
    }
}
