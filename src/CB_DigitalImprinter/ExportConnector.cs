#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Resources;
using System.Reflection;
using Kofax.Eclipse.Base;
using GALRANIA.Common;

#endregion Using directives

namespace CB_DigitalImprinter
{
    /// <summary>
    /// Multipage export connector that adds a mark to the header/footer area of the image and performs encoding by
    /// calling another export connector.
    /// </summary>
    public class ExportConnector : IReleaseScript2, CB_ProductInfo.ICbProductInfo
    {
        #region Constants

        /// <summary>
        /// Number of documents a batch is allowed to contain in demo (not activated) mode.
        /// </summary>
        private const int MaxiDocuments = 10;

        /// <summary>
        /// Number of pages a batch is allowed to contain in demo (not activated) mode.
        /// </summary>
        private const int MaxiPages = 100 ;

        #endregion Constants


        #region Fields

        /// <summary>
        /// True if the product has been activated, false otherwise.
        /// </summary>
        private bool m_Activated;

        /// <summary>
        /// Settings of the multipage export connector
        /// </summary>
        private ImprinterSettings m_Settings;

        /// <summary>
        /// The IBatch instance to use with the next document or page release.
        /// </summary>
        private IBatch m_Batch = null;

        /// <summary>
        /// Batch page number of the next page. Used to increment the {BLN} value.
        /// </summary>
        private int m_BatchPageNumber;

        /// <summary>
        /// Date and time the export was started.
        /// </summary>
        private DateTime m_ExportStart;

        /// <summary>
        /// List of index field values as labled by the {Ln} property.
        /// </summary>
        private List<string> m_IndexFieldValues;

        /// <summary>
        /// Export connector used to export the document with the mark added
        /// </summary>
        private IReleaseScript2 m_SubConnector;

        #endregion Fields


        #region Properties and methods required by IReleaseScript
        #region IReleaseScript implementation

        internal static string StringId { get { return "Digital Imprinter"; } }

        /// <summary>
        /// The GUID (globally unique identifier) of the multipage connector
        /// </summary>
        public System.Guid Id
        {
            get
            {
                // The Id comes from the assembly's GuidAttribute. Without that attribute the cast
                // result is null and this throws.
                return new Guid(((GuidAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(GetType()), typeof(GuidAttribute), false)).Value);
            }
        }

        /// <summary>
        /// String that uniquely identifies the multipage connector
        /// </summary>
        public string Name
        {
            get
            {
                return StringId;
            }
        }

        /// <summary>
        /// Description string of the multipage connector
        /// </summary>
        public string Description
        {
            get
            {
                return "Imprint images and export using the selected connector.";
            }
        }

        /// <summary>
        /// Support either single- or multipage operation modes.
        /// </summary>
        public ReleaseMode WorkingMode
        {
            get
            {
                return ReleaseMode.MultiPageMode;
            }
        }

        /// <summary>
        /// Method returning if the multipage connector supports selected
        /// operation mode. Only multipage connector can be used here.
        /// </summary>
        /// <param name="mode">operation mode to be checked versus the connector</param>
        /// <returns>true if multipage mode operation is required. false otherwise.</returns>
        public bool IsSupported(ReleaseMode mode)
        {
            // Only multipage mode is accepted. The single-page entry points below throw.
            return mode == WorkingMode;
        }

        /// <summary>
        /// Called when Eclipse requires the multipage export connector to load its settings from a stream into memory.
        /// </summary>
        /// <param name="input">The stream containing the settings</param>
        public void DeserializeSettings(Stream input)
        {
            m_Settings = ImprinterSettings.Deserialize(StringId, input);
        }

        /// <summary>
        /// Called when Eclipse asks the multipage connector to save its settings to a stream.
        /// </summary>
        /// <param name="output">The stream in which the settings need to be saved</param>
        public void SerializeSettings(Stream output)
        {
            m_Settings.Serialize(StringId, output);
        }

