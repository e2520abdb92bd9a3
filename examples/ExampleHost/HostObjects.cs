// The scanning host's objects, as the example host builds them for a connector: the application
// (serial number and license level), a job's index fields, and a batch of documents and pages,
// loaded from a small batch file. Tests reuse these classes to drive a connector themselves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Kofax.Eclipse.Base;

namespace ExampleHost
{
    /// <summary>The host application, with the example host's fixed serial number and license level.</summary>
    public class HostApplication : IApplication
    {
        public const string ExampleSerialNumber = "KE-0000-EXAMPLE";
        public const string ExampleLicenseLevel = "Pro";

        public HostApplication() : this(ExampleSerialNumber, ExampleLicenseLevel) { }

        public HostApplication(string serialNumber, string licenseLevel)
        {
            SerialNumber = serialNumber;
            LicenseLevel = licenseLevel;
        }

        public string SerialNumber { get; private set; }
        public string LicenseLevel { get; private set; }
    }

    public class HostIndexField : IIndexField
    {
        public HostIndexField(string label) { Label = label; }
        public string Label { get; private set; }
    }

    /// <summary>A job: the index fields its documents are given, in order.</summary>
    public class HostJob : IJob
    {
        private readonly IIndexField[] m_IndexFields;

        public HostJob(params string[] labels) : this((IEnumerable<string>)labels) { }

        public HostJob(IEnumerable<string> labels)
        {
            List<IIndexField> fields = new List<IIndexField>();
            if (null != labels)
                foreach (string label in labels)
                    fields.Add(new HostIndexField(label));
            m_IndexFields = fields.ToArray();
        }

        public IIndexField[] IndexFields { get { return (IIndexField[])m_IndexFields.Clone(); } }
    }

    public class HostPage : IPageEx
    {
        /// <summary>A page of the image file: Properties hold InputFileName = the file's name.</summary>
        public HostPage(int number, int sheetNumber, string outputFileName, DateTime creationDateTime)
            : this(number, sheetNumber, outputFileName, creationDateTime,
                   new Dictionary<string, string> { { "InputFileName", Path.GetFileName(outputFileName) } })
        {
        }

        public HostPage(int number, int sheetNumber, string outputFileName, DateTime creationDateTime, IDictionary<string, string> properties)
        {
            Number = number;
            SheetNumber = sheetNumber;
            OutputFileName = outputFileName;
            CreationDateTime = creationDateTime;
            Properties = properties ?? new Dictionary<string, string>();
        }

        /// <summary>The page's number within its document, from 1.</summary>
        public int Number { get; private set; }
        public int SheetNumber { get; private set; }
        public DateTime CreationDateTime { get; private set; }
        /// <summary>The full path of the page's image file.</summary>
        public string OutputFileName { get; private set; }
        public IDictionary<string, string> Properties { get; private set; }
    }

    public class HostDocument : IDocument
    {
        private readonly List<string> m_Labels = new List<string>();
        private readonly List<string> m_Values = new List<string>();
        private readonly List<Guid> m_Ids = new List<Guid>();
        private readonly List<HostPage> m_Pages = new List<HostPage>();

        public HostDocument(int number, DateTime creationDateTime)
        {
            Number = number;
            CreationDateTime = creationDateTime;
        }

        public int Number { get; private set; }
        public DateTime CreationDateTime { get; private set; }

        /// <summary>Adds an index field (label, value; the value may be null) with a fresh Guid.</summary>
        public void AddIndexData(string label, string value)
        {
            m_Labels.Add(label);
            m_Values.Add(value);
            m_Ids.Add(Guid.NewGuid());
        }

        /// <summary>Adds a page numbered after the last one, its image being imageFile (made a full path).</summary>
        public HostPage AddPage(int sheetNumber, string imageFile)
        {
            HostPage page = new HostPage(m_Pages.Count + 1, sheetNumber, Path.GetFullPath(imageFile), CreationDateTime);
            m_Pages.Add(page);
            return page;
        }

        /// <summary>Adds a page made by the caller, as it is.</summary>
        public void AddPage(HostPage page) { m_Pages.Add(page); }

        public int IndexDataCount { get { return m_Labels.Count; } }
        /// <summary>Positions run from 0.</summary>
        public Guid GetIndexDataId(int position) { return m_Ids[position]; }
        public string GetIndexDataLabel(int position) { return m_Labels[position]; }
        public string GetIndexDataValue(int position) { return m_Values[position]; }

