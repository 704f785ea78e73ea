/*
 * Builds a fixed-size dialog, centred on its parent, whose label shows the running assembly's name
 * and version and a one-line description. OK closes it and is also the accept button, so Enter
 * closes it too.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Lanrolor
{
    /// <summary>
    /// Info > About: the program's name and version.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            Text = "About " + name.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);
            Label label = new Label();
            label.SetBounds(12, 12, 276, 50);
            // The "\n" breaks give three label lines: the name, the version, then the description.
            label.Text = name.Name + "\nVersion " + name.Version + "\nTime to depth conversion with velocity models";
            Button okButton = new Button();
            okButton.SetBounds(212, 75, 75, 23);
            okButton.Text = "OK";
            okButton.Click += (s, e) => Close();
            AcceptButton = okButton;
            Controls.Add(label);
            Controls.Add(okButton);
        }
    }
}
