using System.Reflection;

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
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        public static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, Any).Invoke(form, args);
        }
    }
}
