using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers the modal dialogs a handler opens, in order, as a user would: a file path for a file
    /// dialog or a text for an input box, a button text ("Yes", "No", "Cancel", "OK") for a message box; any other message box gets
    /// OK. The texts shown are kept.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Shown = new List<string>();

        public static void Answer(Action action, params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            Shown.Clear();
            List<Form> before = new List<Form>(ToForms(Application.OpenForms));
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(ToForms(Application.OpenForms)))
                {
                    if (before.Contains(f) || !f.Visible) continue;
                    Control box = Find(f, c => c is ComboBox && c.Enabled && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
                                  ?? Find(f, c => c is TextBox && c.Enabled);
                    string answer = queue.Count > 0 ? queue.Peek() : "OK";
                    Button b = (Button)Find(f, c => c is Button && c.Text.Replace("&", "") == answer);
                    if (box != null && b == null && queue.Count > 0)
                    {
                        box.Text = answer;
                        b = (Button)Find(f, c => c is Button && (c.Text.Replace("&", "") == "Open" || c.Text.Replace("&", "") == "Save" || c.Text.Replace("&", "") == "OK"));
                    }
                    // A dialog the test did not expect (no such button) is acknowledged with OK.
                    if (b != null && queue.Count > 0) queue.Dequeue();
                    else b = (Button)Find(f, c => c is Button && c.Text.Replace("&", "") == "OK");
                    Shown.Add(Texts(f));
                    if (b != null) b.PerformClick();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        private static IEnumerable<Form> ToForms(FormCollection forms) { foreach (Form f in forms) yield return f; }

        private static string Texts(Control c)
        {
            string s = c is Label || c is Form ? c.Text + "\n" : "";
            System.Reflection.FieldInfo text = c.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (text != null) s += text.GetValue(c) + "\n";
            foreach (Control child in c.Controls) s += Texts(child);
            return s;
        }

        private static Control Find(Control c, Predicate<Control> match)
        {
            foreach (Control child in c.Controls)
            {
                if (match(child)) return child;
                Control found = Find(child, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
