/*
 * Stamps text and an optional picture onto page images, then hands the batch to another export
 * connector chosen in the settings. CustomizeSettings must run first, because it builds that inner
 * connector from the saved name and settings, and every later call forwards to it. StartRelease
 * checks activation and opens a temporary folder. StartBatch enforces the demonstration limits and
 * resets a batch-wide page counter. Release wraps each document in an ImprintDocument, which
 * writes imprinted TIFF copies into the temporary folder and advances the shared counter by
 * reference. Each wrapped document is passed on whole or page by page, and EndRelease closes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.LookAndFeel;
using Kofax.Eclipse.Base;
using GALRANIA.Common;

namespace CB_DigitalImprinter_3._3
{
    /// <summary>
    /// Works only in multi-page mode, so the host calls Release(IDocument); single-page and version
    /// 1.0 entry points throw.
    /// </summary>
    public class ExportConnector : IReleaseScript2, CB_ProductInfo.ICbProductInfo
    {
    	/// <summary>
    	/// Demonstration-mode limits, checked in StartBatch only while m_Activated is false.
    	/// </summary>
    	private const int MaxiDocuments = 10;
        private const int MaxiPages = 100;
        
        /// <summary>
        /// Set in StartRelease; when false, StartBatch enforces the limits and every imprinted page
        /// also gets a stamp.
        /// </summary>
        private bool m_Activated;

        private ImprinterSettings m_Settings;
        private IBatch m_Batch;
        /// <summary>
        /// One-based running page number across the whole batch, reset in StartBatch and advanced
        /// once per page inside ImprintDocument, so odd/even selection and imprint counters
        /// continue from one document to the next.
        /// </summary>
        private int m_BatchPageNumber;
        /// <summary>
        /// Captured once per batch so every page of the batch is evaluated with the same start
        /// time.
        /// </summary>
        private DateTime m_ExportStart;
        private List<string> m_IndexFieldValues;
        /// <summary>
        /// Null until CustomizeSettings builds it; every forwarding method dereferences it except
        /// EndRelease, which checks for null.
        /// </summary>
        private IReleaseScript2 m_SubConnector;

        internal static string StringId { get { return "Digital Imprinter"; } }

        /// <summary>
        /// Read from the assembly's GuidAttribute; if that attribute is absent the cast yields null
        /// and reading Value throws.
        /// </summary>
        public Guid Id { get { return new Guid(((System.Runtime.InteropServices.GuidAttribute) Attribute.GetCustomAttribute(System.Reflection.Assembly.GetAssembly(GetType()), typeof(System.Runtime.InteropServices.GuidAttribute), false)).Value); } }
        public string Name { get { return StringId; } }
        public string Description { get { return "Imprint images and export using the selected connector."; } }

        public ReleaseMode WorkingMode { get { return ReleaseMode.MultiPage; } }

        public bool IsSupported (ReleaseMode mode) { return mode == WorkingMode; }

        public void DeserializeSettings (Stream input) { m_Settings = ImprinterSettings.Deserialize(StringId, input); }
        
        public void SerializeSettings (Stream output) { m_Settings.Serialize(StringId, output); }

        /// <summary>
        /// Resets the per-batch state before the activation checks, so a refused batch still leaves
        /// the counter and start time reset.
        /// </summary>
        public object StartBatch (IBatch batch) {
            m_Batch = batch;
            m_BatchPageNumber = 1;
            m_ExportStart = DateTime.Now;

	        if (!m_Activated) {
	            string expiryInfo = GALRANIA.Common.ExportConnectorSettings.Instance.IsExpired ?
	                "Your Activation Code has expired. " : "";

                // Either limit alone refuses the batch, and both comparisons are strict: 10
                // documents with 100 pages pass, while 11 documents or 101 pages throw before the
                // inner connector sees the batch.
                if (ExportConnector.MaxiDocuments < batch.DocumentCount || ExportConnector.MaxiPages < GALRANIA.Common.Utilities.BatchPageCount(batch)) {
                    string limitationInfo = string.Format("You are currently running in demonstration mode, only batches containing up to {0} documents or a total of {1} images can be exported." +
                                                         Environment.NewLine + "Please delete some documents or images and try again.",
                        ExportConnector.MaxiDocuments, ExportConnector.MaxiPages);

                    // The hint about activating is added only when an ExpressId is present.
                    string productInfo = string.IsNullOrEmpty(GALRANIA.Common.ExportConnectorSettings.Instance.ExpressId) ? "" :
                        (Environment.NewLine + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog.");

                    throw new Exception(expiryInfo + limitationInfo + productInfo);
                }
            
	            string exportQuery = string.Format("Do you want to export batch {0}?", batch.Name);

                // The confirmation prompt appears only when an activation code is set; otherwise
                // an unactivated batch within the limits exports without asking, and any answer
                // but Yes aborts by throwing.
                if (!string.IsNullOrEmpty(GALRANIA.Common.ExportConnectorSettings.Instance.ActivationCode)) {
                    string noStampInfo = "You are currently running in demonstration mode, a stamp may be applied to some or all images." +
                                         Environment.NewLine + Environment.NewLine;

                    DialogResult result = GALRANIA.Common.SupraMessageBox.Show(UserLookAndFeel.Default, expiryInfo + noStampInfo + exportQuery,
                	        Name);

                    if (DialogResult.Yes != result)
                        throw new Exception ("Export cancelled by user.");
                }
            }

            // The handle returned here is what the host later hands to EndBatch, which passes it
            // straight back to the inner connector.
            return m_SubConnector.StartBatch(batch);
        }

        /// <summary>
        /// Resolves a margin setting: if the setting text equals an index field label, that field's
        /// value is parsed with the given culture, otherwise the setting itself is parsed as an
        /// invariant number. For example, a field "Margin" holding "1,5" under a comma-decimal
        /// culture gives 1.5; a setting "2.5" with no such label gives 2.5; text that parses
        /// neither way throws and fails the document.
        /// </summary>
        private float Value(IDocument document, System.Globalization.CultureInfo cultureInfo, string value) {
            for (int ii = 0; ii < document.IndexDataCount; ++ii) {
                if (document.GetIndexDataLabel(ii) == value)
                    return Convert.ToSingle(document.GetIndexDataValue(ii), cultureInfo);
            }
            return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Release (IDocument nullFieldDocument) {
            IDocument document = new GALRANIA.Common.NoNullFieldDocument(nullFieldDocument);

            // Index values are copied in field order for use in imprint expressions. Null fields
            // come through the NoNullFieldDocument wrapper as empty strings.
            m_IndexFieldValues = new List<string>();
            for (int ii = 0; ii < document.IndexDataCount; ++ii) {
                string value = document.GetIndexDataValue(ii);
                m_IndexFieldValues.Add(value);
            }

            // Built per document from the saved culture name; an unknown name throws before any
            // page is touched.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(m_Settings.CultureInfoName);

            float textTopMargin = Value(document, cultureInfo, m_Settings.TextTopMargin);
            float textLeftMargin = Value(document, cultureInfo, m_Settings.TextLeftMargin);
            float textBottomMargin = Value(document, cultureInfo, m_Settings.TextBottomMargin);
            float textRightMargin = Value(document, cultureInfo, m_Settings.TextRightMargin);

            float imageTopMargin = Value(document, cultureInfo, m_Settings.ImageTopMargin);
            float imageLeftMargin = Value(document, cultureInfo, m_Settings.ImageLeftMargin);
            float imageBottomMargin = Value(document, cultureInfo, m_Settings.ImageBottomMargin);
            float imageRightMargin = Value(document, cultureInfo, m_Settings.ImageRightMargin);

            // The counter goes by reference so the constructor advances it by this document's page
            // count, ready for the next Release.
            IDocument imprintDocument = new ImprintDocument (m_Batch.Name, ref m_BatchPageNumber, m_ExportStart, m_IndexFieldValues,
                document, m_Settings.Selection, m_Settings.SelectPages,
                m_Settings.TopEdge, m_Settings.TopEdgeSize, m_Settings.TopEdgeColor,
                m_Settings.BottomEdge, m_Settings.BottomEdgeSize, m_Settings.BottomEdgeColor,
                m_Settings.Text, m_Settings.TextLocation,
                textTopMargin, textLeftMargin, textBottomMargin, textRightMargin,
                m_Settings.TextFont, m_Settings.TextColor, 
                m_Settings.Outline, m_Settings.OutlineColor,
                m_Settings.ImageFileName, m_Settings.ImageLocation,
                imageTopMargin, imageLeftMargin, imageBottomMargin, imageRightMargin,
                m_Activated);

            // A document with no pages is not forwarded at all.
            if (0 < imprintDocument.PageCount) {
                if (m_SubConnector.WorkingMode == ReleaseMode.MultiPage)
                    m_SubConnector.Release(imprintDocument);
                else {
                    object handle = null;
                    // Starts as Failed so that if StartDocument or any page release throws, the
                    // finally block reports Failed (with a null handle if StartDocument itself
                    // threw) and the exception still propagates.
                    ReleaseResult result = ReleaseResult.Failed;
                    try {
                        handle = m_SubConnector.StartDocument(imprintDocument);
                        for (int pageNumber = 1; pageNumber <= imprintDocument.PageCount; ++pageNumber) {
                        	IPage page = imprintDocument.GetPage(pageNumber);
                        	m_SubConnector.Release(page);
                        }
                        result = ReleaseResult.Successful;
                    }
                    finally {
                        m_SubConnector.EndDocument(imprintDocument, handle, result);
                    }
                }
            }
        }

        /// <summary>
        /// These single-page calls are refused because WorkingMode only reports MultiPage.
        /// </summary>
        public object StartDocument (IDocument doc) { throw new Exception (string.Format("Multipage connector is called like a single-page one: {0}", this.Name)); }
        public void Release (IPage page) { throw new Exception (string.Format("Multipage connector is called like a single-page one: {0}", this.Name)); }
        public void EndDocument (IDocument doc, object handle, ReleaseResult result) { throw new Exception (string.Format("Multipage connector is called like a single-page one: {0}", this.Name)); }

        public void EndBatch (IBatch batch, object handle, ReleaseResult result) { m_SubConnector.EndBatch (batch, handle, result); }
        /// <summary>
        /// The temporary folder holding imprinted copies is closed only after the inner connector
        /// has finished, and is closed even if that call throws.
        /// </summary>
        public void EndRelease (object handle, ReleaseResult result) {
        	try {
        		if (null != m_SubConnector)
        			m_SubConnector.EndRelease(handle, result);
        	}
        	finally {
        		GALRANIA.Common.TempDirectory.Close();
        	}
        }

        /// <summary>
        /// Setup options are kept in the settings object, which also carries the inner connector's
        /// name and settings.
        /// </summary>
        public void Setup (IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData) { m_Settings.Setup (StringId, exporters, job, releaseData, licenseData); }

        /// <summary>
        /// The sub-connector is rebuilt from the saved connector name and its settings. It must be
        /// done here before StartRelease, StartBatch or Release use it. The settings it customizes
        /// are stored back under its Id.
        /// </summary>
        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData) {
            m_SubConnector = null;
            m_SubConnector = GALRANIA.Common.Utilities.DeserializeConnector(m_Settings.Connector, m_Settings.ConnectorSettings);
            m_SubConnector.CustomizeSettings(exporters, job, licenseData);
            // Passed by reference so the inner connector's customized settings are written back
            // into m_Settings and persisted by SerializeSettings.
            GALRANIA.Common.Utilities.SerializeConnector(m_SubConnector, ref m_Settings.ConnectorSettings);
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData) {
            // Must come first: CheckActivated here and the checks in StartBatch both read the
            // instance created by this call.
            GALRANIA.Common.ExportConnectorSettings.CreateInstance(StringId, licenseData.SerialNumber, GALRANIA.Common.Utilities.LicenseLevel(licenseData));
            m_Activated = GALRANIA.Common.ExportConnectorSettings.Instance.CheckActivated();
            // Imprinted TIFF copies are created in this folder during Release and remain until
            // EndRelease closes it.
            GALRANIA.Common.TempDirectory.Open(StringId, 809999999);
            return m_SubConnector.StartRelease(exporters, indexFields, releaseData, licenseData);
        }

        /// <summary>
        /// Version 1.0 entry points are refused; only the overloads taking licence data are
        /// supported.
        /// </summary>
        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) {
            throw new Exception("Obsolete method is called: Setup() v1.0");
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) {
            throw new Exception("Obsolete method is called: StartRelease() v1.0");
        }

        /// <summary>
        /// Returns a fixed two-entry dictionary: an identification array built from Id, the names
        /// and the assembly version, and a file-name entry; the parameters argument is not read.
        /// </summary>
        public IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters) {
            IDictionary<string, string[]> productInfos = new Dictionary<string, string[]>();
            productInfos.Add("CB.Id",  new string[] {"0", Id.ToString(), Name, StringId, System.Reflection.Assembly.GetAssembly(GetType()).GetName().Version.ToString(), "Kofax Express,Export Connectors", "Kofax Express,3.3"});
            productInfos.Add("CB.Exp.Bin.DelIfLast", new string[] {"CB_ProductInfo.dll"});
            return productInfos;
        }
    }

    /// <summary>
    /// Wraps a document and does all imprinting eagerly in its constructor, building a page list
    /// where imprinted pages point at new temporary TIFFs and the rest keep their original file.
    /// Number, date and index data pass through to the wrapped document.
    /// </summary>
    internal class ImprintDocument : IDocument {
        private readonly IDocument m_Document;

        private readonly List<GALRANIA.Common.Page> m_Page;

        internal ImprintDocument (string batchName, ref int batchPageNumber, DateTime exportStart, List<string> indexFieldValues, IDocument document,
                                  int selection, int selectPages, 
                                  bool topEdge, float topEdgeSize, Color topEdgeColor,
                                  bool bottomEdge, float bottomEdgeSize, Color bottomEdgeColor,
                                  string text, GALRANIA.Common.BitmapExt.ImprintLocation textLocation,
                                  float textTopMargin, float textLeftMargin, float textBottomMargin, float textRightMargin,
                                  Font textFont, Color textColor,
                                  bool outline, Color outlineColor,
                                  string imageFile, GALRANIA.Common.BitmapExt.ImprintLocation imageLocation,
                                  float imageTopMargin, float imageLeftMargin, float imageBottomMargin, float imageRightMargin,
                                  bool activated)
        {
            m_Document = document;
            m_Page = new List<GALRANIA.Common.Page>();
            // sheetNumber counts sheets within this document from 1; prevSheetNumber starts at -1
            // so the first page always opens a sheet.
            int sheetNumber = 0;
            int prevSheetNumber = -1;

			// The first and last pages supply the sheet numbers compared by selection modes 1 and
			// 2 and by the last-sheet flag.
			IPage firstPage = null;
			IPage lastPage = null;
			if (0 < document.PageCount) {
				firstPage = document.GetPage(1);
				lastPage = document.GetPage(document.PageCount);
			}

            for (int pageNumber = 1; pageNumber <= document.PageCount; ++pageNumber) {
                IPage page = document.GetPage(pageNumber);

                string inputFileName = string.Empty;
                // Every page is given the InputFileName property of page 1 of the document, or an
                // empty string when page 1 is not an IPageEx or lacks the property.
                if (0 < document.PageCount) {
                    IPageEx pageEx = document.GetPage(1) as IPageEx;
                    if (null != pageEx) {
                        if (!pageEx.Properties.TryGetValue("InputFileName", out inputFileName) || null == inputFileName)
                            inputFileName = string.Empty;
                    }
                }

                bool firstPageFrontSide = false;
                // A change of SheetNumber marks the first page of a new sheet, treated as its
                // front side. Sheet numbers 1, 1, 2 give front, back, front and local sheet
                // numbers 1, 1, 2.
                if (prevSheetNumber != page.SheetNumber) {
                    firstPageFrontSide = true;
                    ++sheetNumber;
                    prevSheetNumber = page.SheetNumber;
                }

                string outFileName = page.OutputFileName;

				bool selectPageToImprint = true;
				switch (selectPages) {
				  case 1 : selectPageToImprint = firstPageFrontSide;  // first page on front side
				           break;
				  case 2 : selectPageToImprint = !firstPageFrontSide; // page on back side
				           break;
				  // Modes 3 and 4 use the batch-wide counter, so in a document whose first page is
				  // batch page 4, that page is even.
				  case 3 : selectPageToImprint = (1 == batchPageNumber % 2); // odd image number in batch
				           break;
				  case 4 : selectPageToImprint = (0 == batchPageNumber % 2); // even image number in batch
				           break;
				default : // all pages
					break;
				}

				// Because && binds tighter than ||, selection 3 imprints the document's last page
				// regardless of selectPages. Selections 0, 1 and 2 (every page, pages on the first
				// sheet, pages on the last sheet) are each further filtered by
				// selectPageToImprint. With selection 3 and selectPages 1 in a three-page
				// document, only page 3 is imprinted.
				if (3 == selection && pageNumber == document.PageCount || 
				    (selection == 0 ||
				           1 == selection && page.SheetNumber == firstPage.SheetNumber ||
				           2 == selection && page.SheetNumber == lastPage.SheetNumber) && selectPageToImprint) {
                    string imprintText = string.Empty;
                    try {
                        // The second-to-last argument tells the expression whether this page lies
                        // on the document's last sheet.
                        imprintText = EvaluateImprintValue.Instance.Evaluate(text, batchName, exportStart, batchPageNumber, document.Number, document.PageCount, DateTime.Now, indexFieldValues, pageNumber, sheetNumber, page.SheetNumber == lastPage.SheetNumber, inputFileName);
                    }
                    catch (Exception) {
                        // ignored and imprint an empty string
                    }

                    string imageFileName = string.Empty;
                    if (0 < imageFile.Length) {
                        try {
                            imageFileName = EvaluateImprintValue.Instance.Evaluate(imageFile, batchName, exportStart, batchPageNumber, document.Number, document.PageCount, DateTime.Now, indexFieldValues, pageNumber, sheetNumber, page.SheetNumber == lastPage.SheetNumber, inputFileName);
                        }
                        catch (Exception) {
                            // ignored and imprint no image
                        }
                    }

                    // A new file is made only when there is text or the evaluated image path
                    // exists; File.Exists of an empty path is false, so otherwise the page keeps
                    // its original output file untouched.
                    if (0 < imprintText.Length || File.Exists(imageFileName)) {
                        // The original image is never overwritten; the imprinted result goes to a
                        // fresh file in the temporary folder.
                        outFileName = GALRANIA.Common.TempDirectory.NewShortFileName(".tif");
                        GALRANIA.Common.Tiff tiff = new GALRANIA.Common.Tiff(page.OutputFileName);
                        try {
                            tiff.Bitmap = GALRANIA.Common.BitmapExt.Imprint(tiff.Bitmap, 
                                topEdge, topEdgeSize, topEdgeColor, bottomEdge, bottomEdgeSize, bottomEdgeColor,
                                imprintText,
                                textLocation, textTopMargin, textLeftMargin, textBottomMargin, textRightMargin,
                                textFont, textColor,
                                outline, outlineColor,
                                imageFileName,
                                imageLocation, imageTopMargin, imageLeftMargin, imageBottomMargin, imageRightMargin
                                );
                        
                            // The demonstration stamp is applied after the imprint, on top of it.
                            if (!activated)
                                tiff.Bitmap = GALRANIA.Common.BitmapExt.Stamp(tiff.Bitmap);

                            tiff.Save(outFileName);
                        }
                        finally {
                            // The bitmap is released even when imprinting or saving throws; the
                            // exception then leaves the constructor and fails Release.
                            tiff.DisposeBitmap();
                        }
                    }
                }

                // The rebuilt page keeps number, sheet, date and properties, changing only the
                // file name when an imprint was written.
                m_Page.Add(new GALRANIA.Common.Page(page.Number, page.SheetNumber, page.CreationDateTime, outFileName, PageProperties(page)));
                // Advanced for every page, imprinted or not, so batch numbering matches the host's
                // page order.
                ++batchPageNumber;
            }
        }

        /// <summary>
        /// Gives back the page's own property dictionary when it has one, otherwise a new empty
        /// dictionary.
        /// </summary>
        private static IDictionary<string, string> PageProperties (IPage page) {
            IPageEx pageEx = page as IPageEx;
            if (null != pageEx)
                return pageEx.Properties;
                
            return new Dictionary<string, string>();
        }

        // IDocument_v1_0

        public  int Number { get { return m_Document.Number; } }
        
        public  DateTime CreationDateTime { get { return m_Document.CreationDateTime; } }

        /// <summary>
        /// Index data is served straight from the wrapped document, unaffected by imprinting.
        /// </summary>
        public  int IndexDataCount { get { return m_Document.IndexDataCount; } }
        public  Guid GetIndexDataId(int position) { return m_Document.GetIndexDataId(position); }
        public  string GetIndexDataLabel(int position) { return m_Document.GetIndexDataLabel(position); }
        public  string GetIndexDataValue(int position) { return m_Document.GetIndexDataValue(position); }
        public  string GetIndexDataValue(string label) { return m_Document.GetIndexDataValue(label); }

        /// <summary>
        /// The page count comes from the rebuilt list and matches the source's; GetPage is
        /// one-based, as in the source document.
        /// </summary>
        public  int PageCount { get { return m_Page.Count; } }
        public  IPage GetPage(int pageNumber) { return m_Page[pageNumber-1]; }
    }
}
