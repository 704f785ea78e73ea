using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Reaches the forms' private controls and handlers, as the designer wiring does.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Any).GetValue(form);
        }

        public static void Set(object form, string name, object value)
        {
            form.GetType().GetField(name, Any).SetValue(form, value);
        }

        /// <summary>Lets the form's events run until done() holds, for 15 seconds at most.</summary>
        public static void WaitUntil(System.Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>Clicks the button as a user does: its tab shown, the focus moved to it (which validates the box left), the click.</summary>
        public static void Click(object form, string name)
        {
            Button button = Get<Button>(form, name);
            ShowTab(button);
            button.Focus();
            button.PerformClick();
        }

        /// <summary>Clicks a menu item (of the menu bar or a context menu) as a user does.</summary>
        public static void Menu(object form, string name)
        {
            object item = form.GetType().GetField(name, Any).GetValue(form);
            if (item is MenuItem) ((MenuItem)item).PerformClick(); else ((ToolStripItem)item).PerformClick();
        }

        /// <summary>Types into a box as a user does; its Validated handlers run when the focus moves on.</summary>
        public static void Type(object form, string name, string text)
        {
            TextBox box = Get<TextBox>(form, name);
            ShowTab(box);
            box.Focus();
            box.Text = text;
        }

        /// <summary>Clicks a table cell with the mouse, its tab shown.</summary>
        public static void SelectCell(DataGridView grid, int row, int column)
        {
            ShowTab(grid);
            grid.Focus();
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Call(grid, "OnMouseDown", click);
            Call(grid, "OnMouseUp", click);
        }

        /// <summary>Types into a table cell as a user does; the text stays in the cell's editor until the focus moves on.</summary>
        public static void TypeInCell(DataGridView grid, int row, int column, string text)
        {
            SelectCell(grid, row, column);
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        static void ShowTab(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        }

        public static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, Any).Invoke(form, args);
        }

        /// <summary>The map window the action opens (after kriging, where it runs).</summary>
        public static Lanrolor.FormMap MapOpenedBy(System.Action action)
        {
            int before = Application.OpenForms.OfType<Lanrolor.FormMap>().Count();
            action();
            WaitUntil(() => Application.OpenForms.OfType<Lanrolor.FormMap>().Count() > before);
            return Application.OpenForms.OfType<Lanrolor.FormMap>().Last();
        }

        /// <summary>The value of the map window's grid at a map position.</summary>
        public static double GridValue(Lanrolor.FormMap map, double x, double y)
        {
            MapWinGIS.Grid grid = Get<MapWinGIS.Grid>(map, "grid");
            int c, r;
            grid.ProjToCell(x, y, out c, out r);
            return System.Convert.ToDouble(grid.get_Value(c, r));
        }

        /// <summary>
        /// Puts what Lanrolor loads from its program folder (the viewer's Icons, the kriging program) beside the
        /// test host, whose folder is Application.StartupPath here, as installed beside Lanrolor.exe.
        /// </summary>
        public static void InstallBesideProgram()
        {
            string bin = Path.GetDirectoryName(new System.Uri(typeof(Lanrolor.FormMap).Assembly.CodeBase).LocalPath);
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Icons"));
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "Icons")))
                File.Copy(file, Path.Combine(Application.StartupPath, "Icons", Path.GetFileName(file)), true);
            File.Copy(Path.Combine(bin, "kb2d_lanrolor"), Path.Combine(Application.StartupPath, "kb2d_lanrolor"), true);
        }
    }
}
