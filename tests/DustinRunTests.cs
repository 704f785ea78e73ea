using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class DustinRunTests
    {
        [Fact]
        public void JoinPickPointAndRunSinglePointShowsDepths()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dustin_run_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (Dustin.FormMain form = new Dustin.FormMain())
            {
                form.Show();
                Ui.Call(form, "newToolStripMenuItem_Click", null, null);
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Dus";
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                se.ResultFolderpath = folder;
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
                for (int layer = 0; layer < 2; layer++)
                {
                    string grid = Path.Combine(folder, "layer" + layer + ".twt");
                    File.WriteAllLines(grid, from x in new[] { 100, 200 } from y in new[] { 500, 600 }
                                             select x + " " + y + " " + (1000 * (layer + 1)));
                    lpDt.Rows[layer]["GridTWTfile"] = grid;
                    lpDt.Rows[layer]["V0vint"] = 2000 + 1000 * layer;
                    lpDgv.Rows[layer].Cells[2].Value = "Vint";
                }
                Ui.Set(form, "se", lpDt.updateSimulationEntity(se));
                Ui.Call(form, "joinGridsButton_Click", null, null);
                Assert.True(Ui.Get<SimulationEntity>(form, "se").GridsJoined);

                Ui.Get<SimulationEntity>(form, "se").SingleSearch.X = 190;
                Ui.Get<SimulationEntity>(form, "se").SingleSearch.Y = 610;
                Ui.Call(form, "pointSelButton_Click", null, null);
                Ui.Call(form, "runButton_Click", null, null);
                Ui.WaitUntil(() => Application.OpenForms.OfType<FormSingleresults>().Any());
                FormSingleresults results = Application.OpenForms.OfType<FormSingleresults>().FirstOrDefault();
                Assert.NotNull(results);
                DataTable table = (DataTable)Ui.Get<DataGridView>(results, "sireDgv").DataSource;
                Assert.Equal(2500.0, Convert.ToDouble(table.Rows[1]["Avz"]), 0);
                results.Close();
            }
        }
    }
}
