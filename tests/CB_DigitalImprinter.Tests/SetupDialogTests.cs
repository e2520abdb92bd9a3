/*
 * Drives the setup dialog through a test harness and checks what it shows and what it stores. The
 * harness runs the setup entry point and hands each form that opens to a callback, which reads
 * controls, types into them and presses buttons by control name. The first three tests give the
 * setup a settings file on disk and compare the file afterwards. The last three build the dialog
 * directly and check how its properties map to its controls. The shared activation code is cleared
 * after the activation test, because the first test expects demonstration mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CB_DigitalImprinter_3._3.Dialogs;
using DevExpress.XtraEditors;
using ExampleHost;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;
using Location = GALRANIA.Common.BitmapExt.ImprintLocation;

namespace CB_DigitalImprinter.Tests
{
    /// <summary>The setup job: Setup opens the dialog filled from the settings, OK stores it.</summary>
    public class SetupDialogTests
    {
        /// <summary>
        /// Passed as the job's labels to every setup; "Margin" is also the word the tests type into
        /// margin boxes.
        /// </summary>
        private static readonly string[] Labels = { "Customer", "Invoice", "Margin" };

        [Theory]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void OkStoresWhatWasChanged(string version)
        {
            string settingsFile = Path.Combine(Harness.NewFolder(), "settings.bin");
            // Literal text is stored quoted, so the dialog should show it without quotes, as "Page
            // <DocImageNumber>".
            File.WriteAllBytes(settingsFile, Harness.Settings(s => s.Text = "\"Page \"<DocImageNumber>"));
            string caption = null, shownText = null;
            bool activateEnabled = false;

            // The callback reads the values first, so they reflect the loaded settings before
            // anything is changed.
            Harness.Answering(() => Program.Setup(version, settingsFile, Labels), form =>
            {
                caption = form.Text;
                activateEnabled = Harness.Find<SimpleButton>(form, "btnActivate").Enabled;
                shownText = Harness.Find<TextEdit>(form, "txtText").Text;
                Harness.Find<TextEdit>(form, "txtText").Text = "Invoice <L2>";
                // Index 4 of the text location group is expected to be stored as TopRight.
                Harness.Find<RadioGroup>(form, "radTextLocation").SelectedIndex = 4;
                Harness.Find<ComboBoxEdit>(form, "txtTextMarginTop").Text = "Margin";
                Harness.Find<SimpleButton>(form, "btnOK").PerformClick();
            });

            Assert.Equal("Page <DocImageNumber>", shownText);
            Assert.Equal("Digital Imprinter - 1.0.0.0 - Setup - Demonstration mode", caption);
            Assert.True(activateEnabled);
            CB_DigitalImprinter_3._3.ImprinterSettings stored = Harness.Read(File.ReadAllBytes(settingsFile));
            // The typed "Invoice <L2>" comes back with its literal part quoted again, the reverse
            // of what happens on loading.
            Assert.Equal("\"Invoice \"<L2>", stored.Text);
            Assert.Equal(Location.TopRight, stored.TextLocation);
            Assert.Equal("Margin", stored.TextTopMargin);
        }

        /// <summary>
        /// Opens the setup on the default settings changed by <paramref name="change"/>, does
        /// <paramref name="act"/>, presses OK, and cancels once OK is refused: the message is returned.
        /// </summary>
        private static string RefusedOk(Action<CB_DigitalImprinter_3._3.ImprinterSettings> change, Action<Form> act)
        {
            string settingsFile = Path.Combine(Harness.NewFolder(), "settings.bin");
            // The file's bytes are kept so the end of the method can prove that the refusal and
            // the cancel wrote nothing.
            byte[] before = Harness.Settings(change);
            File.WriteAllBytes(settingsFile, before);
            string message = null;
            Form dialog = null;

            Harness.Answering(() => Program.Setup("3.3", settingsFile, Labels), form =>
            {
                // The message box raised by the refused OK reaches the same callback as the dialog
                // does.
                if (form is XtraMessageBoxForm)
                {
                    message = ((XtraMessageBoxForm)form).Message;
                    form.Close();
                    // Once the box is gone, the user cancels the dialog.
                    Harness.Later(() => Harness.Find<SimpleButton>(dialog, "btnCancel").PerformClick());
                    // Without this return the message box would be treated as the setup dialog.
                    return;
                }
                // Kept so the deferred cancel can reach the dialog after the message box has
                // closed.
                dialog = form;
                act(form);
                Harness.Find<SimpleButton>(form, "btnOK").PerformClick();
            });

            Assert.Equal(before, File.ReadAllBytes(settingsFile));
            return message;
        }

        [Fact]
        public void OkRefusesAnEmptyMarginOrNoConnectorAndCancelKeepsTheSettings()
        {
            // An empty left margin is refused, while the next test shows that free text like "abc"
            // is accepted.
            Assert.Equal("Invalid value.", RefusedOk(s => { }, form => Harness.Find<ComboBoxEdit>(form, "txtTextMarginLeft").Text = ""));
            // A sub connector that is not installed: the list shows no choice, and its Setup... does nothing.
            Assert.Equal("Invalid value.", RefusedOk(s => s.Connector = Guid.NewGuid(), form => Harness.Find<SimpleButton>(form, "btnSubExportSetup").PerformClick()));
        }

        [Fact]
        public void ActivateSavesTheCodeWhichTheServerRefuses()
        {
            // No file is written first, so the setup starts without settings.
            string settingsFile = Path.Combine(Harness.NewFolder(), "settings.bin");
            string caption = null, message = null;
            Form setup = null, activation = null;
            try
            {
                Harness.Answering(() => Program.Setup("3.3", settingsFile, Labels), form =>
                {
                    if (form is SetupDialog)
                    {
                        setup = form;
                        Harness.Find<SimpleButton>(form, "btnActivate").PerformClick();
                    }
                    else if (form is GALRANIA.Common.Dialog.ActivationDialog)
                    {
                        activation = form;
                        Harness.Find<TextEdit>(form, "txtActivationCode").Text = "ABCD-1234";
                        Harness.Find<SimpleButton>(form, "btnOK").PerformClick();
                        caption = form.Text;
                    }
                    else if (form is XtraMessageBoxForm)
                    {
                        message = ((XtraMessageBoxForm)form).Message;
                        form.Close();
                        // Closing is staged: first the activation dialog, then, on a later turn,
                        // the setup's Cancel.
                        Harness.Later(() => { activation.Close(); Harness.Later(() => Harness.Find<SimpleButton>(setup, "btnCancel").PerformClick()); });
                    }
                });

                Assert.Equal("The activation code was refused. The product stays in demonstration mode.", message);
                Assert.Equal("Activation - Demonstration mode", caption);
                // Creating the instance again lets the saved code be read back rather than taken
                // from the dialog.
                ExportConnectorSettings.CreateInstance("Digital Imprinter", "KE-0000-EXAMPLE", "Pro");
                Assert.Equal("ABCD-1234", ExportConnectorSettings.Instance.ActivationCode);
                // The code is saved even though the server refused it, so it does not count as
                // activated.
                Assert.False(ExportConnectorSettings.Instance.CheckActivated());
            }
            finally
            {
                // Clearing the code keeps other tests, such as the first one, in demonstration
                // mode.
                Harness.SaveActivationCode(null);
            }
        }

        private static SetupDialog NewDialog()
        {
            // The shared settings instance is created before the dialog is built; the dialog gets
            // empty exporter, value and data collections.
            ExportConnectorSettings.CreateInstance("Digital Imprinter", "KE-0000-EXAMPLE", "Pro");
            return new SetupDialog(new List<IExporter>(), new HostJob(Labels), new Dictionary<string, string>(), new HostApplication(), new Dictionary<Guid, byte[]>());
        }

        private static string Checked(SetupDialog dialog, string radioGroup)
        {
            // Single throws unless exactly one button in the group is checked, so each call also
            // checks that the choice is unique.
            return Harness.Find<RadioGroup>(dialog, radioGroup).Controls.OfType<RadioButton>().Single(b => b.Checked).Text;
        }

        [Fact]
        public void TheLocationTablesSelectTheCaptionOfEachLocation()
        {
            using (SetupDialog dialog = NewDialog())
            {
                // Indexed by the enum's integer value, so the enum's nine values are taken to run
                // from 0 to 8 in this order.
                string[] words = { "Top left", "Top center", "Top right", "Middle left", "Middle center", "Middle right", "Bottom left", "Bottom center", "Bottom right" };
                foreach (Location location in Enum.GetValues(typeof(Location)))
                {
                    dialog.ImageLocation = location;
                    Assert.Equal(location, dialog.ImageLocation);
                    Assert.Equal(words[(int)location], Checked(dialog, "radImageLocation"));

                    // The text has no middle row: those pick "Top left".
                    dialog.TextLocation = location;
                    // For example, MiddleRight (5) is read back as TopLeft and shows "Top left" in
                    // the text group.
                    bool middle = words[(int)location].StartsWith("Middle");
                    Assert.Equal(middle ? Location.TopLeft : location, dialog.TextLocation);
                    Assert.Equal(middle ? "Top left" : words[(int)location], Checked(dialog, "radTextLocation"));
                }
            }
        }

        [Fact]
        public void AnImageNameWithATagBeingTypedEnablesTheLocation()
        {
            using (SetupDialog dialog = NewDialog())
            {
                // The tag is still open, yet the location group is enabled and no sample name is
                // shown.
                Harness.Find<TextEdit>(dialog, "txtImage").Text = "/tmp/<Batch";
                Assert.True(Harness.Find<GroupControl>(dialog, "grpImageLocation").Enabled);
                Assert.Equal("", Harness.Find<LabelControl>(dialog, "txtSampleImage").Text);
            }
        }

        [Fact]
        public void MarginsAreShownInTheUsersCultureAndStoredInvariant()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A culture whose decimal separator is a comma makes the difference between shown and
            // stored text visible.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (SetupDialog dialog = NewDialog())
                {
                    // The invariant "1.5" is shown as "1,5" and read back as "1.5".
                    dialog.TextTopMargin = "1.5";
                    Assert.Equal("1,5", Harness.Find<ComboBoxEdit>(dialog, "txtTextMarginTop").Text);
                    Assert.Equal("1.5", dialog.TextTopMargin);
                    // Text that is not a number passes through unchanged both ways.
                    dialog.TextLeftMargin = "Margin";
                    Assert.Equal("Margin", dialog.TextLeftMargin);
                    Harness.Find<ComboBoxEdit>(dialog, "txtTextMarginBottom").Text = "abc";
                    Assert.Equal("abc", dialog.TextBottomMargin);
                    dialog.TopEdgeSize = 0.7F;
                    Assert.Equal(0.7F, dialog.TopEdgeSize);
                }
            }
            finally
            {
                // The culture is restored even when an assertion fails, so later tests run in the
                // original culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
