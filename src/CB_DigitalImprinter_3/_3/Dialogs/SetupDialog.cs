/*
 * A tabbed setup form that edits imprint settings: which pages get imprinted, optional top and
 * bottom edge bands, text and image imprints with margins and location, and an export connector.
 * Callers write and read the settings through the internal properties, which convert between the
 * editors' contents and stored forms: normalized tag text, centimetre strings with invariant
 * separators, and enum locations. Each edit of the text or image field is evaluated against fixed
 * sample values and shown as a live preview. Clicking OK validates the fields and sets
 * DialogResult only when every check passes. Connector sub-settings are round-tripped through
 * m_ConnectorSettings, and the caption and Activate button follow the license events, which the
 * form subscribes to on Load and drops on FormClosing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;


using GALRANIA.Common;
using GALRANIA.Common.Dialog;
using static GALRANIA.Common.BitmapExt;
using Kofax.Eclipse.Base;

namespace CB_DigitalImprinter_3._3.Dialogs {
  /// <summary>
  /// The layout comes from InitializeComponent; everything else in the class wires behaviour onto
  /// those controls and keeps the settings dictionaries passed in by the caller.
  /// </summary>
  public class SetupDialog : DevExpress.XtraEditors.XtraForm {

    #region Fields
    /// <summary>
    /// Taken from the designer's Text in Load, so it still holds the {0} and {1} placeholders;
    /// InitExportConnectorSettings overwrites Text on each call and formats from this copy instead.
    /// </summary>
    string m_CaptionFormat;
    readonly IList<IExporter> m_Exporters;
    readonly IJob m_Job;
    /// <summary>
    /// The labels of the job's index fields, in job order; margin editors accept these names in
    /// place of numbers.
    /// </summary>
    readonly List<string> m_IndexFieldNames;
    readonly List<string> m_IndexFieldValues;
    readonly IDictionary<string, string> m_ReleaseData;
    readonly IApplication m_LicenseData;
    /// <summary>
    /// Not readonly because SerializeConnector receives it by ref and may replace the dictionary.
    /// </summary>
    IDictionary<Guid, byte[]> m_ConnectorSettings;
    /// <summary>
    /// Fixed when the form is built so that every preview evaluation sees the same setup time.
    /// </summary>
    readonly DateTime m_SetupStart;
    /// <summary>
    /// Chooses which editor the shared popup menu writes into: true after the text Setup button,
    /// false after the image Setup button.
    /// </summary>
    bool m_UpdateText;
    #endregion

    #region Properties
    /// <summary>
    /// Index into radSelection (All, first sheet, last sheet, last page of each document).
    /// </summary>
    internal int Selection {
      get { return this.radSelection.SelectedIndex; }
      set { this.radSelection.SelectedIndex = value; }
    }
    internal int SelectSides {
      get { return this.radPages.SelectedIndex; }
      set { this.radPages.SelectedIndex = value; }
    }
    internal bool TopEdge {
      get { return this.chkTopEdge.Checked; }
      set { this.chkTopEdge.Checked = value; }
    }
    /// <summary>
    /// The spin edit shows the unit that its label names (cm, or in outside metric regions);
    /// LocalToCm and CmToLocal convert between that and the stored value.
    /// </summary>
    internal float TopEdgeSize {
      get { return Utilities.LocalToCm(this.txtTopEdge.Value); }
      set { this.txtTopEdge.Value = Utilities.CmToLocal(value); }
    }
    internal Color TopEdgeColor {
      get { return this.txtTopEdgeColor.Color; }
      set { this.txtTopEdgeColor.Color = value; }
    }
    internal bool BottomEdge {
      get { return this.chkBottomEdge.Checked; }
      set { this.chkBottomEdge.Checked = value; }
    }
    internal float BottomEdgeSize {
      get { return Utilities.LocalToCm(this.txtBottomEdge.Value); }
      set { this.txtBottomEdge.Value = Utilities.CmToLocal(value); }
    }
    internal Color BottomEdgeColor {
      get { return this.txtBottomEdgeColor.Color; }
      set { this.txtBottomEdgeColor.Color = value; }
    }
    /// <summary>
    /// Normalize can throw on malformed tag text, so reading this property also validates it;
    /// btnOK_Click depends on that.
    /// </summary>
    internal string ImprintText {
      get { return EvaluateImprintValue.Instance.Normalize(this.txtText.Text.Trim()); }
      set { this.txtText.Text = EvaluateImprintValue.Instance.Localize(value); }
    }
    /// <summary>
    /// The six radio items are laid out three per row, so index 0 to 5 alternate top and bottom
    /// from left to right.
    /// </summary>
    internal ImprintLocation TextLocation {
      get {
        switch(this.radTextLocation.SelectedIndex) {
        case 0: return ImprintLocation.TopLeft;
        case 1: return ImprintLocation.BottomLeft;
        case 2: return ImprintLocation.TopCenter;
        case 3: return ImprintLocation.BottomCenter;
        case 4: return ImprintLocation.TopRight;
        case 5: return ImprintLocation.BottomRight;
        default: throw new System.ArgumentOutOfRangeException("Text imprint location");
        }
      }
      set {
        // The table is indexed by the enum's integer value and inverts the getter, e.g. the getter
        // reads index 4 as TopRight, so TopRight's entry is 4; entries of 0 select Top left, and a
        // value past the ninth entry throws IndexOutOfRangeException.
        this.radTextLocation.SelectedIndex = new int[] { 0, 2, 4, 0, 0, 0, 1, 3, 5 }[(int)value];
      }
    }
    /// <summary>
    /// Exact, case-sensitive match against the job's labels; an empty list matches nothing.
    /// </summary>
    bool IsIndexFieldName(string value) {
      foreach(string name in this.m_IndexFieldNames) {
        if(name == value) return true;
      }
      return false;
    }
    /// <summary>
    /// Read direction: a field name is returned unchanged; a number is parsed in the current
    /// culture, converted to cm and written with invariant formatting, e.g. "1,5" under a
    /// comma-decimal culture is written with a "." separator. Text that fails to parse is returned
    /// raw, so unchecked input reaches the caller; btnOK_Click runs the same conversion to reject
    /// it first.
    /// </summary>
    string ValueOrField(ComboBoxEdit field) {
      try {
        return (IsIndexFieldName(field.Text)) ?
          field.Text : 
          Convert.ToString(Utilities.LocalToCm(Convert.ToDecimal(field.Text, System.Globalization.CultureInfo.CurrentCulture)), System.Globalization.CultureInfo.InvariantCulture);
      } catch(Exception) {
        return field.Text;
      }
    }
    /// <summary>
    /// Write direction, the inverse of the overload above: the stored string is parsed as invariant
    /// float, converted to local units and shown in the current culture; unparsable text is shown
    /// as it is.
    /// </summary>
    string ValueOrField(string value) {
      try {
        return (IsIndexFieldName(value)) ?
          value : 
          Convert.ToString(Utilities.CmToLocal(Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.CurrentCulture);
      } catch(Exception) {
        return value;
      }
    }
    internal string TextTopMargin {
      get { return ValueOrField(this.txtTextMarginTop); }
      set { this.txtTextMarginTop.Text = ValueOrField(value); }
    }
    internal string TextLeftMargin {
      get { return ValueOrField(this.txtTextMarginLeft); }
      set { this.txtTextMarginLeft.Text = ValueOrField(value); }
    }
    internal string TextBottomMargin {
      get { return ValueOrField(this.txtTextMarginBottom); }
      set { this.txtTextMarginBottom.Text = ValueOrField(value); }
    }
    internal string TextRightMargin {
      get { return ValueOrField(this.txtTextMarginRight); }
      set { this.txtTextMarginRight.Text = ValueOrField(value); }
    }
    /// <summary>
    /// Each read builds a new Font that the caller owns and must dispose. Size is parsed in the
    /// current culture, matching the setter's ToString. Style text round-trips through the
    /// FontStyle flags names, e.g. Bold|Italic is shown as "Bold, Italic" and Enum.Parse reads that
    /// back to both flags. A size of 0 makes the Font constructor throw.
    /// </summary>
    internal Font TextFont {
      get {
        return new Font(this.lstFont.Text, Convert.ToSingle(this.txtSize.Text), (FontStyle)Enum.Parse(typeof(FontStyle), this.lstStyle.Text));
      }
      set {
        this.lstFont.Text = value.Name;
        this.txtSize.Text = value.Size.ToString();
        this.lstStyle.Text = value.Style.ToString();
      }
    }
    internal Color TextColor {
      get { return this.txtFontColor.Color; }
      set { this.txtFontColor.Color = value; }
    }
    internal bool Outline {
      get { return this.chkOutline.Checked; }
      set { this.chkOutline.Checked = value; }
    }
    internal Color OutlineColor {
      get { return this.txtOutlineColor.Color; }
      set { this.txtOutlineColor.Color = value; }
    }
    /// <summary>
    /// Same Normalize/Localize pairing as ImprintText; reading can throw on malformed tags.
    /// </summary>
    internal string ImageFileName {
      get { return EvaluateImprintValue.Instance.Normalize(this.txtImage.Text.Trim()); }
      set { this.txtImage.Text = EvaluateImprintValue.Instance.Localize(value); }
    }
    /// <summary>
    /// The nine radio items run down each column, top to bottom, then across: 0 to 2 are left, 3 to
    /// 5 center, 6 to 8 right.
    /// </summary>
    internal ImprintLocation ImageLocation {
      get {
        switch(this.radImageLocation.SelectedIndex) {
        case 0: return ImprintLocation.TopLeft;
        case 1: return ImprintLocation.MiddleLeft;
        case 2: return ImprintLocation.BottomLeft;
        case 3: return ImprintLocation.TopCenter;
        case 4: return ImprintLocation.MiddleCenter;
        case 5: return ImprintLocation.BottomCenter;
        case 6: return ImprintLocation.TopRight;
        case 7: return ImprintLocation.MiddleRight;
        case 8: return ImprintLocation.BottomRight;
        default: throw new System.ArgumentOutOfRangeException("Image imprint location");
        }
      }
      set {
        // The inverse of the getter's switch, e.g. index 3 reads as TopCenter, so TopCenter's
        // entry is 3.
        this.radImageLocation.SelectedIndex = new int[] { 0, 3, 6, 1, 4, 7, 2, 5, 8}[(int)value];
      }
    }
    internal string ImageTopMargin {
      get { return ValueOrField(this.txtImageMarginTop); }
      set { this.txtImageMarginTop.Text = ValueOrField(value); }
    }
    internal string ImageLeftMargin {
      get { return ValueOrField(this.txtImageMarginLeft); }
      set { this.txtImageMarginLeft.Text = ValueOrField(value); }
    }
    internal string ImageBottomMargin {
      get { return ValueOrField(this.txtImageMarginBottom); }
      set { this.txtImageMarginBottom.Text = ValueOrField(value); }
    }
    internal string ImageRightMargin {
      get { return ValueOrField(this.txtImageMarginRight); }
      set { this.txtImageMarginRight.Text = ValueOrField(value); }
    }
    /// <summary>
    /// The getter casts SelectedItem, so it fails when nothing is selected; both callers check for
    /// null first. The setter leaves the selection unchanged when no loaded connector has the Guid.
    /// </summary>
    internal Guid Connector {
      get { return ((ConnectorInfo)this.lstConnector.SelectedItem).Guid; }
      set {
        foreach(ConnectorInfo info in this.lstConnector.Properties.Items) {
          if(info.Guid.Equals(value)) {
            this.lstConnector.SelectedItem = info;
            return;
          }
        }
      }
    }
    /// <summary>
    /// Returns the field itself, which btnSubExportSetup_Click may have replaced with a new
    /// dictionary from SerializeConnector.
    /// </summary>
    internal IDictionary<Guid, byte[]> ConnectorSettings {
      get { return this.m_ConnectorSettings; }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Builds the index field lists before the popup menu and the margin drop-downs, because both
    /// are filled from m_IndexFieldNames; a null IndexFields just leaves them empty.
    /// </summary>
    internal SetupDialog(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData, IDictionary<Guid, byte[]> connectorSettings) {
      InitializeComponent();
      this.m_Exporters = exporters;
      this.m_Job = job;
      this.m_IndexFieldNames = new List<string>();
      this.m_IndexFieldValues = new List<string>();
      if(job.IndexFields != null) {
        foreach(IIndexField indexField in job.IndexFields) {
          this.m_IndexFieldNames.Add(indexField.Label);
          this.m_IndexFieldValues.Add("@" + indexField.Label);
        }
      }
      // Bar item links are created before UpdateMenu fills popupMenuText with tag items and the
      // index field names.
      this.barManagerForPopupMenu.ForceLinkCreate();
      EvaluateImprintValue.Instance.UpdateMenu(this.popupMenuText, new ItemClickEventHandler(this.popupMenuText_ItemClick), this.m_IndexFieldNames);
      this.m_ReleaseData = releaseData;
      this.m_LicenseData = licenseData;
      this.m_SetupStart = DateTime.Now;
      this.m_ConnectorSettings = connectorSettings;
      // Outside metric regions every unit label reads "in", matching the local units that
      // CmToLocal produces.
      if(true != System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
        foreach(LabelControl lbl in new LabelControl[] {
          this.lblTopEdgeUnit, 
          this.lblBottomEdgeUnit,
          this.lblTextMarginTopUnit,
          this.lblTextMarginLeftUnit,
          this.lblTextMarginBottomUnit,
          this.lblTextMarginRightUnit,
          this.lblImageMarginTopUnit,
          this.lblImageMarginLeftUnit,
          this.lblImageMarginBottomUnit,
          this.lblImageMarginRightUnit,
        }) {
          lbl.Text = "in";
        }
      }
      foreach(ComboBoxEdit edit in new ComboBoxEdit[] {
        this.txtTextMarginTop, 
        this.txtTextMarginLeft,
        this.txtTextMarginBottom,
        this.txtTextMarginRight,
        this.txtImageMarginTop,
        this.txtImageMarginLeft,
        this.txtImageMarginBottom,
        this.txtImageMarginRight,
      }) {
        // A margin can be a number or an index field name picked from this list; the editors still
        // accept free text.
        edit.Properties.Items.AddRange(this.m_IndexFieldNames);
      }
      foreach(ConnectorInfo info in Utilities.LoadConnectorInfo(ExportConnectorSettings.Instance.StringId)) {
        this.lstConnector.Properties.Items.Add(info);
      }
      // lstStyle is sorted and not typeable, so only these four values can reach Enum.Parse in
      // TextFont.
      this.lstStyle.Properties.Items.Add(FontStyle.Regular);
      this.lstStyle.Properties.Items.Add(FontStyle.Italic);
      this.lstStyle.Properties.Items.Add(FontStyle.Bold);
      this.lstStyle.Properties.Items.Add(FontStyle.Bold | FontStyle.Italic);
    }
    #endregion

    #region Handles Events
    /// <summary>
    /// Width may grow up to the primary screen's width, while height stays fixed at the designed
    /// size. The caption format must be captured before InitExportConnectorSettings rewrites Text.
    /// </summary>
    void SetupDialog_Load(object sender, System.EventArgs e) {
      this.MaximumSize = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, Size.Height);
      this.MinimumSize = new System.Drawing.Size(Size.Width, Size.Height);
      this.m_CaptionFormat = this.Text;
      ExportConnectorSettings.Activated += this.OnActivated;
      ExportConnectorSettings.Expired += this.OnExpired;
      this.InitExportConnectorSettings();
    }
    /// <summary>
    /// The handlers are static events, so they must be removed here, or they would keep this form
    /// alive and keep refreshing it after it closes.
    /// </summary>
    void SetupDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
      ExportConnectorSettings.Activated -= this.OnActivated;
      ExportConnectorSettings.Expired -= this.OnExpired;
    }
    private void chkTopEdge_CheckedChanged(object sender, EventArgs e) {
      bool enabled = this.TopEdge;
      foreach(Control ctrl in new Control[]{
        this.txtTopEdge, 
        this.lblTopEdgeColor, 
        this.txtTopEdgeColor,
      }) {
        ctrl.Enabled = enabled;
      }
    }
    private void chkBottomEdge_CheckedChanged(object sender, EventArgs e) {
      bool enabled = this.BottomEdge;
      foreach(Control ctrl in new Control[]{
        this.txtBottomEdge, 
        this.lblBottomEdgeColor, 
        this.txtBottomEdgeColor,
      }) {
        ctrl.Enabled = enabled;
      }
    }
    /// <summary>
    /// Location and font groups stay disabled while the text is blank; the preview is refreshed on
    /// every edit.
    /// </summary>
    private void txtText_EditValueChanged(object sender, EventArgs e) {
      bool enabled = (0 < this.txtText.Text.Trim().Length);
      foreach(Control ctrl in new Control[]{
        this.grpTextLocation, 
        this.grpTextFont
      }) {
        ctrl.Enabled = enabled;
      }
      this.UpdateSampleDocumentName();
    }
    /// <summary>
    /// Evaluates the text with fixed sample values (batch name, counters, times, the "@" field
    /// values). On success it restores the editor's colour by copying lstConnector's ForeColor; if
    /// Normalize or Evaluate throws, the preview is cleared and the text turns red.
    /// </summary>
    void UpdateSampleDocumentName() {
      try {
        this.txtSampleText.Text = EvaluateImprintValue.Instance.Evaluate(
          EvaluateImprintValue.Instance.Normalize(this.txtText.Text.Trim()), 
          "Batch001",
          this.m_SetupStart,
          1234567,
          12345,
          456,
          DateTime.Now,
          this.m_IndexFieldValues,
          123,
          57,
          true,
          "Original File Name"
        );
        this.txtText.Properties.Appearance.ForeColor = this.lstConnector.Properties.Appearance.ForeColor;
      } catch(Exception) {
        this.txtSampleText.Text = String.Empty;
        this.txtText.Properties.Appearance.ForeColor = Color.Red;
      }
    }
    private void btnText_Click(object sender, EventArgs e) {
      this.m_UpdateText = true;
      Utilities.ShowMenu(this, this.btnText, this.popupMenuText);
    }
    /// <summary>
    /// Both Setup buttons share one menu, and m_UpdateText tells EvaluateText which editor receives
    /// the chosen item.
    /// </summary>
    private void popupMenuText_ItemClick(object sender, ItemClickEventArgs e) {
      EvaluateText.UpdateText((this.m_UpdateText) ? this.txtText: this.txtImage, e.Item);
    }
    private void radTextLocation_SelectedIndexChanged(object sender, EventArgs e) {
    }
    private void chkOutline_CheckedChanged(object sender, EventArgs e) {
      bool enabled = this.Outline;
      foreach(Control ctrl in new Control[]{
        this.lblOutlineColor, this.txtOutlineColor
      }) {
        ctrl.Enabled = enabled;
      }
    }
    private void txtImage_EditValueChanged(object sender, EventArgs e) {
      // The location group is enabled only when the file name is non-empty. The typed text is
      // tested, as Normalize throws while a tag is being typed.
      this.grpImageLocation.Enabled = (0 < this.txtImage.Text.Trim().Length);
      this.UpdateSampleImageFileName();
    }
    /// <summary>
    /// Same evaluation and red-on-error rule as UpdateSampleDocumentName, applied to the image file
    /// name.
    /// </summary>
    void UpdateSampleImageFileName() {
      try {
        this.txtSampleImage.Text = EvaluateImprintValue.Instance.Evaluate(
          EvaluateImprintValue.Instance.Normalize(this.txtImage.Text.Trim()), 
          "Batch001",
          this.m_SetupStart,
          1234567,
          12345,
          456,
          DateTime.Now,
          this.m_IndexFieldValues,
          123,
          57,
          true,
          "Original File Name"
        );
        this.txtImage.Properties.Appearance.ForeColor = this.lstConnector.Properties.Appearance.ForeColor;
      } catch(Exception) {
        this.txtSampleImage.Text = String.Empty;
        this.txtImage.Properties.Appearance.ForeColor = Color.Red;
      }
    }
    private void btnBrowseImage_Click(object sender, EventArgs e) {
      // quoted becomes true when the normalized name, stripped of double quotes, differs from the
      // raw text; if Normalize throws, it stays false.
      bool quoted = false;
      try {
        quoted = this.ImageFileName.Trim(new char[] { '\"' }) != this.txtImage.Text;
      } catch(Exception) {
      }
      using(OpenFileDialog ofd = new OpenFileDialog()) {
        ofd.CheckFileExists = true;
        ofd.Filter = "All Picture files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff"
          +"|Bitmap Files|*.bmp"
          +"|GIF|*.gif"
          +"|JPEG|*.jpg;*.jpeg"
          +"|PNG|*.png"
          +"|TIFF|*.tif;*.tiff"
          ;
        ofd.Title = "Select the image to draw on B&W images";
        // Starts in the user's Personal folder unless the raw text names an existing file, in
        // which case it starts in that file's directory.
        ofd.InitialDirectory = ((quoted || !File.Exists(this.txtImage.Text)) ? 
          System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) :
          Path.GetDirectoryName(this.txtImage.Text));
        if(System.Windows.Forms.DialogResult.OK == ofd.ShowDialog()) {
          this.txtImage.Text = ofd.FileName;
        }
      }
    }
    private void btnImage_Click(object sender, EventArgs e) {
      this.m_UpdateText = false;
      Utilities.ShowMenu(this, this.btnImage, this.popupMenuText);
    }
    private void radImageLocation_SelectedIndexChanged(object sender, EventArgs e) {
    }
    /// <summary>
    /// Rebuilds the selected connector's script from its stored bytes, lets it show its own setup,
    /// then stores its state back, possibly in a new dictionary.
    /// </summary>
    private void btnSubExportSetup_Click(object sender, EventArgs e) {
      // With no connector chosen there is nothing to set up.
      if(null == this.lstConnector.SelectedItem) return;
      IReleaseScript2 script = Utilities.DeserializeConnector(this.Connector, this.m_ConnectorSettings);
      script.Setup(this.m_Exporters, this.m_Job, this.m_ReleaseData, this.m_LicenseData);
      Utilities.SerializeConnector(script, ref this.m_ConnectorSettings);
    }
    /// <summary>
    /// Opens the activation dialog only when express activation is available and the product is not
    /// activated or is expiring, prefilled with the current activation code.
    /// </summary>
    private void btnActivate_Click(object sender, EventArgs e) {
      if(ExportConnectorSettings.Instance.ExpressActivated) {
        if(!ExportConnectorSettings.Instance.IsActivated || ExportConnectorSettings.Instance.IsExpiring) {
          new ActivationDialog(this.m_LicenseData) {
            ActivationCode = ExportConnectorSettings.Instance.ActivationCode
          }.ShowDialog();
        }
      }
    }
    /// <summary>
    /// DialogResult is reset first so that a failed check keeps the form open. The checks run in
    /// order: text, text margins, image margins, font, connector. Each failure selects the tab,
    /// focuses the field and throws, and the single outer catch shows the message. Only when all
    /// checks pass is DialogResult set to OK, which closes the modal form.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.None;
      try {
        try {
          // The value is discarded; the read exists so that Normalize throws on bad text.
          string value = this.ImprintText;
        } catch(Exception) {
          this.tab.SelectedTabPage = this.tabText;
          this.txtText.Focus();
          throw new Exception("Invalid Text");
        }
        // Text margins are checked only when there is text, matching the disabled location group.
        if(0 < this.ImprintText.Length) {
          foreach(ComboBoxEdit edit in new ComboBoxEdit[] {
            this.txtTextMarginTop,
            this.txtTextMarginLeft,
            this.txtTextMarginBottom,
            this.txtTextMarginRight,
          }) {
            try {
              // The converted string is discarded; the conversion only proves that the text
              // parses. Index field names are exempt.
              if(!IsIndexFieldName(edit.Text)) Convert.ToString(Utilities.LocalToCm(Convert.ToDecimal(edit.Text, System.Globalization.CultureInfo.CurrentCulture)), System.Globalization.CultureInfo.InvariantCulture);
            } catch(Exception) {
              this.tab.SelectedTabPage = this.tabText;
              edit.Focus();
              throw new Exception("Invalid value.");
            }
          }
        }
        // If Normalize throws here, the outer catch shows its message without switching tabs.
        if(0 < this.ImageFileName.Length) {
          foreach(ComboBoxEdit edit in new ComboBoxEdit[] {
            this.txtImageMarginTop,
            this.txtImageMarginLeft,
            this.txtImageMarginBottom,
            this.txtImageMarginRight,
          }) {
            try {
              if(!IsIndexFieldName(edit.Text)) Convert.ToString(Utilities.LocalToCm(Convert.ToDecimal(edit.Text, System.Globalization.CultureInfo.CurrentCulture)), System.Globalization.CultureInfo.InvariantCulture);
            } catch(Exception) {
              this.tab.SelectedTabPage = this.tabImage;
              edit.Focus();
              throw new Exception("Invalid value.");
            }
          }
        }
        // Disposing right away avoids leaking the probe Font.
        try {
          // The font is made only for the exception a size of 0 gives, and is not kept.
          this.TextFont.Dispose();
        } catch(Exception) {
          this.tab.SelectedTabPage = this.tabText;
          this.txtSize.Focus();
          throw new Exception("Invalid value.");
        }
        if(null == this.lstConnector.SelectedItem) {
          this.tab.SelectedTabPage = this.tabExport;
          this.lstConnector.Focus();
          throw new Exception("Invalid value.");
        }
        this.DialogResult = DialogResult.OK;
      } catch(Exception ex) {
        XtraMessageBox.Show(ex.Message, this.Text);
      }
    }
    /// <summary>
    /// A license activation or expiry can fire while the form is open; both handlers redraw the
    /// caption and the button.
    /// </summary>
    private void OnActivated(object sender, EventArgs e) {
      this.InitExportConnectorSettings();
    }
    private void OnExpired(object sender, EventArgs e) {
      this.InitExportConnectorSettings();
    }
    /// <summary>
    /// The button shows when the product is not activated or is expiring, and is enabled only if
    /// express activation is also available. The caption's {1} is, for example, " - Trial mode
    /// (Expired)" when expiring and expired, " - Trial mode" when only expiring, "" when activated,
    /// and otherwise " - Demonstration mode".
    /// </summary>
    private void InitExportConnectorSettings() {
      this.btnActivate.Visible = (!ExportConnectorSettings.Instance.IsActivated || ExportConnectorSettings.Instance.IsExpiring);
      this.btnActivate.Enabled = (ExportConnectorSettings.Instance.ExpressActivated && this.btnActivate.Visible);
      this.Text = String.Format(this.m_CaptionFormat, 
        Utilities.GetAssemblyVersion(this.GetType()),
        (ExportConnectorSettings.Instance.IsExpiring) ? 
          " - Trial mode" + ((ExportConnectorSettings.Instance.IsExpired) ? " (Expired)" : "") :
          (ExportConnectorSettings.Instance.IsActivated) ? "" : " - Demonstration mode"
      );
    }
    /// <summary>
    /// Updates the tooltip as the highlighted popup menu item changes.
    /// </summary>
    private void barManagerForPopupMenu_HighlightedLinkChanged(object sender, DevExpress.XtraBars.HighlightedLinkChangedEventArgs e) {
      EvaluateText.ToolTip(this.barManagerForPopupMenu, e.Link);
    }
    /// <summary>
    /// Index 3 ("The last page of each document") makes the page filter meaningless, so radPages is
    /// disabled.
    /// </summary>
    private void radSelection_SelectedIndexChanged(object sender, EventArgs e) {
      this.radPages.Enabled = (this.radSelection.SelectedIndex != 3);
    }
    #endregion

    #region Designer generated
    /// <summary>
    /// Owns the popup menu, bar manager and tooltip controller, and is disposed with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SimpleButton btnText;
    private DevExpress.XtraEditors.TextEdit txtText;
    private DevExpress.XtraEditors.LabelControl lblTextMarginRightUnit;
    private DevExpress.XtraEditors.LabelControl lblFont;
    private DevExpress.XtraEditors.LabelControl lblFontColor;
    private DevExpress.XtraEditors.SimpleButton btnActivate;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnSubExportSetup;
    private DevExpress.XtraEditors.ComboBoxEdit lstConnector;
    private DevExpress.XtraEditors.ColorEdit txtFontColor;
    private DevExpress.XtraEditors.FontEdit lstFont;
    private DevExpress.XtraEditors.LabelControl lblSize;
    private DevExpress.XtraEditors.GroupControl grpTextFont;
    private DevExpress.XtraEditors.GroupControl grpTextLocation;
    private DevExpress.XtraEditors.LabelControl lblStyle;
    private DevExpress.XtraEditors.RadioGroup radTextLocation;
    private DevExpress.XtraBars.PopupMenu popupMenuText;
    private DevExpress.XtraBars.BarManager barManagerForPopupMenu;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraEditors.ComboBoxEdit lstStyle;
    private DevExpress.XtraEditors.SpinEdit txtSize;
    private DevExpress.XtraEditors.LabelControl lblTextMarginLeftUnit;
    private DevExpress.XtraEditors.CheckEdit chkOutline;
    private DevExpress.XtraEditors.SimpleButton btnBrowseImage;
    private DevExpress.XtraEditors.TextEdit txtImage;
    private DevExpress.XtraEditors.LabelControl lblImage;
    private DevExpress.XtraEditors.RadioGroup radSelection;
    private DevExpress.XtraEditors.GroupControl grpImageLocation;
    private DevExpress.XtraTab.XtraTabControl tab;
    private DevExpress.XtraTab.XtraTabPage tabSelection;
    private DevExpress.XtraTab.XtraTabPage tabText;
    private DevExpress.XtraEditors.LabelControl lblSelection;
    private DevExpress.XtraTab.XtraTabPage tabImage;
    private DevExpress.XtraTab.XtraTabPage tabExport;
    private DevExpress.XtraEditors.LabelControl lblType;
    private DevExpress.XtraEditors.LabelControl txtSampleText;
    private DevExpress.XtraEditors.LabelControl lblImageMarginLeftUnit;
    private DevExpress.XtraEditors.LabelControl lblImageMarginLeft;
    private DevExpress.XtraEditors.LabelControl lblImageMarginTop;
    private DevExpress.XtraEditors.LabelControl lblImageMarginTopUnit;
    private DevExpress.XtraEditors.RadioGroup radImageLocation;
    private DevExpress.XtraEditors.LabelControl lblImageMarginBottom;
    private DevExpress.XtraEditors.LabelControl lblImageMarginRightUnit;
    private DevExpress.XtraEditors.LabelControl lblImageMargin;
    private DevExpress.XtraEditors.LabelControl lblImageMarginRight;
    private DevExpress.XtraEditors.LabelControl lblImageMarginBottomUnit;
    private DevExpress.XtraEditors.LabelControl lblTextMarginRight;
    private DevExpress.XtraEditors.LabelControl lblTextMarginBottom;
    private DevExpress.XtraEditors.LabelControl lblTextMargin;
    private DevExpress.XtraEditors.LabelControl lblTextMarginLeft;
    private DevExpress.XtraEditors.LabelControl lblTextMarginTop;
    private DevExpress.XtraEditors.LabelControl lblTextMarginBottomUnit;
    private DevExpress.XtraEditors.LabelControl lblTextMarginTopUnit;
    private DevExpress.XtraTab.XtraTabPage tabPreProcessing;
    private DevExpress.XtraEditors.CheckEdit chkTopEdge;
    private DevExpress.XtraEditors.LabelControl lblTopEdgeUnit;
    private DevExpress.XtraEditors.SpinEdit txtTopEdge;
    private DevExpress.XtraEditors.LabelControl lblBottomEdgeColor;
    private DevExpress.XtraEditors.ColorEdit txtBottomEdgeColor;
    private DevExpress.XtraEditors.LabelControl lblTopEdgeColor;
    private DevExpress.XtraEditors.ColorEdit txtTopEdgeColor;
    private DevExpress.XtraEditors.CheckEdit chkBottomEdge;
    private DevExpress.XtraEditors.LabelControl lblBottomEdgeUnit;
    private DevExpress.XtraEditors.SpinEdit txtBottomEdge;
    private DevExpress.XtraEditors.LabelControl lblOutlineColor;
    private DevExpress.XtraEditors.ColorEdit txtOutlineColor;
    private DevExpress.Utils.ToolTipController toolTipControllerForPopupMenu;
    private DevExpress.XtraEditors.RadioGroup radPages;
    private DevExpress.XtraEditors.LabelControl lblPages;
    private DevExpress.XtraEditors.ComboBoxEdit txtTextMarginBottom;
    private DevExpress.XtraEditors.ComboBoxEdit txtTextMarginRight;
    private DevExpress.XtraEditors.ComboBoxEdit txtTextMarginLeft;
    private DevExpress.XtraEditors.ComboBoxEdit txtTextMarginTop;
    private DevExpress.XtraEditors.ComboBoxEdit txtImageMarginBottom;
    private DevExpress.XtraEditors.ComboBoxEdit txtImageMarginRight;
    private DevExpress.XtraEditors.ComboBoxEdit txtImageMarginLeft;
    private DevExpress.XtraEditors.ComboBoxEdit txtImageMarginTop;
    private DevExpress.XtraEditors.SimpleButton btnImage;
    private DevExpress.XtraEditors.LabelControl txtSampleImage;

    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Designer layout. Among its settings: the location and font groups, the edge editors and the
    /// outline colour start disabled, and the change handlers above enable them. The edge spin
    /// edits start at and are capped at 9.99 with a "#.##" mask. The size spin edit defaults to 20
    /// and is capped at 255, and its "##0" mask still allows 0, which btnOK_Click rejects. The
    /// caption holds the {0} and {1} placeholders used by m_CaptionFormat.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.btnText = new DevExpress.XtraEditors.SimpleButton();
      this.txtText = new DevExpress.XtraEditors.TextEdit();
      this.lblTextMarginRightUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblFont = new DevExpress.XtraEditors.LabelControl();
      this.lblFontColor = new DevExpress.XtraEditors.LabelControl();
      this.btnActivate = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnSubExportSetup = new DevExpress.XtraEditors.SimpleButton();
      this.lstConnector = new DevExpress.XtraEditors.ComboBoxEdit();
      this.grpTextLocation = new DevExpress.XtraEditors.GroupControl();
      this.txtTextMarginBottom = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtTextMarginRight = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtTextMarginLeft = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtTextMarginTop = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblTextMarginBottomUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginTopUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginRight = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginBottom = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMargin = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginLeft = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginTop = new DevExpress.XtraEditors.LabelControl();
      this.lblTextMarginLeftUnit = new DevExpress.XtraEditors.LabelControl();
      this.radTextLocation = new DevExpress.XtraEditors.RadioGroup();
      this.grpTextFont = new DevExpress.XtraEditors.GroupControl();
      this.lblOutlineColor = new DevExpress.XtraEditors.LabelControl();
      this.txtOutlineColor = new DevExpress.XtraEditors.ColorEdit();
      this.chkOutline = new DevExpress.XtraEditors.CheckEdit();
      this.txtSize = new DevExpress.XtraEditors.SpinEdit();
      this.lstStyle = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblStyle = new DevExpress.XtraEditors.LabelControl();
      this.lblSize = new DevExpress.XtraEditors.LabelControl();
      this.lstFont = new DevExpress.XtraEditors.FontEdit();
      this.txtFontColor = new DevExpress.XtraEditors.ColorEdit();
      this.popupMenuText = new DevExpress.XtraBars.PopupMenu(this.components);
      this.barManagerForPopupMenu = new DevExpress.XtraBars.BarManager(this.components);
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.toolTipControllerForPopupMenu = new DevExpress.Utils.ToolTipController(this.components);
      this.grpImageLocation = new DevExpress.XtraEditors.GroupControl();
      this.txtImageMarginBottom = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtImageMarginRight = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtImageMarginLeft = new DevExpress.XtraEditors.ComboBoxEdit();
      this.txtImageMarginTop = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblImageMarginRight = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginBottomUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginBottom = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginRightUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMargin = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginLeftUnit = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginLeft = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginTop = new DevExpress.XtraEditors.LabelControl();
      this.lblImageMarginTopUnit = new DevExpress.XtraEditors.LabelControl();
      this.radImageLocation = new DevExpress.XtraEditors.RadioGroup();
      this.btnBrowseImage = new DevExpress.XtraEditors.SimpleButton();
      this.txtImage = new DevExpress.XtraEditors.TextEdit();
      this.lblImage = new DevExpress.XtraEditors.LabelControl();
      this.radSelection = new DevExpress.XtraEditors.RadioGroup();
      this.tab = new DevExpress.XtraTab.XtraTabControl();
      this.tabSelection = new DevExpress.XtraTab.XtraTabPage();
      this.lblPages = new DevExpress.XtraEditors.LabelControl();
      this.lblSelection = new DevExpress.XtraEditors.LabelControl();
      this.radPages = new DevExpress.XtraEditors.RadioGroup();
      this.tabPreProcessing = new DevExpress.XtraTab.XtraTabPage();
      this.lblBottomEdgeColor = new DevExpress.XtraEditors.LabelControl();
      this.txtBottomEdgeColor = new DevExpress.XtraEditors.ColorEdit();
      this.lblTopEdgeColor = new DevExpress.XtraEditors.LabelControl();
      this.txtTopEdgeColor = new DevExpress.XtraEditors.ColorEdit();
      this.chkBottomEdge = new DevExpress.XtraEditors.CheckEdit();
      this.lblBottomEdgeUnit = new DevExpress.XtraEditors.LabelControl();
      this.txtBottomEdge = new DevExpress.XtraEditors.SpinEdit();
      this.chkTopEdge = new DevExpress.XtraEditors.CheckEdit();
      this.lblTopEdgeUnit = new DevExpress.XtraEditors.LabelControl();
      this.txtTopEdge = new DevExpress.XtraEditors.SpinEdit();
      this.tabText = new DevExpress.XtraTab.XtraTabPage();
      this.txtSampleText = new DevExpress.XtraEditors.LabelControl();
      this.tabImage = new DevExpress.XtraTab.XtraTabPage();
      this.txtSampleImage = new DevExpress.XtraEditors.LabelControl();
      this.btnImage = new DevExpress.XtraEditors.SimpleButton();
      this.tabExport = new DevExpress.XtraTab.XtraTabPage();
      this.lblType = new DevExpress.XtraEditors.LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstConnector.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpTextLocation)).BeginInit();
      this.grpTextLocation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginBottom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginRight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginLeft.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginTop.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radTextLocation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpTextFont)).BeginInit();
      this.grpTextFont.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtOutlineColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkOutline.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSize.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstStyle.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstFont.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFontColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuText)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManagerForPopupMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImageLocation)).BeginInit();
      this.grpImageLocation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginBottom.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginRight.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginLeft.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginTop.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radImageLocation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImage.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radSelection.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
      this.tab.SuspendLayout();
      this.tabSelection.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.radPages.Properties)).BeginInit();
      this.tabPreProcessing.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtBottomEdgeColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTopEdgeColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkBottomEdge.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBottomEdge.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkTopEdge.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTopEdge.Properties)).BeginInit();
      this.tabText.SuspendLayout();
      this.tabImage.SuspendLayout();
      this.tabExport.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnText
      // 
      this.btnText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnText.Location = new System.Drawing.Point(537, 3);
      this.btnText.Name = "btnText";
      this.btnText.Size = new System.Drawing.Size(75, 23);
      this.btnText.TabIndex = 1;
      this.btnText.Text = "Set&up...";
      this.btnText.Click += new System.EventHandler(this.btnText_Click);
      // 
      // txtText
      // 
      this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtText.Location = new System.Drawing.Point(97, 4);
      this.txtText.Name = "txtText";
      this.txtText.Size = new System.Drawing.Size(434, 20);
      this.txtText.TabIndex = 0;
      this.txtText.EditValueChanged += new System.EventHandler(this.txtText_EditValueChanged);
      // 
      // lblTextMarginRightUnit
      // 
      this.lblTextMarginRightUnit.Location = new System.Drawing.Point(572, 104);
      this.lblTextMarginRightUnit.Name = "lblTextMarginRightUnit";
      this.lblTextMarginRightUnit.Size = new System.Drawing.Size(13, 13);
      this.lblTextMarginRightUnit.TabIndex = 10;
      this.lblTextMarginRightUnit.Text = "cm";
      // 
      // lblFont
      // 
      this.lblFont.Location = new System.Drawing.Point(9, 27);
      this.lblFont.Name = "lblFont";
      this.lblFont.Size = new System.Drawing.Size(26, 13);
      this.lblFont.TabIndex = 0;
      this.lblFont.Text = "&Font:";
      // 
      // lblFontColor
      // 
      this.lblFontColor.Location = new System.Drawing.Point(321, 50);
      this.lblFontColor.Name = "lblFontColor";
      this.lblFontColor.Size = new System.Drawing.Size(29, 13);
      this.lblFontColor.TabIndex = 6;
      this.lblFontColor.Text = "&Color:";
      // 
      // btnActivate
      // 
      this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnActivate.Enabled = false;
      this.btnActivate.Location = new System.Drawing.Point(337, 354);
      this.btnActivate.Name = "btnActivate";
      this.btnActivate.Size = new System.Drawing.Size(107, 23);
      this.btnActivate.TabIndex = 4;
      this.btnActivate.Text = "&Activate...";
      this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(547, 354);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(458, 354);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 5;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnSubExportSetup
      // 
      this.btnSubExportSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSubExportSetup.Location = new System.Drawing.Point(537, 3);
      this.btnSubExportSetup.Name = "btnSubExportSetup";
      this.btnSubExportSetup.Size = new System.Drawing.Size(75, 23);
      this.btnSubExportSetup.TabIndex = 2;
      this.btnSubExportSetup.Text = "Set&up...";
      this.btnSubExportSetup.Click += new System.EventHandler(this.btnSubExportSetup_Click);
      // 
      // lstConnector
      // 
      this.lstConnector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lstConnector.Location = new System.Drawing.Point(97, 4);
      this.lstConnector.Name = "lstConnector";
      this.lstConnector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lstConnector.Properties.DropDownRows = 15;
      this.lstConnector.Properties.Sorted = true;
      this.lstConnector.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.lstConnector.Size = new System.Drawing.Size(434, 20);
      this.lstConnector.TabIndex = 1;
      // 
      // grpTextLocation
      // 
      this.grpTextLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grpTextLocation.Controls.Add(this.txtTextMarginBottom);
      this.grpTextLocation.Controls.Add(this.txtTextMarginRight);
      this.grpTextLocation.Controls.Add(this.txtTextMarginLeft);
      this.grpTextLocation.Controls.Add(this.txtTextMarginTop);
      this.grpTextLocation.Controls.Add(this.lblTextMarginBottomUnit);
      this.grpTextLocation.Controls.Add(this.lblTextMarginTopUnit);
      this.grpTextLocation.Controls.Add(this.lblTextMarginRight);
      this.grpTextLocation.Controls.Add(this.lblTextMarginBottom);
      this.grpTextLocation.Controls.Add(this.lblTextMargin);
      this.grpTextLocation.Controls.Add(this.lblTextMarginLeft);
      this.grpTextLocation.Controls.Add(this.lblTextMarginTop);
      this.grpTextLocation.Controls.Add(this.lblTextMarginLeftUnit);
      this.grpTextLocation.Controls.Add(this.lblTextMarginRightUnit);
      this.grpTextLocation.Controls.Add(this.radTextLocation);
      this.grpTextLocation.Enabled = false;
      this.grpTextLocation.Location = new System.Drawing.Point(3, 45);
      this.grpTextLocation.Name = "grpTextLocation";
      this.grpTextLocation.Size = new System.Drawing.Size(608, 157);
      this.grpTextLocation.TabIndex = 3;
      this.grpTextLocation.Text = "Location";
      // 
      // txtTextMarginBottom
      // 
      this.txtTextMarginBottom.Location = new System.Drawing.Point(251, 124);
      this.txtTextMarginBottom.Name = "txtTextMarginBottom";
      this.txtTextMarginBottom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtTextMarginBottom.Properties.DropDownRows = 15;
      this.txtTextMarginBottom.Size = new System.Drawing.Size(158, 20);
      this.txtTextMarginBottom.TabIndex = 12;
      // 
      // txtTextMarginRight
      // 
      this.txtTextMarginRight.Location = new System.Drawing.Point(408, 101);
      this.txtTextMarginRight.Name = "txtTextMarginRight";
      this.txtTextMarginRight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtTextMarginRight.Properties.DropDownRows = 15;
      this.txtTextMarginRight.Size = new System.Drawing.Size(158, 20);
      this.txtTextMarginRight.TabIndex = 9;
      // 
      // txtTextMarginLeft
      // 
      this.txtTextMarginLeft.Location = new System.Drawing.Point(94, 101);
      this.txtTextMarginLeft.Name = "txtTextMarginLeft";
      this.txtTextMarginLeft.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtTextMarginLeft.Properties.DropDownRows = 15;
      this.txtTextMarginLeft.Size = new System.Drawing.Size(158, 20);
      this.txtTextMarginLeft.TabIndex = 6;
      // 
      // txtTextMarginTop
      // 
      this.txtTextMarginTop.Location = new System.Drawing.Point(251, 78);
      this.txtTextMarginTop.Name = "txtTextMarginTop";
      this.txtTextMarginTop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtTextMarginTop.Properties.DropDownRows = 15;
      this.txtTextMarginTop.Size = new System.Drawing.Size(158, 20);
      this.txtTextMarginTop.TabIndex = 3;
      // 
      // lblTextMarginBottomUnit
      // 
      this.lblTextMarginBottomUnit.Location = new System.Drawing.Point(415, 127);
      this.lblTextMarginBottomUnit.Name = "lblTextMarginBottomUnit";
      this.lblTextMarginBottomUnit.Size = new System.Drawing.Size(13, 13);
      this.lblTextMarginBottomUnit.TabIndex = 13;
      this.lblTextMarginBottomUnit.Text = "cm";
      // 
      // lblTextMarginTopUnit
      // 
      this.lblTextMarginTopUnit.Location = new System.Drawing.Point(415, 81);
      this.lblTextMarginTopUnit.Name = "lblTextMarginTopUnit";
      this.lblTextMarginTopUnit.Size = new System.Drawing.Size(13, 13);
      this.lblTextMarginTopUnit.TabIndex = 4;
      this.lblTextMarginTopUnit.Text = "cm";
      // 
      // lblTextMarginRight
      // 
      this.lblTextMarginRight.Location = new System.Drawing.Point(358, 104);
      this.lblTextMarginRight.Name = "lblTextMarginRight";
      this.lblTextMarginRight.Size = new System.Drawing.Size(29, 13);
      this.lblTextMarginRight.TabIndex = 8;
      this.lblTextMarginRight.Text = "&Right:";
      // 
      // lblTextMarginBottom
      // 
      this.lblTextMarginBottom.Location = new System.Drawing.Point(201, 127);
      this.lblTextMarginBottom.Name = "lblTextMarginBottom";
      this.lblTextMarginBottom.Size = new System.Drawing.Size(38, 13);
      this.lblTextMarginBottom.TabIndex = 11;
      this.lblTextMarginBottom.Text = "&Bottom:";
      // 
      // lblTextMargin
      // 
      this.lblTextMargin.Location = new System.Drawing.Point(9, 81);
      this.lblTextMargin.Name = "lblTextMargin";
      this.lblTextMargin.Size = new System.Drawing.Size(41, 13);
      this.lblTextMargin.TabIndex = 1;
      this.lblTextMargin.Text = "Margins:";
      // 
      // lblTextMarginLeft
      // 
      this.lblTextMarginLeft.Location = new System.Drawing.Point(44, 104);
      this.lblTextMarginLeft.Name = "lblTextMarginLeft";
      this.lblTextMarginLeft.Size = new System.Drawing.Size(23, 13);
      this.lblTextMarginLeft.TabIndex = 5;
      this.lblTextMarginLeft.Text = "&Left:";
      // 
      // lblTextMarginTop
      // 
      this.lblTextMarginTop.Location = new System.Drawing.Point(201, 81);
      this.lblTextMarginTop.Name = "lblTextMarginTop";
      this.lblTextMarginTop.Size = new System.Drawing.Size(22, 13);
      this.lblTextMarginTop.TabIndex = 2;
      this.lblTextMarginTop.Text = "&Top:";
      // 
      // lblTextMarginLeftUnit
      // 
      this.lblTextMarginLeftUnit.Location = new System.Drawing.Point(258, 104);
      this.lblTextMarginLeftUnit.Name = "lblTextMarginLeftUnit";
      this.lblTextMarginLeftUnit.Size = new System.Drawing.Size(13, 13);
      this.lblTextMarginLeftUnit.TabIndex = 7;
      this.lblTextMarginLeftUnit.Text = "cm";
      // 
      // radTextLocation
      // 
      this.radTextLocation.Location = new System.Drawing.Point(95, 19);
      this.radTextLocation.Name = "radTextLocation";
      this.radTextLocation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radTextLocation.Properties.Appearance.Options.UseBackColor = true;
      this.radTextLocation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.radTextLocation.Properties.Columns = 3;
      this.radTextLocation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom right")});
      this.radTextLocation.Size = new System.Drawing.Size(497, 55);
      this.radTextLocation.TabIndex = 0;
      this.radTextLocation.SelectedIndexChanged += new System.EventHandler(this.radTextLocation_SelectedIndexChanged);
      // 
      // grpTextFont
      // 
      this.grpTextFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grpTextFont.Controls.Add(this.lblOutlineColor);
      this.grpTextFont.Controls.Add(this.txtOutlineColor);
      this.grpTextFont.Controls.Add(this.chkOutline);
      this.grpTextFont.Controls.Add(this.txtSize);
      this.grpTextFont.Controls.Add(this.lstStyle);
      this.grpTextFont.Controls.Add(this.lblStyle);
      this.grpTextFont.Controls.Add(this.lblFont);
      this.grpTextFont.Controls.Add(this.lblSize);
      this.grpTextFont.Controls.Add(this.lblFontColor);
      this.grpTextFont.Controls.Add(this.lstFont);
      this.grpTextFont.Controls.Add(this.txtFontColor);
      this.grpTextFont.Enabled = false;
      this.grpTextFont.Location = new System.Drawing.Point(3, 208);
      this.grpTextFont.Name = "grpTextFont";
      this.grpTextFont.Size = new System.Drawing.Size(609, 95);
      this.grpTextFont.TabIndex = 4;
      this.grpTextFont.Text = "Font";
      // 
      // lblOutlineColor
      // 
      this.lblOutlineColor.Enabled = false;
      this.lblOutlineColor.Location = new System.Drawing.Point(321, 73);
      this.lblOutlineColor.Name = "lblOutlineColor";
      this.lblOutlineColor.Size = new System.Drawing.Size(29, 13);
      this.lblOutlineColor.TabIndex = 9;
      this.lblOutlineColor.Text = "C&olor:";
      // 
      // txtOutlineColor
      // 
      this.txtOutlineColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtOutlineColor.EditValue = System.Drawing.Color.Empty;
      this.txtOutlineColor.Enabled = false;
      this.txtOutlineColor.Location = new System.Drawing.Point(408, 70);
      this.txtOutlineColor.Name = "txtOutlineColor";
      this.txtOutlineColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtOutlineColor.Size = new System.Drawing.Size(196, 20);
      this.txtOutlineColor.TabIndex = 10;
      // 
      // chkOutline
      // 
      this.chkOutline.Location = new System.Drawing.Point(92, 70);
      this.chkOutline.Name = "chkOutline";
      this.chkOutline.Properties.Caption = "Outli&ne";
      this.chkOutline.Size = new System.Drawing.Size(128, 19);
      this.chkOutline.TabIndex = 8;
      this.chkOutline.CheckedChanged += new System.EventHandler(this.chkOutline_CheckedChanged);
      // 
      // txtSize
      // 
      this.txtSize.EditValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
      this.txtSize.Location = new System.Drawing.Point(94, 47);
      this.txtSize.Name = "txtSize";
      this.txtSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.txtSize.Properties.Mask.EditMask = "##0";
      this.txtSize.Properties.MaxValue = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.txtSize.Size = new System.Drawing.Size(55, 20);
      this.txtSize.TabIndex = 5;
      // 
      // lstStyle
      // 
      this.lstStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lstStyle.Location = new System.Drawing.Point(408, 24);
      this.lstStyle.Name = "lstStyle";
      this.lstStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lstStyle.Properties.DropDownRows = 15;
      this.lstStyle.Properties.Sorted = true;
      this.lstStyle.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.lstStyle.Size = new System.Drawing.Size(196, 20);
      this.lstStyle.TabIndex = 3;
      // 
      // lblStyle
      // 
      this.lblStyle.Location = new System.Drawing.Point(321, 27);
      this.lblStyle.Name = "lblStyle";
      this.lblStyle.Size = new System.Drawing.Size(28, 13);
      this.lblStyle.TabIndex = 2;
      this.lblStyle.Text = "St&yle:";
      // 
      // lblSize
      // 
      this.lblSize.Location = new System.Drawing.Point(9, 50);
      this.lblSize.Name = "lblSize";
      this.lblSize.Size = new System.Drawing.Size(23, 13);
      this.lblSize.TabIndex = 4;
      this.lblSize.Text = "Si&ze:";
      // 
      // lstFont
      // 
      this.lstFont.Location = new System.Drawing.Point(94, 24);
      this.lstFont.Name = "lstFont";
      this.lstFont.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lstFont.Size = new System.Drawing.Size(185, 20);
      this.lstFont.TabIndex = 1;
      // 
      // txtFontColor
      // 
      this.txtFontColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtFontColor.EditValue = System.Drawing.Color.Empty;
      this.txtFontColor.Location = new System.Drawing.Point(408, 47);
      this.txtFontColor.Name = "txtFontColor";
      this.txtFontColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtFontColor.Size = new System.Drawing.Size(196, 20);
      this.txtFontColor.TabIndex = 7;
      // 
      // popupMenuText
      // 
      this.popupMenuText.Manager = this.barManagerForPopupMenu;
      this.popupMenuText.Name = "popupMenuText";
      // 
      // barManagerForPopupMenu
      // 
      this.barManagerForPopupMenu.DockControls.Add(this.barDockControlTop);
      this.barManagerForPopupMenu.DockControls.Add(this.barDockControlBottom);
      this.barManagerForPopupMenu.DockControls.Add(this.barDockControlLeft);
      this.barManagerForPopupMenu.DockControls.Add(this.barDockControlRight);
      this.barManagerForPopupMenu.Form = this;
      this.barManagerForPopupMenu.ToolTipController = this.toolTipControllerForPopupMenu;
      this.barManagerForPopupMenu.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.barManagerForPopupMenu_HighlightedLinkChanged);
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Manager = this.barManagerForPopupMenu;
      this.barDockControlTop.Size = new System.Drawing.Size(634, 0);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 389);
      this.barDockControlBottom.Manager = this.barManagerForPopupMenu;
      this.barDockControlBottom.Size = new System.Drawing.Size(634, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
      this.barDockControlLeft.Manager = this.barManagerForPopupMenu;
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 389);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(634, 0);
      this.barDockControlRight.Manager = this.barManagerForPopupMenu;
      this.barDockControlRight.Size = new System.Drawing.Size(0, 389);
      // 
      // toolTipControllerForPopupMenu
      // 
      this.toolTipControllerForPopupMenu.AutoPopDelay = 20000;
      // 
      // grpImageLocation
      // 
      this.grpImageLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grpImageLocation.Controls.Add(this.txtImageMarginBottom);
      this.grpImageLocation.Controls.Add(this.txtImageMarginRight);
      this.grpImageLocation.Controls.Add(this.txtImageMarginLeft);
      this.grpImageLocation.Controls.Add(this.txtImageMarginTop);
      this.grpImageLocation.Controls.Add(this.lblImageMarginRight);
      this.grpImageLocation.Controls.Add(this.lblImageMarginBottomUnit);
      this.grpImageLocation.Controls.Add(this.lblImageMarginBottom);
      this.grpImageLocation.Controls.Add(this.lblImageMarginRightUnit);
      this.grpImageLocation.Controls.Add(this.lblImageMargin);
      this.grpImageLocation.Controls.Add(this.lblImageMarginLeftUnit);
      this.grpImageLocation.Controls.Add(this.lblImageMarginLeft);
      this.grpImageLocation.Controls.Add(this.lblImageMarginTop);
      this.grpImageLocation.Controls.Add(this.lblImageMarginTopUnit);
      this.grpImageLocation.Controls.Add(this.radImageLocation);
      this.grpImageLocation.Enabled = false;
      this.grpImageLocation.Location = new System.Drawing.Point(3, 45);
      this.grpImageLocation.Name = "grpImageLocation";
      this.grpImageLocation.Size = new System.Drawing.Size(609, 174);
      this.grpImageLocation.TabIndex = 5;
      this.grpImageLocation.Text = "Location";
      // 
      // txtImageMarginBottom
      // 
      this.txtImageMarginBottom.Location = new System.Drawing.Point(251, 147);
      this.txtImageMarginBottom.Name = "txtImageMarginBottom";
      this.txtImageMarginBottom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtImageMarginBottom.Properties.DropDownRows = 15;
      this.txtImageMarginBottom.Size = new System.Drawing.Size(158, 20);
      this.txtImageMarginBottom.TabIndex = 12;
      // 
      // txtImageMarginRight
      // 
      this.txtImageMarginRight.Location = new System.Drawing.Point(408, 124);
      this.txtImageMarginRight.Name = "txtImageMarginRight";
      this.txtImageMarginRight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtImageMarginRight.Properties.DropDownRows = 15;
      this.txtImageMarginRight.Size = new System.Drawing.Size(158, 20);
      this.txtImageMarginRight.TabIndex = 9;
      // 
      // txtImageMarginLeft
      // 
      this.txtImageMarginLeft.Location = new System.Drawing.Point(94, 124);
      this.txtImageMarginLeft.Name = "txtImageMarginLeft";
      this.txtImageMarginLeft.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtImageMarginLeft.Properties.DropDownRows = 15;
      this.txtImageMarginLeft.Size = new System.Drawing.Size(158, 20);
      this.txtImageMarginLeft.TabIndex = 6;
      // 
      // txtImageMarginTop
      // 
      this.txtImageMarginTop.Location = new System.Drawing.Point(251, 101);
      this.txtImageMarginTop.Name = "txtImageMarginTop";
      this.txtImageMarginTop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtImageMarginTop.Properties.DropDownRows = 15;
      this.txtImageMarginTop.Size = new System.Drawing.Size(158, 20);
      this.txtImageMarginTop.TabIndex = 3;
      // 
      // lblImageMarginRight
      // 
      this.lblImageMarginRight.Location = new System.Drawing.Point(358, 127);
      this.lblImageMarginRight.Name = "lblImageMarginRight";
      this.lblImageMarginRight.Size = new System.Drawing.Size(29, 13);
      this.lblImageMarginRight.TabIndex = 8;
      this.lblImageMarginRight.Text = "&Right:";
      // 
      // lblImageMarginBottomUnit
      // 
      this.lblImageMarginBottomUnit.Location = new System.Drawing.Point(415, 150);
      this.lblImageMarginBottomUnit.Name = "lblImageMarginBottomUnit";
      this.lblImageMarginBottomUnit.Size = new System.Drawing.Size(13, 13);
      this.lblImageMarginBottomUnit.TabIndex = 13;
      this.lblImageMarginBottomUnit.Text = "cm";
      // 
      // lblImageMarginBottom
      // 
      this.lblImageMarginBottom.Location = new System.Drawing.Point(201, 150);
      this.lblImageMarginBottom.Name = "lblImageMarginBottom";
      this.lblImageMarginBottom.Size = new System.Drawing.Size(38, 13);
      this.lblImageMarginBottom.TabIndex = 11;
      this.lblImageMarginBottom.Text = "&Bottom:";
      // 
      // lblImageMarginRightUnit
      // 
      this.lblImageMarginRightUnit.Location = new System.Drawing.Point(572, 127);
      this.lblImageMarginRightUnit.Name = "lblImageMarginRightUnit";
      this.lblImageMarginRightUnit.Size = new System.Drawing.Size(13, 13);
      this.lblImageMarginRightUnit.TabIndex = 10;
      this.lblImageMarginRightUnit.Text = "cm";
      // 
      // lblImageMargin
      // 
      this.lblImageMargin.Location = new System.Drawing.Point(9, 104);
      this.lblImageMargin.Name = "lblImageMargin";
      this.lblImageMargin.Size = new System.Drawing.Size(41, 13);
      this.lblImageMargin.TabIndex = 1;
      this.lblImageMargin.Text = "Margins:";
      // 
      // lblImageMarginLeftUnit
      // 
      this.lblImageMarginLeftUnit.Location = new System.Drawing.Point(258, 127);
      this.lblImageMarginLeftUnit.Name = "lblImageMarginLeftUnit";
      this.lblImageMarginLeftUnit.Size = new System.Drawing.Size(13, 13);
      this.lblImageMarginLeftUnit.TabIndex = 7;
      this.lblImageMarginLeftUnit.Text = "cm";
      // 
      // lblImageMarginLeft
      // 
      this.lblImageMarginLeft.Location = new System.Drawing.Point(44, 127);
      this.lblImageMarginLeft.Name = "lblImageMarginLeft";
      this.lblImageMarginLeft.Size = new System.Drawing.Size(23, 13);
      this.lblImageMarginLeft.TabIndex = 5;
      this.lblImageMarginLeft.Text = "&Left:";
      // 
      // lblImageMarginTop
      // 
      this.lblImageMarginTop.Location = new System.Drawing.Point(201, 104);
      this.lblImageMarginTop.Name = "lblImageMarginTop";
      this.lblImageMarginTop.Size = new System.Drawing.Size(22, 13);
      this.lblImageMarginTop.TabIndex = 2;
      this.lblImageMarginTop.Text = "&Top:";
      // 
      // lblImageMarginTopUnit
      // 
      this.lblImageMarginTopUnit.Location = new System.Drawing.Point(415, 104);
      this.lblImageMarginTopUnit.Name = "lblImageMarginTopUnit";
      this.lblImageMarginTopUnit.Size = new System.Drawing.Size(13, 13);
      this.lblImageMarginTopUnit.TabIndex = 4;
      this.lblImageMarginTopUnit.Text = "cm";
      // 
      // radImageLocation
      // 
      this.radImageLocation.Location = new System.Drawing.Point(95, 19);
      this.radImageLocation.Name = "radImageLocation";
      this.radImageLocation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radImageLocation.Properties.Appearance.Options.UseBackColor = true;
      this.radImageLocation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.radImageLocation.Properties.Columns = 3;
      this.radImageLocation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Middle left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Middle center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Middle right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom right")});
      this.radImageLocation.Size = new System.Drawing.Size(498, 79);
      this.radImageLocation.TabIndex = 0;
      this.radImageLocation.SelectedIndexChanged += new System.EventHandler(this.radImageLocation_SelectedIndexChanged);
      // 
      // btnBrowseImage
      // 
      this.btnBrowseImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowseImage.Location = new System.Drawing.Point(456, 3);
      this.btnBrowseImage.Name = "btnBrowseImage";
      this.btnBrowseImage.Size = new System.Drawing.Size(76, 23);
      this.btnBrowseImage.TabIndex = 2;
      this.btnBrowseImage.Text = "Br&owse...";
      this.btnBrowseImage.Click += new System.EventHandler(this.btnBrowseImage_Click);
      // 
      // txtImage
      // 
      this.txtImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtImage.Location = new System.Drawing.Point(97, 4);
      this.txtImage.Name = "txtImage";
      this.txtImage.Size = new System.Drawing.Size(353, 20);
      this.txtImage.TabIndex = 1;
      this.txtImage.EditValueChanged += new System.EventHandler(this.txtImage_EditValueChanged);
      // 
      // lblImage
      // 
      this.lblImage.Location = new System.Drawing.Point(5, 7);
      this.lblImage.Name = "lblImage";
      this.lblImage.Size = new System.Drawing.Size(49, 13);
      this.lblImage.TabIndex = 0;
      this.lblImage.Text = "File &name:";
      // 
      // radSelection
      // 
      this.radSelection.Location = new System.Drawing.Point(95, 0);
      this.radSelection.Name = "radSelection";
      this.radSelection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radSelection.Properties.Appearance.Options.UseBackColor = true;
      this.radSelection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.radSelection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "All"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "The first sheet of each document"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "The last sheet of each document"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "The last page of each document")});
      this.radSelection.Size = new System.Drawing.Size(218, 101);
      this.radSelection.TabIndex = 1;
      this.radSelection.SelectedIndexChanged += new System.EventHandler(this.radSelection_SelectedIndexChanged);
      // 
      // tab
      // 
      this.tab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tab.Location = new System.Drawing.Point(6, 6);
      this.tab.Name = "tab";
      this.tab.SelectedTabPage = this.tabSelection;
      this.tab.Size = new System.Drawing.Size(624, 338);
      this.tab.TabIndex = 0;
      this.tab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSelection,
            this.tabPreProcessing,
            this.tabText,
            this.tabImage,
            this.tabExport});
      // 
      // tabSelection
      // 
      this.tabSelection.Controls.Add(this.lblPages);
      this.tabSelection.Controls.Add(this.lblSelection);
      this.tabSelection.Controls.Add(this.radSelection);
      this.tabSelection.Controls.Add(this.radPages);
      this.tabSelection.Name = "tabSelection";
      this.tabSelection.Size = new System.Drawing.Size(622, 313);
      this.tabSelection.Text = "&Selection";
      // 
      // lblPages
      // 
      this.lblPages.Location = new System.Drawing.Point(319, 7);
      this.lblPages.Name = "lblPages";
      this.lblPages.Size = new System.Drawing.Size(33, 13);
      this.lblPages.TabIndex = 2;
      this.lblPages.Text = "P&ages:";
      // 
      // lblSelection
      // 
      this.lblSelection.Location = new System.Drawing.Point(5, 7);
      this.lblSelection.Name = "lblSelection";
      this.lblSelection.Size = new System.Drawing.Size(39, 13);
      this.lblSelection.TabIndex = 0;
      this.lblSelection.Text = "I&mages:";
      // 
      // radPages
      // 
      this.radPages.Location = new System.Drawing.Point(409, 0);
      this.radPages.Name = "radPages";
      this.radPages.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radPages.Properties.Appearance.Options.UseBackColor = true;
      this.radPages.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.radPages.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "All"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Fronts"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Backs"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Odd"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Even")});
      this.radPages.Size = new System.Drawing.Size(84, 124);
      this.radPages.TabIndex = 3;
      // 
      // tabPreProcessing
      // 
      this.tabPreProcessing.Controls.Add(this.lblBottomEdgeColor);
      this.tabPreProcessing.Controls.Add(this.txtBottomEdgeColor);
      this.tabPreProcessing.Controls.Add(this.lblTopEdgeColor);
      this.tabPreProcessing.Controls.Add(this.txtTopEdgeColor);
      this.tabPreProcessing.Controls.Add(this.chkBottomEdge);
      this.tabPreProcessing.Controls.Add(this.lblBottomEdgeUnit);
      this.tabPreProcessing.Controls.Add(this.txtBottomEdge);
      this.tabPreProcessing.Controls.Add(this.chkTopEdge);
      this.tabPreProcessing.Controls.Add(this.lblTopEdgeUnit);
      this.tabPreProcessing.Controls.Add(this.txtTopEdge);
      this.tabPreProcessing.Name = "tabPreProcessing";
      this.tabPreProcessing.Size = new System.Drawing.Size(622, 313);
      this.tabPreProcessing.Text = "&Pre-processing";
      // 
      // lblBottomEdgeColor
      // 
      this.lblBottomEdgeColor.Enabled = false;
      this.lblBottomEdgeColor.Location = new System.Drawing.Point(267, 33);
      this.lblBottomEdgeColor.Name = "lblBottomEdgeColor";
      this.lblBottomEdgeColor.Size = new System.Drawing.Size(29, 13);
      this.lblBottomEdgeColor.TabIndex = 8;
      this.lblBottomEdgeColor.Text = "C&olor:";
      // 
      // txtBottomEdgeColor
      // 
      this.txtBottomEdgeColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtBottomEdgeColor.EditValue = System.Drawing.Color.Empty;
      this.txtBottomEdgeColor.Enabled = false;
      this.txtBottomEdgeColor.Location = new System.Drawing.Point(352, 30);
      this.txtBottomEdgeColor.Name = "txtBottomEdgeColor";
      this.txtBottomEdgeColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtBottomEdgeColor.Size = new System.Drawing.Size(196, 20);
      this.txtBottomEdgeColor.TabIndex = 9;
      // 
      // lblTopEdgeColor
      // 
      this.lblTopEdgeColor.Enabled = false;
      this.lblTopEdgeColor.Location = new System.Drawing.Point(267, 7);
      this.lblTopEdgeColor.Name = "lblTopEdgeColor";
      this.lblTopEdgeColor.Size = new System.Drawing.Size(29, 13);
      this.lblTopEdgeColor.TabIndex = 3;
      this.lblTopEdgeColor.Text = "&Color:";
      // 
      // txtTopEdgeColor
      // 
      this.txtTopEdgeColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtTopEdgeColor.EditValue = System.Drawing.Color.Empty;
      this.txtTopEdgeColor.Enabled = false;
      this.txtTopEdgeColor.Location = new System.Drawing.Point(352, 4);
      this.txtTopEdgeColor.Name = "txtTopEdgeColor";
      this.txtTopEdgeColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.txtTopEdgeColor.Size = new System.Drawing.Size(196, 20);
      this.txtTopEdgeColor.TabIndex = 4;
      // 
      // chkBottomEdge
      // 
      this.chkBottomEdge.Location = new System.Drawing.Point(3, 31);
      this.chkBottomEdge.Name = "chkBottomEdge";
      this.chkBottomEdge.Properties.Caption = "Add &bottom edge:";
      this.chkBottomEdge.Size = new System.Drawing.Size(113, 19);
      this.chkBottomEdge.TabIndex = 5;
      this.chkBottomEdge.CheckedChanged += new System.EventHandler(this.chkBottomEdge_CheckedChanged);
      // 
      // lblBottomEdgeUnit
      // 
      this.lblBottomEdgeUnit.Enabled = false;
      this.lblBottomEdgeUnit.Location = new System.Drawing.Point(198, 33);
      this.lblBottomEdgeUnit.Name = "lblBottomEdgeUnit";
      this.lblBottomEdgeUnit.Size = new System.Drawing.Size(13, 13);
      this.lblBottomEdgeUnit.TabIndex = 7;
      this.lblBottomEdgeUnit.Text = "cm";
      // 
      // txtBottomEdge
      // 
      this.txtBottomEdge.EditValue = new decimal(new int[] {
            999,
            0,
            0,
            131072});
      this.txtBottomEdge.Enabled = false;
      this.txtBottomEdge.Location = new System.Drawing.Point(137, 30);
      this.txtBottomEdge.Name = "txtBottomEdge";
      this.txtBottomEdge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.txtBottomEdge.Properties.Mask.EditMask = "#.##";
      this.txtBottomEdge.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            131072});
      this.txtBottomEdge.Size = new System.Drawing.Size(55, 20);
      this.txtBottomEdge.TabIndex = 6;
      // 
      // chkTopEdge
      // 
      this.chkTopEdge.Location = new System.Drawing.Point(3, 5);
      this.chkTopEdge.Name = "chkTopEdge";
      this.chkTopEdge.Properties.Caption = "Add &top edge:";
      this.chkTopEdge.Size = new System.Drawing.Size(113, 19);
      this.chkTopEdge.TabIndex = 0;
      this.chkTopEdge.CheckedChanged += new System.EventHandler(this.chkTopEdge_CheckedChanged);
      // 
      // lblTopEdgeUnit
      // 
      this.lblTopEdgeUnit.Enabled = false;
      this.lblTopEdgeUnit.Location = new System.Drawing.Point(198, 7);
      this.lblTopEdgeUnit.Name = "lblTopEdgeUnit";
      this.lblTopEdgeUnit.Size = new System.Drawing.Size(13, 13);
      this.lblTopEdgeUnit.TabIndex = 2;
      this.lblTopEdgeUnit.Text = "cm";
      // 
      // txtTopEdge
      // 
      this.txtTopEdge.EditValue = new decimal(new int[] {
            999,
            0,
            0,
            131072});
      this.txtTopEdge.Enabled = false;
      this.txtTopEdge.Location = new System.Drawing.Point(137, 4);
      this.txtTopEdge.Name = "txtTopEdge";
      this.txtTopEdge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.txtTopEdge.Properties.Mask.EditMask = "#.##";
      this.txtTopEdge.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            131072});
      this.txtTopEdge.Size = new System.Drawing.Size(55, 20);
      this.txtTopEdge.TabIndex = 1;
      // 
      // tabText
      // 
      this.tabText.Controls.Add(this.txtSampleText);
      this.tabText.Controls.Add(this.btnText);
      this.tabText.Controls.Add(this.grpTextLocation);
      this.tabText.Controls.Add(this.txtText);
      this.tabText.Controls.Add(this.grpTextFont);
      this.tabText.Name = "tabText";
      this.tabText.Size = new System.Drawing.Size(622, 313);
      this.tabText.Text = "T&ext";
      // 
      // txtSampleText
      // 
      this.txtSampleText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtSampleText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.txtSampleText.Location = new System.Drawing.Point(100, 27);
      this.txtSampleText.Name = "txtSampleText";
      this.txtSampleText.Size = new System.Drawing.Size(512, 13);
      this.txtSampleText.TabIndex = 2;
      // 
      // tabImage
      // 
      this.tabImage.Controls.Add(this.txtSampleImage);
      this.tabImage.Controls.Add(this.btnImage);
      this.tabImage.Controls.Add(this.grpImageLocation);
      this.tabImage.Controls.Add(this.btnBrowseImage);
      this.tabImage.Controls.Add(this.lblImage);
      this.tabImage.Controls.Add(this.txtImage);
      this.tabImage.Name = "tabImage";
      this.tabImage.Size = new System.Drawing.Size(622, 313);
      this.tabImage.Text = "&Image";
      // 
      // txtSampleImage
      // 
      this.txtSampleImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtSampleImage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.txtSampleImage.Location = new System.Drawing.Point(100, 27);
      this.txtSampleImage.Name = "txtSampleImage";
      this.txtSampleImage.Size = new System.Drawing.Size(512, 13);
      this.txtSampleImage.TabIndex = 4;
      // 
      // btnImage
      // 
      this.btnImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnImage.Location = new System.Drawing.Point(537, 3);
      this.btnImage.Name = "btnImage";
      this.btnImage.Size = new System.Drawing.Size(75, 23);
      this.btnImage.TabIndex = 3;
      this.btnImage.Text = "Set&up...";
      this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
      // 
      // tabExport
      // 
      this.tabExport.Controls.Add(this.lblType);
      this.tabExport.Controls.Add(this.btnSubExportSetup);
      this.tabExport.Controls.Add(this.lstConnector);
      this.tabExport.Name = "tabExport";
      this.tabExport.Size = new System.Drawing.Size(622, 313);
      this.tabExport.Text = "E&xport";
      // 
      // lblType
      // 
      this.lblType.Location = new System.Drawing.Point(5, 7);
      this.lblType.Name = "lblType";
      this.lblType.Size = new System.Drawing.Size(28, 13);
      this.lblType.TabIndex = 0;
      this.lblType.Text = "&Type:";
      // 
      // SetupDialog
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(634, 389);
      this.Controls.Add(this.tab);
      this.Controls.Add(this.btnActivate);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetupDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Digital Imprinter - {0} - Setup{1}";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupDialog_FormClosing);
      this.Load += new System.EventHandler(this.SetupDialog_Load);
      ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstConnector.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpTextLocation)).EndInit();
      this.grpTextLocation.ResumeLayout(false);
      this.grpTextLocation.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginBottom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginRight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginLeft.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTextMarginTop.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radTextLocation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpTextFont)).EndInit();
      this.grpTextFont.ResumeLayout(false);
      this.grpTextFont.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtOutlineColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkOutline.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSize.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstStyle.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lstFont.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFontColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenuText)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManagerForPopupMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpImageLocation)).EndInit();
      this.grpImageLocation.ResumeLayout(false);
      this.grpImageLocation.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginBottom.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginRight.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginLeft.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImageMarginTop.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radImageLocation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtImage.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radSelection.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
      this.tab.ResumeLayout(false);
      this.tabSelection.ResumeLayout(false);
      this.tabSelection.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.radPages.Properties)).EndInit();
      this.tabPreProcessing.ResumeLayout(false);
      this.tabPreProcessing.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtBottomEdgeColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTopEdgeColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkBottomEdge.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBottomEdge.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkTopEdge.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtTopEdge.Properties)).EndInit();
      this.tabText.ResumeLayout(false);
      this.tabImage.ResumeLayout(false);
      this.tabImage.PerformLayout();
      this.tabExport.ResumeLayout(false);
      this.tabExport.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
