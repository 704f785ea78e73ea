/*
 * Declares two parameterless, void-returning private delegate types nested in the main form.
 */
using System.Windows.Forms;

using MapWinGIS;

namespace Lanrolor
{
    public partial class FormMain : Form
    {
        private delegate void call_mapCallback();
        private delegate void call_sireCallback();
    }
}
