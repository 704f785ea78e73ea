using System.IO;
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

        public static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, Any).Invoke(form, args);
        }

        /// <summary>The map viewer loads its toolbar icons from the program folder, as installed beside Lanrolor.exe.</summary>
        public static void InstallViewerIcons()
        {
            string icons = Path.Combine(Application.StartupPath, "Icons");
            Directory.CreateDirectory(icons);
            foreach (string ico in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(Lanrolor.FormMap).Assembly.CodeBase).LocalPath), "Icons")))
                File.Copy(ico, Path.Combine(icons, Path.GetFileName(ico)), true);
        }
    }
}
