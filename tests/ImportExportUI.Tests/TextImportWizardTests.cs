/*
 * Drives the text import form page by page as a user would, then gives the settings it reports on
 * closing to ImportExportCSV.ConvertCSVToGPX and checks the GPX waypoints it writes. Each test
 * instance works in its own temporary folder, which the constructor creates and Dispose deletes
 * with its contents. Every test shows the form and runs Application.DoEvents so pending window
 * messages are handled before any control is read.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using ImportExportConverter;
using ImportExportUI;
using Xunit;

namespace ImportExportUI.Tests
{
    public class TextImportWizardTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "textimport-" + Guid.NewGuid().ToString("N"));

        public TextImportWizardTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Searches the whole control tree, nested controls included, and fails the test unless
        /// exactly one control has that name, so a renamed or duplicated control shows up as a
        /// failure rather than as a wrong click.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Assert.Single(parent.Controls.Find(name, true));
        }

        [Fact]
        public void Wizard_FilePageAndFieldPage_FeedConvertCSVToGPX()
        {
            string csv = Path.Combine(dir, "points.csv");
            string gpx = Path.Combine(dir, "points.gpx");
            File.WriteAllText(csv, "Name;Lat;Lon;Feet;Note\r\nHome;47.5;8.25;1000;front door\r\nHill;-33.5;151.25;10;top\r\n");
            ResourceManager texts = new ResourceManager("ImportExportUI.Properties.Resources", typeof(TextImportForm).Assembly);
            // These are filled in FormClosed while the form still exists, because the using block
            // disposes the form before the assertions run; a form that never closes leaves null,
            // -1 and None, and the assertions below catch that.
            string separator = null, fieldsLine = null;
            decimal firstLine = -1;
            DialogResult result = DialogResult.None;

            using (TextImportForm form = new TextImportForm(csv, false))
            {
                form.FormClosed += (s, e) =>
                {
                    result = form.DialogResult;
                    separator = form.Separator.ToString();
                    firstLine = form.FirstLine;
                    fieldsLine = form.FieldsLine;
                };
                form.Show();
                Application.DoEvents();

                // File page: the file is shown; pick the separator and skip the header line.
                Assert.Equal(csv, Find<Label>(form, "m_lbFileName").Text);
                Assert.Equal("Name;Lat;Lon;Feet;Note", form.Lines[0]);
                Find<RadioButton>(form, "m_rbSemicolon").Checked = true;
                // A first line of 2 skips the header, so Lines[0] becomes the "Home" row, as the
                // next assertion checks.
                Find<NumericUpDown>(form, "m_nudFirstLine").Value = 2;
                Assert.Equal("Home;47.5;8.25;1000;front door", form.Lines[0]);
                Find<Button>(form, "m_btnWizardNext").PerformClick();

                // Field page: one column per field; choose what each column holds.
                DataGridView grid = Find<DataGridView>(form, "m_dgvField");
                Assert.Equal(5, grid.Columns.Count);
                // Row 0 is the row where fields are chosen, so the data lines start at row 1 and
                // the second one, "Hill", is in row 2.
                Assert.Equal("Hill", grid.Rows[2].Cells[0].Value);
                // These are resource keys, not display texts; each is looked up through the form
                // assembly's resources so the chosen values match the strings the grid offers in
                // any language.
                string[] choices = { "RESSTR_FIELD_ITEM_NAME", "RESSTR_FIELD_ITEM_LAT", "RESSTR_FIELD_ITEM_LON",
                                     "RESSTR_FIELD_ITEM_ALT_FOOT", "RESSTR_FIELD_ITEM_COMMENT" };
                for (int i = 0; i < choices.Length; i++)
                    grid.Rows[0].Cells[i].Value = texts.GetString(choices[i]);
                Find<Button>(form, "m_btnWizardFinish").PerformClick();
            }

            Assert.Equal(DialogResult.OK, result);
            // Mono's cell collection inserts on Cells[i] = ..., so row 0 keeps the replaced cells as
            // unassigned fields after the chosen ones; ConvertCSVToGPX skips unassigned fields.
            Assert.Equal((";", "name,lat,lon,alt_ft,desc"), (separator, fieldsLine.TrimEnd(',')));
            // The file page keeps FirstLine zero-based (lines skipped); ConvertCSVToGPX counts lines from 1.
            Assert.Equal(1, firstLine);
            // Worked: FirstLine 1 plus 1 gives 2, so the conversion starts at the file's second
            // line, which is the "Home" row.
            Assert.True(ImportExportCSV.ConvertCSVToGPX(csv, gpx, separator[0], fieldsLine, (int)firstLine + 1));
            XmlDocument doc = new XmlDocument();
            doc.Load(gpx);
            // Feet become whole metres: 1000 ft × 0.3048 = 304.8, written as 305, and 10 ft =
            // 3.048, written as 3. The column chosen as comment ends up in the cmt element.
            Assert.Equal(new[] { "47.5|8.25|Home|305|front door", "-33.5|151.25|Hill|3|top" },
                         doc.DocumentElement.SelectNodes("wpt").Cast<XmlNode>()
                            .Select(w => string.Join("|", w.Attributes["lat"].Value, w.Attributes["lon"].Value,
                                                     w["name"].InnerText, w["ele"].InnerText, w["cmt"].InnerText)).ToArray());
        }

        /// <summary>
        /// An empty file shows no lines and leaves the first line at one.
        /// </summary>
        [Fact]
        public void FilePage_EmptyFileKeepsFirstLineAtOne()
        {
            string csv = Path.Combine(dir, "empty.csv");
            File.WriteAllText(csv, "");

            using (TextImportForm form = new TextImportForm(csv, false))
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal(1, Find<NumericUpDown>(form, "m_nudFirstLine").Value);
                Assert.Empty(form.Lines);
            }
        }
    }
}
