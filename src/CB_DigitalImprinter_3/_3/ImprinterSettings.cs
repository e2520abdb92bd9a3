/*
 * Stores the imprint settings of an export step as a versioned binary record, and lets the user
 * edit them in a setup dialog. Deserialize reads a leading version number and then each field in
 * the order that version used. If anything fails while reading, the whole record is replaced by
 * built-in defaults. Serialize always writes the newest layout, version 5, in the order its reader
 * expects. Image paths are saved with a leading %Folder% tag in place of a known special folder
 * and are expanded again on load. Setup copies the fields into the dialog and copies them back
 * only when the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using CB_DigitalImprinter_3._3.Dialogs;
using Kofax.Eclipse.Base;

namespace CB_DigitalImprinter_3._3
{
   using static GALRANIA.Common.BitmapExt;

   /// <summary>
   /// This class serializes and deserializes internal settings.
   /// </summary>
   internal class ImprinterSettings
   {
      #region Declarations
      /// <summary>
      /// The connectors source.
      /// </summary>
      internal Guid Connector = Guid.Empty;

      /// <summary>
      /// The imprint selection.
      /// </summary>
      internal int Selection;

      /// <summary>
      /// The pages selection.
      /// </summary>
      internal int SelectPages;

      /// <summary>
      /// The top edge indicator.
      /// </summary>
      internal bool TopEdge;

      /// <summary>
      /// The top edge size.
      /// </summary>
      internal float TopEdgeSize;

      /// <summary>
      /// The top edge's color.
      /// </summary>
      internal Color TopEdgeColor;

      /// <summary>
      /// The bottom edge indicator.
      /// </summary>
      internal bool BottomEdge;

      /// <summary>
      /// The bottom edge size.
      /// </summary>
      internal float BottomEdgeSize;

      /// <summary>
      /// The bottom edge's color.
      /// </summary>
      internal Color BottomEdgeColor;

      /// <summary>
      /// The imprint text.
      /// </summary>
      internal String Text;

      /// <summary>
      /// The imprint location.
      /// </summary>
      internal ImprintLocation TextLocation;

      /// <summary>
      /// The culture info for fields, images and numbers
      /// </summary>
      internal String CultureInfoName;

      /// <summary>
      /// The top margin.
      /// </summary>
      internal String TextTopMargin;

      /// <summary>
      /// The left margin.
      /// </summary>
      internal String TextLeftMargin;

      /// <summary>
      /// The bottom margin.
      /// </summary>
      internal String TextBottomMargin;

      /// <summary>
      /// The right margin.
      /// </summary>
      internal String TextRightMargin;

      /// <summary>
      /// The font.
      /// </summary>
      internal Font TextFont;

      /// <summary>
      /// The color.
      /// </summary>
      internal Color TextColor;

      /// <summary>
      /// The outline indicator.
      /// </summary>
      internal bool Outline;

      /// <summary>
      /// The outline color.
      /// </summary>
      internal Color OutlineColor;

      /// <summary>
      /// The image file name.
      /// </summary>
      internal String ImageFileName;

      /// <summary>
      /// The image location.
      /// </summary>
      internal ImprintLocation ImageLocation;

      /// <summary>
      /// The top margin.
      /// </summary>
      internal String ImageTopMargin;

      /// <summary>
      /// The left margin.
      /// </summary>
      internal String ImageLeftMargin;

      /// <summary>
      /// The bottom margin.
      /// </summary>
      internal String ImageBottomMargin;

      /// <summary>
      /// The right margin.
      /// </summary>
      internal String ImageRightMargin;

      /// <summary>
      /// The connector settings.
      /// </summary>
      internal IDictionary<Guid, Byte[]> ConnectorSettings = new Dictionary<Guid, Byte[]>();
      #endregion

      #region Deserialize
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="stringId">The string ID</param>
      /// <param name="input">The input data</param>
      private ImprinterSettings(String stringId, Stream input)
      {
         // The deserializer is created outside the try block, so an exception from its constructor
         // reaches the caller instead of producing defaults. It is disposed when the using block
         // ends.
         using (var deserializer = new GALRANIA.Common.Deserializer(input))
         {
            // Any exception thrown while reading is caught below and replaces the settings with
            // defaults, including the one raised for an unknown version. A damaged or truncated
            // record therefore loads as defaults instead of failing.
            try
            {
               // This is set before reading because only versions 4 and 5 store a culture name;
               // older records and the fallback path keep the current thread's culture. The catch
               // block doesn't reset it, so a version 4 or 5 record that fails after the name was
               // read keeps that stored name.
               CultureInfoName = Thread.CurrentThread.CurrentCulture.Name;
               // The leading Int32 is the layout version. Each case reads fields in exactly the
               // order that version wrote them, so adding, removing or moving one read in a case
               // shifts every later field of that case.
               switch (deserializer.ReadInt32())
               {
                  case 0:
                     // Version 0 stored the selection as a Boolean: true maps to 1 and false to 0.
                     Selection = deserializer.ReadBoolean() ? 1 : 0;
                     // Version 0 had no separate page selection, so it mirrors the selection: a
                     // Selection of 1 gives SelectPages 1, and anything else gives 0.
                     SelectPages = 1 == Selection ? 1 : 0;

                     // In every version the top and bottom edge bands are each stored as a flag, a
                     // size and a colour, in that order.
                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     // Versions 0 to 2 stored margins as Single values. They are turned into
                     // invariant-culture strings to match the string margins of later versions;
                     // for example, 0.2f becomes "0.2" whatever the thread culture is.
                     TextTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     // The font and colours use the deserializer's own formats, which have to
                     // match the corresponding Write overloads used in Serialize.
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     // Versions 0 to 4 read the path with ReadPath and wrap it in double quotes.
                     // This gives the quoted form that TagPath looks for when the settings are
                     // saved again as version 5.
                     ImageFileName = "\"" + deserializer.ReadPath() + "\"";
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     // In every version the layout ends with the connector Guid followed by the
                     // per-connector byte settings.
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  case 1:
                     // Version 1 still stores Selection as a Boolean but adds a separate Int32
                     // page selection.
                     Selection = deserializer.ReadBoolean() ? 1 : 0;
                     SelectPages = deserializer.ReadInt32();

                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     TextTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     ImageFileName = "\"" + deserializer.ReadPath() + "\"";
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  case 2:
                     // From version 2 on, Selection is read as an Int32, so values other than 0
                     // and 1 are kept.
                     Selection = deserializer.ReadInt32();
                     SelectPages = deserializer.ReadInt32();

                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     TextTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     ImageFileName = "\"" + deserializer.ReadPath() + "\"";
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageLeftMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageBottomMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     ImageRightMargin = Convert.ToString(deserializer.ReadSingle(), CultureInfo.InvariantCulture);
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  case 3:
                     Selection = deserializer.ReadInt32();
                     SelectPages = deserializer.ReadInt32();

                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     // From version 3 on, margins are stored as strings and read back unchanged,
                     // with no conversion.
                     TextTopMargin = deserializer.ReadString();
                     TextLeftMargin = deserializer.ReadString();
                     TextBottomMargin = deserializer.ReadString();
                     TextRightMargin = deserializer.ReadString();
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     ImageFileName = "\"" + deserializer.ReadPath() + "\"";
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = deserializer.ReadString();
                     ImageLeftMargin = deserializer.ReadString();
                     ImageBottomMargin = deserializer.ReadString();
                     ImageRightMargin = deserializer.ReadString();
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  case 4:
                     Selection = deserializer.ReadInt32();
                     SelectPages = deserializer.ReadInt32();

                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     // Version 4 adds the culture name between the text location and the margins.
                     // It overwrites the thread culture name set before the switch.
                     CultureInfoName = deserializer.ReadString();
                     TextTopMargin = deserializer.ReadString();
                     TextLeftMargin = deserializer.ReadString();
                     TextBottomMargin = deserializer.ReadString();
                     TextRightMargin = deserializer.ReadString();
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     ImageFileName = "\"" + deserializer.ReadPath() + "\"";
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = deserializer.ReadString();
                     ImageLeftMargin = deserializer.ReadString();
                     ImageBottomMargin = deserializer.ReadString();
                     ImageRightMargin = deserializer.ReadString();
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  case 5:
                     Selection = deserializer.ReadInt32();
                     SelectPages = deserializer.ReadInt32();

                     TopEdge = deserializer.ReadBoolean();
                     TopEdgeSize = deserializer.ReadSingle();
                     TopEdgeColor = deserializer.ReadColor();

                     BottomEdge = deserializer.ReadBoolean();
                     BottomEdgeSize = deserializer.ReadSingle();
                     BottomEdgeColor = deserializer.ReadColor();

                     Text = deserializer.ReadString();
                     TextLocation = (ImprintLocation) deserializer.ReadInt32();
                     CultureInfoName = deserializer.ReadString();
                     TextTopMargin = deserializer.ReadString();
                     TextLeftMargin = deserializer.ReadString();
                     TextBottomMargin = deserializer.ReadString();
                     TextRightMargin = deserializer.ReadString();
                     TextFont = deserializer.ReadFont();
                     TextColor = deserializer.ReadColor();
                     Outline = deserializer.ReadBoolean();
                     OutlineColor = deserializer.ReadColor();

                     // Version 5 stores the image path as a string that may start with a quoted
                     // %Folder% tag written by TagPath. ExpandPathTag replaces that tag with the
                     // local folder path. It throws for an unknown tag, which sends loading to the
                     // defaults below.
                     ImageFileName = ExpandPathTag(deserializer.ReadString());
                     ImageLocation = (ImprintLocation) deserializer.ReadInt32();
                     ImageTopMargin = deserializer.ReadString();
                     ImageLeftMargin = deserializer.ReadString();
                     ImageBottomMargin = deserializer.ReadString();
                     ImageRightMargin = deserializer.ReadString();
                     Connector = deserializer.ReadGuid();
                     ConnectorSettings = deserializer.ReadConnectorSettings();
                     break;

                  default:
                     // Any version number outside 0 to 5 lands here. The exception is caught by
                     // the handler below, so the caller gets default settings instead of an error.
                     throw new Exception(stringId + ": Deserialization: Unexpected version.");
               }
            }
            catch (Exception)
            {
               // These are the fallback defaults: nothing selected, no edge bands, and the tag
               // text drawn at bottom centre in black with a white outline.
               Selection = 0;
               SelectPages = 0;

               TopEdge = false;
               TopEdgeColor = Color.FromArgb(255, 255, 255, 255);

               BottomEdge = false;
               BottomEdgeColor = Color.FromArgb(255, 255, 255, 255);

               // The default imprint text is the literal tag string shown and is kept exactly as
               // written.
               Text = "<DocImageNumber>";
               TextLocation = ImprintLocation.BottomCenter;
               TextFont = new Font("Arial Narrow", 10, FontStyle.Regular);
               TextColor = Color.FromArgb(255, 0, 0, 0);
               Outline = true;
               OutlineColor = Color.FromArgb(255, 255, 255, 255);

               // The default image file name is empty. Both TagPath and ExpandPathTag return an
               // empty string unchanged.
               ImageFileName = String.Empty;
               ImageLocation = ImprintLocation.BottomCenter;

               // Edge sizes and margins take one set of values for regions that use the metric
               // system and another set otherwise. The region comes from RegionInfo.CurrentRegion
               // when loading, not from the record.
               if (RegionInfo.CurrentRegion.IsMetric)
               {
                  TopEdgeSize = .7f;
                  BottomEdgeSize = .7f;
                  // Like the stored margins, these defaults are formatted with the invariant
                  // culture.
                  TextTopMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  TextLeftMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  TextBottomMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  TextRightMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  ImageTopMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  ImageLeftMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  ImageBottomMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
                  ImageRightMargin = 0.2f.ToString(CultureInfo.InvariantCulture);
               }
               else
               {
                  TopEdgeSize = .762f;
                  BottomEdgeSize = .762f;
                  TextTopMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  TextLeftMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  TextBottomMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  TextRightMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  ImageTopMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  ImageLeftMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  ImageBottomMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
                  ImageRightMargin = 0.254f.ToString(CultureInfo.InvariantCulture);
               }

               // This fixed connector Guid is the default used whenever the record could not be
               // read.
               Connector = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");
               // A new empty dictionary replaces any connector settings that were partly read
               // before the failure.
               ConnectorSettings = new Dictionary<Guid, Byte[]>();
            }
         }
      }

      /// <summary>
      /// This method deserializes a ImprinterSettings object from a stream.
      /// </summary>
      /// <param name="stringId">The string ID</param>
      /// <param name="input">The input data</param>
      /// <returns>An ImprinterSettings object</returns>
      internal static ImprinterSettings Deserialize(String stringId, Stream input)
      {
         // All reading, version handling and fallback happen in the private constructor; this
         // factory only passes its arguments on.
         return new ImprinterSettings(stringId, input);
      }
      #endregion

      #region Serialize
      /// <summary>
      /// This method serializes ImprinterSettings to a stream.
      /// </summary>
      /// <param name="stringId">The string ID</param>
      /// <param name="output">The output data</param>
      internal void Serialize(String stringId, Stream output)
      {
         // The serializer writes to the caller's stream and is disposed when the using block ends.
         using (var serializer = new GALRANIA.Common.Serializer(output))
         {
            // Version 5 is written first. The writes after it must follow case 5 of the reader
            // field for field; a change on either side alone breaks every later field.
            serializer.Write(5); // Current version 5
            serializer.Write(Selection);
            serializer.Write(SelectPages);
            serializer.Write(TopEdge);
            serializer.Write(TopEdgeSize);
            serializer.Write(TopEdgeColor);
            serializer.Write(BottomEdge);
            serializer.Write(BottomEdgeSize);
            serializer.Write(BottomEdgeColor);
            serializer.Write(Text);
            serializer.Write((int) TextLocation);
            // The culture name is written here even though Setup replaces it with the current
            // thread culture on every confirmed edit.
            serializer.Write(CultureInfoName);
            serializer.Write(TextTopMargin);
            serializer.Write(TextLeftMargin);
            serializer.Write(TextBottomMargin);
            serializer.Write(TextRightMargin);
            serializer.Write(TextFont);
            serializer.Write(TextColor);
            serializer.Write(Outline);
            serializer.Write(OutlineColor);
            // The image path is written in tagged form. For example, a quoted path under the
            // desktop folder becomes a quote, %DesktopDirectory% and the rest of the path, and
            // case 5 of the reader expands it again.
            serializer.Write(TagPath(ImageFileName));
            serializer.Write((int) ImageLocation);
            serializer.Write(ImageTopMargin);
            serializer.Write(ImageLeftMargin);
            serializer.Write(ImageBottomMargin);
            serializer.Write(ImageRightMargin);
            serializer.Write(Connector);
            serializer.WriteConnectorSettings(ConnectorSettings);
         }
      }
      #endregion

      #region Private methods
      /// <summary>
      /// This method converts the given file path into a tagged path.
      /// </summary>
      /// <param name="path">The path to tag</param>
      /// <returns>The tagged path</returns>
      private static String TagPath(String path)
      {
         // Only these three special folders are checked, in this order. The first one whose path
         // is a case-insensitive prefix of the given path is used; a path under none of them is
         // returned unchanged.
         foreach (var special in new[]
         {
            Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolder.DesktopDirectory,
            Environment.SpecialFolder.Personal,
         })
         {
            // The folder path gets a leading double quote because stored image paths are quoted.
            // An unquoted path therefore never matches here and is kept as it is.
            var expand = "\"" + Environment.GetFolderPath(special);
            // A case-insensitive compare of only the first expand.Length characters, which makes
            // this a prefix test. For example, "\"C:\ProgramData\logo.png\"" becomes
            // "\"%CommonApplicationData%\logo.png\"" when the folder resolves to "C:\ProgramData".
            if (0 == String.Compare(expand, 0, path, 0, expand.Length, true))
               return String.Format("\"%{0}%", special) + path.Substring(expand.Length);
         }

         return path;
      }

      /// <summary>
      /// This method converts the given tagged path into a expanded path.
      /// </summary>
      /// <param name="taggedPath">The path to expand</param>
      /// <returns>The expanded path</returns>
      internal static String ExpandPathTag(String taggedPath)
      {
         // Only paths that start with a double quote followed by a percent sign are treated as
         // tagged. Anything else, including an empty string, is returned as given.
         if (0 < taggedPath.Length && '"' == taggedPath[0] && '%' == taggedPath[1])
         {
            // Every SpecialFolder value is tried, not just the three that TagPath writes. The
            // first tag that is a case-insensitive prefix of the path is used.
            foreach (Environment.SpecialFolder special in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {
               // The tag is built from the enum value's name in the same format TagPath writes: a
               // quote, a percent sign, the name and another percent sign.
               var tag = String.Format("\"%{0}%", special);
               // For a path made of a quote, %DesktopDirectory% and \logo.png", the tag is
               // replaced by a quote plus the local desktop path. The rest, including the closing
               // quote, is kept.
               if (0 == String.Compare(tag, 0, taggedPath, 0, tag.Length, true))
                  return "\"" + Environment.GetFolderPath(special) + taggedPath.Substring(tag.Length);
            }
            // A quoted percent prefix that matches no folder name raises an error. When this is
            // called from the constructor, the whole record then falls back to defaults.
            throw new Exception(String.Format("Unexpected path tag: {0}", taggedPath));
         }
         return taggedPath;
      } 
      #endregion

      #region Setup
      /// <summary>
      /// This method opens the setup dialog so the user can update the process sequence.
      /// Then it reads the dialog and updates the process settings.
      /// </summary>
      internal void Setup(String stringId, IList<IExporter> exporters, IJob job, IDictionary<String, String> releaseData, IApplication licenseData)
      {
         // Show setup dialog
         GALRANIA.Common.ExportConnectorSettings.CreateInstance(stringId, licenseData.SerialNumber, GALRANIA.Common.Utilities.LicenseLevel(licenseData));
         // The shared connector settings instance is created from the license's serial number and
         // level and saved before the dialog opens. This happens even if the user later cancels.
         GALRANIA.Common.ExportConnectorSettings.Instance.Save();
         // The dialog receives the current connector settings dictionary and the value of every
         // field. None of this object's fields change unless the user confirms.
         var dialog = new SetupDialog(exporters, job, releaseData, licenseData, ConnectorSettings)
         {
            Selection = Selection,
            SelectSides = SelectPages,

            TopEdge = TopEdge,
            TopEdgeSize = TopEdgeSize,
            TopEdgeColor = TopEdgeColor,

            BottomEdge = BottomEdge,
            BottomEdgeSize = BottomEdgeSize,
            BottomEdgeColor = BottomEdgeColor,

            ImprintText = Text,
            TextLocation = TextLocation,
            TextTopMargin = TextTopMargin,
            TextLeftMargin = TextLeftMargin,
            TextBottomMargin = TextBottomMargin,
            TextRightMargin = TextRightMargin,
            TextFont = TextFont,
            TextColor = TextColor,
            Outline = Outline,
            OutlineColor = OutlineColor,

            ImageFileName = ImageFileName,
            ImageLocation = ImageLocation,
            ImageTopMargin = ImageTopMargin,
            ImageLeftMargin = ImageLeftMargin,
            ImageBottomMargin = ImageBottomMargin,
            ImageRightMargin = ImageRightMargin,

            Connector = Connector,
         };

         // Update process settings.
         if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            // Fields are copied back only on OK; cancelling leaves every field as it was before
            // Setup was called.
            Selection = dialog.Selection;
            // The dialog calls the page selection SelectSides; it is stored here as SelectPages.
            SelectPages = dialog.SelectSides;

            TopEdge = dialog.TopEdge;
            TopEdgeSize = dialog.TopEdgeSize;
            TopEdgeColor = dialog.TopEdgeColor;

            BottomEdge = dialog.BottomEdge;
            BottomEdgeSize = dialog.BottomEdgeSize;
            BottomEdgeColor = dialog.BottomEdgeColor;

            Text = dialog.ImprintText;
            TextLocation = dialog.TextLocation;
				// The culture name is not taken from the dialog but from the thread at the moment
				// of confirmation. It replaces any name loaded from the record.
				this.CultureInfoName = Thread.CurrentThread.CurrentCulture.Name;
            TextTopMargin = dialog.TextTopMargin;
            TextLeftMargin = dialog.TextLeftMargin;
            TextBottomMargin = dialog.TextBottomMargin;
            TextRightMargin = dialog.TextRightMargin;
            TextFont = dialog.TextFont;
            TextColor = dialog.TextColor;
            Outline = dialog.Outline;
            OutlineColor = dialog.OutlineColor;

            // The dialog's file name is stored as it is; it is converted to the tagged form only
            // when Serialize writes it.
            ImageFileName = dialog.ImageFileName;
            ImageLocation = dialog.ImageLocation;
            ImageTopMargin = dialog.ImageTopMargin;
            ImageLeftMargin = dialog.ImageLeftMargin;
            ImageBottomMargin = dialog.ImageBottomMargin;
            ImageRightMargin = dialog.ImageRightMargin;

            Connector = dialog.Connector;
            // The connector settings dictionary is replaced with the dialog's, not merged into the
            // old one.
            ConnectorSettings = dialog.ConnectorSettings;
         }
         // The dialog is disposed whether or not the user confirmed.
         dialog.Dispose();
      }
      #endregion
   }
}
