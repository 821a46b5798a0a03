/*
 * Checks that a category name gets the next free number after those already stored. One exchange
 * context writes three categories into a fresh store in a temp folder and is closed, then a second
 * context opens the same files and asks for a free name.
 */
using System.IO;
using mgnUds;
using Xunit;

namespace ImportExportCALDAREL.Tests
{
    public class CategoryNameTests
    {
        [Fact]
        public void GetCategoryName_GivesFirstFreeNumber_InStoreWrittenByAnotherContext()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string volume = Path.Combine(dir, "uds_base.sql");
            try
            {
                // The writer is disposed before the reader opens, so the reader relies only on
                // what was stored in the files.
                using (mgnCUdsGpxExchange writer = new mgnCUdsGpxExchange())
                {
                    writer.Open(volume, Path.Combine(dir, "uds_base.bin"), 4096, 128);
                    foreach (string name in new[] { "start_1", "start_2", "other_4" })
                    {
                        mgnCUdsCategory category = new mgnCUdsCategory(writer);
                        category.Name = name;
                        category.Write();
                    }
                }

                using (mgnCUdsGpxExchange reader = new mgnCUdsGpxExchange())
                {
                    reader.Open(volume, Path.Combine(dir, "uds_base.bin"), 4096, 128);
                    // start_1 and start_2 are taken and other_4 has another prefix, so the first
                    // free number for start is 3.
                    Assert.Equal("start_3", ImportExportCALDAREL.GetCategoryName("start", reader));
                }
            }
            finally
            {
                // Deletes the folder and both store files whatever the outcome.
                Directory.Delete(dir, true);
            }
        }
    }
}
