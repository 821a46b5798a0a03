using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace MapUpdate.Tests
{
    public class MainFormTests : IDisposable
    {
        // The backup goes to the user's own Documents\VantagePoint\Maps\Backup folder, so the map
        // has a name of its own that no other backup there has.
        static readonly string name = "mapupdate-" + Guid.NewGuid().ToString("N");
        readonly string dir = Path.Combine(Path.GetTempPath(), name);
        readonly string backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VantagePoint", "Maps", "Backup", name + ".mgi");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            Directory.Delete(dir, true);
            File.Delete(backup);
        }

        [Fact]
        public void UpdateMap_OldMapOnUnit_BacksItUpThenCopiesTheNewMap()
        {
            // A folder posing as the unit (UNIT.xml in \Windows, the old map on the card) and the new
            // map in a folder of its own.
            string unit = Path.Combine(dir, "unit");
            Directory.CreateDirectory(Path.Combine(unit, "Windows"));
            Directory.CreateDirectory(Path.Combine(unit, "SDMMC"));
            File.WriteAllText(Path.Combine(unit, "Windows", "UNIT.xml"), "<ValnotixGPS><ID>0138</ID></ValnotixGPS>");
            byte[] oldMap = Enumerable.Range(0, 250000).Select(i => (byte)i).ToArray();
            byte[] newMap = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(Path.Combine(unit, "SDMMC", name + ".mgi"), oldMap);
            string mapFolder = Path.Combine(dir, "new");
            Directory.CreateDirectory(mapFolder);
            File.WriteAllBytes(Path.Combine(mapFolder, name + ".mgi"), newMap);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);

            // The form's message boxes are answered from a timer as a user would: Yes to the backup
            // offer, OK to the rest. After a minute the form is closed, so nothing is left waiting.
            ResourceManager texts = new ResourceManager("MapUpdate.Properties.Resources", typeof(MainForm).Assembly);
            List<string> answered = new List<string>();
            DateTime deadline = DateTime.Now.AddMinutes(1);
            using (MainForm form = new MainForm(mapFolder, @"\SDMMC\" + name + ".mgi"))
            using (Timer user = new Timer { Interval = 100 })
            {
                user.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (open != form)
                        {
                            answered.Add(open.Text);
                            open.DialogResult = open.Text == texts.GetString("stringWarning") ? DialogResult.Yes : DialogResult.OK;
                        }
                        else if (DateTime.Now > deadline)
                        {
                            form.Close();
                        }
                    }
                };
                user.Start();
                Application.Run(form);
            }

            Assert.Equal(new[] { texts.GetString("stringWarning"), texts.GetString("stringValnotixUpdates") }, answered);
            Assert.Equal(oldMap, File.ReadAllBytes(backup));
            Assert.Equal(newMap, File.ReadAllBytes(Path.Combine(unit, "SDMMC", name + ".mgi")));
        }
    }
}