        /// <summary>The value of the first field with this label, or null when there is none.</summary>
        public string GetIndexDataValue(string label)
        {
            int position = m_Labels.IndexOf(label);
            return position < 0 ? null : m_Values[position];
        }

        public int PageCount { get { return m_Pages.Count; } }

        /// <summary>Pages are numbered from 1.</summary>
        public IPage GetPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > m_Pages.Count)
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "Pages are numbered from 1 to " + m_Pages.Count + ".");
            return m_Pages[pageNumber - 1];
        }
    }

    public class HostBatch : IBatch
    {
        private readonly List<HostDocument> m_Documents = new List<HostDocument>();

        public HostBatch(string name) { Name = name; }

        public string Name { get; private set; }

        /// <summary>Adds a document numbered after the last one.</summary>
        public HostDocument AddDocument(DateTime creationDateTime)
        {
            HostDocument document = new HostDocument(m_Documents.Count + 1, creationDateTime);
            m_Documents.Add(document);
            return document;
        }

        public int DocumentCount { get { return m_Documents.Count; } }

        /// <summary>Documents are numbered from 1.</summary>
        public IDocument GetDocument(int documentNumber)
        {
            if (documentNumber < 1 || documentNumber > m_Documents.Count)
                throw new ArgumentOutOfRangeException("documentNumber", documentNumber, "Documents are numbered from 1 to " + m_Documents.Count + ".");
            return m_Documents[documentNumber - 1];
        }

        /// <summary>
        /// Reads a batch file. Blank lines and lines starting with # are skipped. The first line is
        /// "batch NAME"; "document [LABEL=VALUE ...]" starts a document with its index fields in order
        /// (a LABEL without "=" is a field the host left without value: null); "page SHEET FILE" adds
        /// a page to the current document, FILE relative to the batch file's folder. Double quotes
        /// group a word with spaces, e.g. Customer="ACME Inc" or "my scan.tif".
        /// </summary>
        public static HostBatch Load(string batchFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(batchFile));
            DateTime loaded = DateTime.Now;
            HostBatch batch = null;
            HostDocument document = null;
            string[] lines = File.ReadAllLines(batchFile);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (0 == line.Length || line.StartsWith("#"))
                    continue;
                string where = string.Format("{0}, line {1}: ", batchFile, i + 1);
                List<string> words = Split(line, where);
                string keyword = words[0];
                if (null == batch)
                {
                    if ("batch" != keyword || 2 != words.Count)
                        throw new FormatException(where + "the first line must be \"batch <name>\".");
                    batch = new HostBatch(words[1]);
                }
                else if ("document" == keyword)
                {
                    document = batch.AddDocument(loaded);
                    for (int w = 1; w < words.Count; w++)
                    {
                        int equals = words[w].IndexOf('=');
                        if (0 == equals)
                            throw new FormatException(where + "an index field has no label: " + words[w]);
                        if (equals < 0)
                            document.AddIndexData(words[w], null);
                        else
                            document.AddIndexData(words[w].Substring(0, equals), words[w].Substring(equals + 1));
                    }
                }
                else if ("page" == keyword)
                {
                    int sheetNumber;
                    if (null == document)
                        throw new FormatException(where + "a page comes before any document.");
                    if (3 != words.Count || !int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out sheetNumber))
                        throw new FormatException(where + "expected \"page <sheet number> <image file>\".");
                    string image = Path.Combine(folder, words[2]);
                    if (!File.Exists(image))
                        throw new FileNotFoundException(where + "no image file " + image, image);
                    document.AddPage(sheetNumber, image);
                }
                else
                {
                    throw new FormatException(where + "unknown line \"" + keyword + "\" (expected batch, document or page).");
                }
            }
            if (null == batch)
                throw new FormatException(batchFile + ": no \"batch <name>\" line.");
            return batch;
        }

        /// <summary>Splits a line at white space; double quotes group (and are removed).</summary>
        private static List<string> Split(string line, string where)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line)
            {
                if ('"' == c)
                {
                    quoted = !quoted;
                    if (null == word)
                        word = new StringBuilder();
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (null != word)
                        words.Add(word.ToString());
                    word = null;
                }
                else
                {
                    if (null == word)
                        word = new StringBuilder();
                    word.Append(c);
                }
            }
            if (quoted)
                throw new FormatException(where + "unclosed double quote.");
            if (null != word)
                words.Add(word.ToString());
            return words;
        }
    }
}
