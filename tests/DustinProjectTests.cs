using System.IO;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class DustinProjectTests
    {
        static Dustin.FormMain NewProject()
        {
            Dustin.FormMain form = new Dustin.FormMain();
            form.Show();
            Ui.Call(form, "newToolStripMenuItem_Click", null, null);
            return form;
        }

        [Theory]
        [InlineData(".duw")]
        [InlineData(".dus")]
        public void SavedProjectOpensAgainWithTheSameTable(string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), "dustin_project_test" + extension);
            File.Delete(file);
            using (Dustin.FormMain form = NewProject())
            {
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field2";
                Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
                lpDt.Rows[1]["V0vint"] = 3100;
                Dialogs.Answer(() => Ui.Call(form, "saveToolStripMenuItem_Click", null, null), file);
                Assert.True(File.Exists(file));
            }
            using (Dustin.FormMain form = NewProject())
            {
                Dialogs.Answer(() => Ui.Call(form, "openToolStripMenuItem_Click", null, null), "No", file);
                Assert.Equal("Field2", Ui.Get<TextBox>(form, "projNameTextBox").Text);
                Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
                Assert.Equal(2, lpDt.Rows.Count);
                Assert.Equal(3100, lpDt.Rows[1]["V0vint"]);
            }
        }

        [Fact]
        public void LayersAddedAboveAndBelowAndDeletedKeepTheCount()
        {
            using (Dustin.FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                lpDgv.CurrentCell = lpDgv.Rows[0].Cells[5];
                Ui.Call(form, "addLayerAboveButton_Click", null, null);
                lpDgv.CurrentCell = lpDgv.Rows[2].Cells[5];
                Ui.Call(form, "addLayerBelowButton_Click", null, null);
                Assert.Equal(4, lpDgv.Rows.Count);
                Assert.Equal(4, Ui.Get<SimulationEntity>(form, "se").NrLayers);
                Assert.Equal("Select V type", lpDgv.Rows[3].Cells[2].Value);
                lpDgv.CurrentCell = lpDgv.Rows[1].Cells[5];
                Ui.Call(form, "deleteLayerButton_Click", null, null);
                Assert.Equal(3, Ui.Get<SimulationEntity>(form, "se").NrLayers);
                Assert.Equal("3", Ui.Get<TextBox>(form, "nrLayersTextBox").Text);
            }
        }
    }
}