        /// <summary>
        /// This function is called once, when batch export starts. It is called before any other export function.
        /// </summary>
        /// <param name="batch">the IBatch instance to use with the next document or page release</param>
        /// <returns>connector defined data that is passed back in EndBatch release stage. Null is allowed.</returns>
        public object StartBatch(IBatch batch)
        {
            m_Batch = batch;
            // Reset for every batch so {BLN} starts at 1, and the export start time stays fixed
            // for all documents of the batch.
            m_BatchPageNumber = 1;
            m_ExportStart = DateTime.Now;

            if (false == m_Activated)
            {
                string expiry = ExportConnectorSettings.Instance.IsExpired ? "Your Activation Code has expired. " : "";
                // In demonstration mode, a batch with more than 10 documents or more than 100
                // pages is refused before anything reaches the sub connector. Example: 11
                // documents of one page each fail, while 10 documents of 10 pages each pass.
                if (ExportConnector.MaxiDocuments < batch.DocumentCount || ExportConnector.MaxiPages < Utilities.BatchPageCount(batch))
                {
                    throw new Exception(expiry + String.Format("You are currently running in demonstration mode, only batches containing up to {0} documents or a total of {1} images can be exported.{2}Please delete some documents or images and try again.", MaxiDocuments, MaxiPages, Environment.NewLine) +
                        (String.IsNullOrEmpty(ExportConnectorSettings.Instance.ExpressId) ? "" : Environment.NewLine + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog."));
                }

                Utilities.SetThemeName(AppProfileSettings.Instance.ThemeName);
                string text = String.Format("Do you want to export batch {0}?", batch.Name);
                // The confirmation dialog appears only when an activation code has been entered.
                // Answering anything but Yes aborts the batch by throwing.
                if (false == String.IsNullOrEmpty(ExportConnectorSettings.Instance.ActivationCode) &&
                    DialogResult.Yes != SupraMessageBox.Show(DevExpress.LookAndFeel.UserLookAndFeel.Default,
                                                      expiry +
                                                      "You are currently running in demonstration mode, a stamp may be applied to some or all images." +
                                                      Environment.NewLine + Environment.NewLine + text, Name))
                {
                    throw new Exception("Export cancelled by user.");
                }
            }


            // The sub connector's batch handle is returned as ours, and EndBatch passes it
            // straight back.
            return m_SubConnector.StartBatch(batch);
        }

        /// <summary>
        /// Returns the value of the indexfield, or the value converted from string to float.
        /// </summary>
        /// <param name="document">The batch document</param>
        /// <param name="cultureInfo">Informations on the culture with which to parse the value.</param>
        /// <param name="value">Index field name to be evaluated, or value to be evaluated.</param>
        /// <returns>the indexfield value, or the value converted from string to float.</returns>
        private float Value(IDocument document, CultureInfo cultureInfo, string value)
        {
            for (int i = 0; i < document.IndexDataCount; i++)
            {
                if (document.GetIndexDataLabel(i) == value)
                {
                    // When a label matches, the index field's value is parsed with the configured
                    // culture, so "12,5" under a comma-decimal culture gives 12.5.
                    return Convert.ToSingle(document.GetIndexDataValue(i), cultureInfo);
                }
            }
            // When no index field label matches, the setting itself is parsed as a number with the
            // invariant culture, e.g. "12.5" gives 12.5. Text that is neither a label nor a number
            // throws a FormatException, which aborts the document.
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This function is called when Eclipse exports a document.
        /// </summary>
        /// <param name="nullFieldDocument">The batch document being exported.</param>
        public void Release(IDocument nullFieldDocument)
        {
            IDocument doc = new NoNullFieldDocument(nullFieldDocument);

            // Rebuilt for every document in index position order, which is the order the {Ln}
            // values refer to.
            m_IndexFieldValues = new List<string>();
            for (int i = 0; i < doc.IndexDataCount; i++)
            {
                string value = doc.GetIndexDataValue(i);
                m_IndexFieldValues.Add(value);
            }

            // The configured culture applies only to margins taken from index fields. Literal
            // margins in the settings are always invariant.
            CultureInfo cultureInfo = new CultureInfo(m_Settings.CultureInfoName);

            float textTopMargin = Value(doc, cultureInfo, m_Settings.TextTopMargin);
            float textLeftMargin = Value(doc, cultureInfo, m_Settings.TextLeftMargin);
            float textBottomMargin = Value(doc, cultureInfo, m_Settings.TextBottomMargin);
            float textRightMargin = Value(doc, cultureInfo, m_Settings.TextRightMargin);

            float imageTopMargin = Value(doc, cultureInfo, m_Settings.ImageTopMargin);
            float imageLeftMargin = Value(doc, cultureInfo, m_Settings.ImageLeftMargin);
            float imageBottomMargin = Value(doc, cultureInfo, m_Settings.ImageBottomMargin);
            float imageRightMargin = Value(doc, cultureInfo, m_Settings.ImageRightMargin);

            // m_BatchPageNumber is passed by ref because the constructor adds one per page, so the
            // {BLN} count carries on across documents in the batch instead of restarting at each
            // one. Example: a 3-page document followed by a 2-page one gives values 1 to 3, then 4
            // to 5.
            IDocument enhanced = new ImprintDocument(m_Batch.Name, ref m_BatchPageNumber, m_ExportStart, m_IndexFieldValues, doc,
                m_Settings.Selection, m_Settings.SelectPages,
                m_Settings.TopEdge, m_Settings.TopEdgeSize, m_Settings.TopEdgeColor,
                m_Settings.BottomEdge, m_Settings.BottomEdgeSize, m_Settings.BottomEdgeColor,
                m_Settings.Text, m_Settings.TextLocation, textTopMargin, textLeftMargin, textBottomMargin, textRightMargin, m_Settings.TextFont, m_Settings.TextColor,
                m_Settings.Outline, m_Settings.OutlineColor,

                m_Settings.ImageFileName, m_Settings.ImageLocation, imageTopMargin, imageLeftMargin, imageBottomMargin, imageRightMargin
                , m_Activated);

            // PageCount is the number of wrapped pages, and every source page is wrapped. So this
            // skips only documents that have no pages, and the sub connector never sees them.
            if (0 >= enhanced.PageCount)
                return;

            if (ReleaseMode.MultiPageMode == m_SubConnector.WorkingMode)
            {
                m_SubConnector.Release(enhanced);
            }
            else
            {
                // A single-page sub connector is driven through StartDocument, one Release per
                // page, then EndDocument. EndDocument always runs because it sits in the finally
                // block. If any step throws, it receives BatchAborted, with a null handle when
                // StartDocument itself failed.
                object handle = null;
                ReleaseResult releaseResult = ReleaseResult.BatchAborted;
                try
                {
                    handle = m_SubConnector.StartDocument(enhanced);
                    for (int pageNumber = 1; pageNumber <= enhanced.PageCount; pageNumber++)
                    {
                        m_SubConnector.Release(enhanced.GetPage(pageNumber));
                    }
                    releaseResult = ReleaseResult.BatchReleased;
                }
                finally
                {
                    m_SubConnector.EndDocument(enhanced, handle, releaseResult);
                }
            }
        }

        /// <summary>
        /// This function is called if Eclipse exports pages separately.
        /// </summary>
        /// <param name="doc">The batch document being exported.</param>
        public object StartDocument(IDocument doc)
        {
            // Reached only when the connector is driven in single-page mode, which IsSupported
            // rejects.
            throw new Exception(String.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// Exports a page. Called when single page release mode is not supported.
        /// </summary>
        /// <param name="page">The batch page being exported.</param>
        public void Release(IPage page)
        {
            throw new Exception(String.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
            throw new Exception(String.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// This function is called after the batch has been exported.
        /// </summary>
        /// <param name="batch">the IBatch instance being released.</param>
        /// <param name="handle">connector defined data that was returned by StartBatch function</param>
        /// <param name="result">overall release result value</param>
        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
            // handle is the value the sub connector returned from its own StartBatch.
            m_SubConnector.EndBatch(batch, handle, result);
        }

        /// <summary>
        /// This function is called in the last export job stage. All COM/Automation interfaces passed to Setup should be released here.
        /// </summary>
        /// <param name="handle">value that was initially returned by StartRelease function</param>
        /// <param name="result">overall release result value</param>
        public void EndRelease(object handle, ReleaseResult result)
        {
            // The temporary directory is closed in finally, so it is released even if the sub
            // connector's EndRelease throws.
            try
            {
                // m_SubConnector is assigned only in CustomizeSettings, so it can still be null
                // here.
                if (null != m_SubConnector)
                {
                    m_SubConnector.EndRelease(handle, result);
                }
            }
            finally
            {
                TempDirectory.Close();
            }
        }

        #endregion IReleaseScript implementation
        #endregion Properties and methods required by IReleaseScript


        #region Properties and methods required by IReleaseScript2
        #region IReleaseScript2 implementation

        /// <summary>
        /// Called by Eclipse to pass a global Eclipse context to the connector.
        /// </summary>
        /// <param name="exporters">export connectors, which can be optionally included by a connector into the export job</param>
        /// <param name="job">NUAN Document Processing job holding all the registered export connectors</param>
        /// <param name="releaseData">reserved for future use</param>
        /// <param name="licenseData">reserved for future use</param>
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            m_Settings.Setup(StringId, exporters, job, releaseData, licenseData);
        }

        /// <summary>
        /// Called by Eclipse to give the connector or interface an opportunity to show the connector's custom dialog.
        /// </summary>
        /// <param name="exporters">export connectors, which can be optionally included by a connector into the export job</param>
        /// <param name="job">NUAN Document Processing job holding all the registered export connectors</param>
        /// <param name="licenseData">reserved for future use</param>
        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
            // Cleared first, so that if deserialization throws, the previously loaded sub
            // connector is not kept.
            m_SubConnector = null;
            m_SubConnector = Utilities.DeserializeConnector(m_Settings.Connector, m_Settings.ConnectorSettings);
            // Only the sub connector's dialog is shown, and its settings are the ones edited.
            // They are stored back under its Id, so they are saved with ours.
            m_SubConnector.CustomizeSettings(exporters, job, licenseData);
            Utilities.SerializeConnector(m_SubConnector, ref m_Settings.ConnectorSettings);
        }

        /// <summary>
        /// Called by Eclipse to get the connector to ready itself for export.
        /// </summary>
        /// <param name="exporters">export connectors, which can be optionally included by a connector into the export job</param>
        /// <param name="indexFields">array containing the index fields subset defined by a current document type</param>
        /// <param name="releaseData">reserved for future use</param>
        /// <param name="licenseData">reserved for future use</param>
        /// <returns>handle that will be passed back in EndRelease release stage (value is connector defined). Null is allowed.</returns>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            // Check the activation code and initializes the m_Activated field
            ExportConnectorSettings.CreateInstance(StringId, licenseData.SerialNumber, licenseData.LicenseLevel);
            // m_Activated must be set here, before StartBatch and Release, which read it to decide
            // on the demo limits and the stamp.
            m_Activated = ExportConnectorSettings.Instance.CheckActivated();
            // The temporary directory must exist before any document is imprinted, because
            // rewritten pages are saved there.
            TempDirectory.Open(StringId, 809999999);

            if (false == Utilities.IsExpectedKofaxExpressVersion())
                throw new Exception(String.Format("The version of Kofax Express is not the expected one ({0})", "3.1 or 3.2"));

            // The sub connector's handle is returned unchanged, so EndRelease can hand it back to
            // the same sub connector.
            return m_SubConnector.StartRelease(exporters, indexFields, releaseData, licenseData);
        }

        #endregion IReleaseScript2 implementation
        #endregion Properties and methods required by IReleaseScript2

        #region Obsolete methods
        /// <summary>
        /// Called by Eclipse to pass a global Eclipse context to the connector.
        /// </summary>
        /// <param name="exporters">export connectors, which can be optionally included by a connector into the export job</param>
        /// <param name="indexFields">array containing the index fields subset defined by a current document type</param>
        /// <param name="releaseData">collection of key/value pairs that belong to the NUAN Document Processing entity being released</param>
        public void Setup(IList<IExporter> exporters,
                       IIndexField[] indexFields,
                       IDictionary<string, string> releaseData)
        {
            // Only the IReleaseScript2 overloads are supported. Calls through the old interface
            // fail immediately.
            throw new Exception("Obsolete method is called: Setup() v1.0");
        }

        /// <summary>
        /// Called by Eclipse to get the connector to ready itself for export.
        /// </summary>
        /// <param name="exporters">export connectors, which can be optionally included by a connector into the export job</param>
        /// <param name="indexFields">array containing the index fields subset defined by a current document type</param>
        /// <param name="releaseData">collection of key/value pairs that belong to the NUAN Document Processing entity being released</param>
        /// <returns>handle that will be passed back in EndRelease release stage (value is connector defined). Null is allowed.</returns>
        public object StartRelease(IList<IExporter> exporters,
                                IIndexField[] indexFields,
                                IDictionary<string, string> releaseData)
        {
            throw new Exception("Obsolete method is called: StartRelease() v1.0");
        }
        #endregion Obsolete methods

        #region CB_ProductInfo.ICbProductInfo default implementation

        public IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters)
        {
            IDictionary<string, string[]> productInfos = new Dictionary<string, string[]>();
            // Product identification entries: the assembly GUID, name, version and the host
            // product and version this build targets.
            productInfos.Add("GALRANIA.Id", new string[] { "0", Id.ToString(), this.Name, ExportConnector.StringId, Assembly.GetAssembly(GetType()).GetName().Version.ToString(), "Kofax Express,Export Connectors", "Kofax Express,3.2" });
            productInfos.Add("GALRANIA.Exp.Bin.DelIfLast", new string[] {"CB_ProductInfo.dll"});

            return productInfos;
        }

        #endregion CB_ProductInfo.ICbProductInfo  default implementation
    }

    /// <summary>
    /// Multipage document created from 1 or more pages with embedded tif images selected for enhancement
    /// </summary>
    class ImprintDocument : IDocument
    {
        #region Fields

        private readonly IDocument m_Document;

        /// <summary>
        /// A new object for every page - suitable for accessing DocumentPage properties and methods
        /// </summary>
        private readonly List<Page> m_Page;

        #endregion Fields


        #region Constructor

        /// <summary>
        /// Creates a new multipage document created from pages with embedded tif images selected for enhancement  supporting IDocument interface
        /// </summary>
        /// <param name="document">Document to decorate</param>
        /// <param name="activated">True if the product has been activated, false otherwise.</param>
        internal ImprintDocument(string batchName, ref int batchPageNumber, DateTime exportStart, List<string> indexFieldValues,
            IDocument document, int selection, int selectPages,
            bool topEdge, float topEdgeSize, Color topEdgeColor,
            bool bottomEdge, float bottomEdgeSize, Color bottomEdgeColor,
            string text, BitmapExt.ImprintLocation textLocation, float textTopMargin, float textLeftMargin, float textBottomMargin, float textRightMargin, 
            Font textFont, Color textColor, bool outline, Color outlineColor,
            string imageFile, BitmapExt.ImprintLocation imageLocation, float imageTopMargin, float imageLeftMargin, float imageBottomMargin, float imageRightMargin,
            bool activated)
        {
            m_Document = document;
            m_Page = new List<Page>();

            int sheetNumber = 0;
            // Starts at -1 so the first page always counts as a new sheet, as long as no real
            // sheet number is -1.
            int prevSheetNumber = -1;

            IPage firstPage = null;
            IPage lastPage = null;
            // firstPage and lastPage stay null for an empty document. The loop below then never
            // runs, so they are never read.
            if (0 < document.PageCount)
            {
                firstPage = document.GetPage(1);
                lastPage = document.GetPage(document.PageCount);
            }

            for (int pageNumber = 1; pageNumber <= document.PageCount; pageNumber++)
            {
                IPage page = document.GetPage(pageNumber);

                // Get the input file name.
                string inputFileName = String.Empty;
                if (0 < document.PageCount)
                {
                    // The input file name always comes from the first page of the document, and it
                    // is the same for every page. It stays empty when that page is not an IPageEx
                    // or has no InputFileName property.
                    IPageEx firstPageEx = document.GetPage(1) as IPageEx;
                    if (null != firstPageEx)
                    {
                        if (false == firstPageEx.Properties.TryGetValue("InputFileName", out inputFileName) || null == inputFileName)
                        {
                            inputFileName = String.Empty;
                        }
                    }
                }

                // For every sheetNumber there is exactly one page of type TiffImageInputFile.
                // Only that page should be enhanced.
                bool firstPageFrontSide = false;
                // A page begins a new sheet when its SheetNumber differs from the previous page's.
                // firstPageFrontSide marks that first page of the sheet, and sheetNumber counts
                // sheets from 1. Example: SheetNumbers 5,5,6 give firstPageFrontSide
                // true,false,true and sheetNumber 1,1,2.
                if (prevSheetNumber != page.SheetNumber)
                {
                    firstPageFrontSide = true;
                    sheetNumber++;
                    prevSheetNumber = page.SheetNumber;
                }
            
                string outputFileName = page.OutputFileName;
                bool selectPageToImprint = true;
                // firstPageFrontSide == true ==> first page
                // firstPageFrontSide == false ==> other pages
                switch (selectPages)
                {
                    // 1 keeps only the first page of each sheet, 2 keeps only the pages after it,
                    // 3 keeps odd image numbers in the batch and 4 keeps even ones. Any other value
                    // keeps every page.
                    case 1 : selectPageToImprint = firstPageFrontSide; break;
                    case 2: selectPageToImprint = !firstPageFrontSide; break;
                    case 3: selectPageToImprint = 1 == batchPageNumber % 2; break;
                    case 4: selectPageToImprint = 0 == batchPageNumber % 2; break;
                }

                // && binds tighter than ||. With selection 3, the last page of the document is
                // imprinted whatever selectPages says. The other choices are all subject to the
                // page filter: 0 means every page, 1 means pages of the first sheet, 2 means pages
                // of the last sheet. Any other selection value imprints only when the selection-3
                // branch matches, so it imprints nothing.
                if ((3 == selection && pageNumber == document.PageCount) ||
                    (selection == 0 || 
                      (1 == selection && page.SheetNumber == firstPage.SheetNumber) ||
                      (2 == selection && page.SheetNumber == lastPage.SheetNumber)
                    ) && selectPageToImprint
                    )
                {
                    string imprintText = String.Empty;
                    // If the expression fails to evaluate, imprintText stays empty and the page
                    // gets no text, rather than the export failing.
                    try
                    {
                        imprintText = EvaluateImprintValue.Instance.Evaluate(text, batchName, exportStart, batchPageNumber,
                            document.Number, document.PageCount,
                            DateTime.Now, indexFieldValues,
                            pageNumber, sheetNumber, page.SheetNumber == lastPage.SheetNumber, inputFileName);
                    }
                    catch (Exception)
                    {
                    }

                    string imageFileName = String.Empty;
                    // An empty image setting skips evaluation, and File.Exists on the resulting
                    // empty string is false.
                    if (0 < imageFile.Length)
                    {
                        try
                        {
                            imageFileName = EvaluateImprintValue.Instance.Evaluate(imageFile, batchName, exportStart, batchPageNumber,
                                document.Number, document.PageCount,
                                DateTime.Now, indexFieldValues,
                                pageNumber, sheetNumber, page.SheetNumber == lastPage.SheetNumber, inputFileName);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // A page is rewritten only when the evaluated text is not empty or the
                    // evaluated image path exists. Otherwise the original output file is passed on
                    // unchanged, and no demonstration stamp is applied to it either.
                    if (0 < imprintText.Length || true == File.Exists(imageFileName))
                    {
                        // The imprinted image goes to a new file in the temporary directory, so
                        // the source page file is never overwritten. That directory is opened in
                        // StartRelease and closed in EndRelease.
                        outputFileName = TempDirectory.NewShortFileName(".tif");
                        Tiff tiff = new Tiff(page.OutputFileName);
                        try
                        {
                            tiff.Bitmap = BitmapExt.Imprint(tiff.Bitmap, topEdge, topEdgeSize, topEdgeColor,
                                bottomEdge, bottomEdgeSize, bottomEdgeColor,
                                imprintText, textLocation, textTopMargin, textLeftMargin, textBottomMargin, textRightMargin, textFont, textColor, outline, outlineColor,
                                imageFileName, imageLocation, imageTopMargin, imageLeftMargin, imageBottomMargin, imageRightMargin);
                            // The demonstration stamp is added after the imprint, on top of it, and
                            // only to pages that were rewritten.
                            if (false == activated)
                            {
                                tiff.Bitmap = BitmapExt.Stamp(tiff.Bitmap);
                            }
                            tiff.Save(outputFileName);
                        }
                        finally
                        {
                            // The bitmap is released once it is saved, or when imprinting or saving
                            // fails, so the image does not stay in memory.
                            tiff.DisposeBitmap();
                        }
                    }
                }

                // Each wrapper keeps the source page's number, sheet and properties, but points to
                // the imprinted file when one was written.
                m_Page.Add(new Page(page.Number, page.SheetNumber, page.CreationDateTime, outputFileName, PageProperties(page)));
                // Incremented for every page, whether imprinted or not, so {BLN} counts all pages
                // of the batch.
                batchPageNumber++;
            }
        }

        private static IDictionary<string, string> PageProperties(IPage page)
        {
            IPageEx pageEx = page as IPageEx;
            if (null != pageEx)
            {
                return pageEx.Properties;
            }
            else
            {
                // Pages without extended properties get an empty dictionary, so callers never
                // receive null.
                return new Dictionary<string, string>();
            }
        }

        #endregion Constructor

        #region Implementation of IDocument

        /// <summary>
        /// Retrieves the number of this document
        /// </summary>
        public int Number { get { return m_Document.Number; } }

        /// <summary>
        /// Retrieves the creation date/time of this document
        /// </summary>
        public DateTime CreationDateTime { get { return m_Document.CreationDateTime; } }

        /// <summary>
        /// Retrieves the number of index data entries in the document.
        /// </summary>
        public int IndexDataCount { get { return m_Document.IndexDataCount; } }

        /// <summary>
        /// Retrieves an ID of the index data entry at the specified position.
        /// </summary>
        public Guid GetIndexDataId(int position) { return m_Document.GetIndexDataId(position); }

        /// <summary>
        /// Retrieves an label of the index data entry at the specified position.
        /// </summary>
        public string GetIndexDataLabel(int position) { return m_Document.GetIndexDataLabel(position); }

        /// <summary>
        /// Retrieves a value of the index data entry at the specified position.
        /// </summary>
        public string GetIndexDataValue(int position) { return m_Document.GetIndexDataValue(position); }

        /// <summary>
        /// Retrieves a value of the index data entry with the specified label.
        /// </summary>
        public string GetIndexDataValue(string label) { return m_Document.GetIndexDataValue(label); }

        /// <summary>
        /// Retrieves the number of pages in this document
        /// </summary>
        public int PageCount { get { return m_Page.Count; } }

        /// <summary>
        /// Retrieves a reference to a specific page of this document
        /// </summary>
        /// <param name="pageNumber">Page number</param>
        /// <returns>Page instance</returns>
        public IPage GetPage(int pageNumber) { return m_Page[pageNumber - 1]; }

        #endregion Implementation of IDocument
    }
}
