// Plays SolidWorks' part for the DorlevelBOM add-in: opens the assembly file given as argument
// in the SolidWorks stand-in, connects the add-in and shows the task pane it creates in a window.
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;

namespace DorlevelBOM.Example
{
    static class Program
    {
        [System.STAThread]
        static void Main(string[] args)
        {
            SldWorks sw = new SldWorks(args.Length > 0 ? args[0] : null);
            SWIntegration addin = new SWIntegration();
            addin.ConnectToSW(sw, 1);
            TaskpaneView pane = sw.TaskpaneViews[0];
            Form form = new Form();
            form.Text = pane.Title;
            form.ClientSize = pane.Control.Size;
            pane.Control.Dock = DockStyle.Fill;
            form.Controls.Add(pane.Control);
            form.FormClosed += (s, e) => addin.DisconnectFromSW();
            // The task pane reports its messages by throwing from its handlers; like SolidWorks, show them and go on.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, pane.Title);
            Application.Run(form);
        }
    }
}
