using System;
using System.Drawing;
using System.Windows.Forms;
using CydaVel;
using Jigfdt.Fdt100;
using StubDtm;

namespace Example
{
    /// <summary>
    /// The frame application's part: a window with the control in it, handed the stand-in DTM over
    /// the data folder given as the first argument.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var dtm = new FolderDtm(args.Length > 0 ? args[0] : "stubs/dtm", Console.Out);
            var form = new Form { Text = "CydaVel diagnosis", ClientSize = new Size(978, 537) };
            var control = new UICtrl { Dock = DockStyle.Fill };
            form.Controls.Add(control);

            IDtmActiveXControl activeXControl = control;
            form.FormClosing += (sender, e) => activeXControl.PrepareToRelease();
            dtm.CloseRequested += (sender, e) => form.BeginInvoke(new Action(form.Close));
            activeXControl.Init("1", "<FunctionCall xmlns=\"x-schema:DTMFunctionCallSchema.xml\" />", dtm);

            Application.Run(form);

            // Releasing disposed the control through Dispose(bool) alone; the public Dispose keeps
            // its finalizer from calling into the UI thread after that thread has ended.
            control.Dispose();
        }
    }
}
