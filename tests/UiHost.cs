/*
 * Hosts a UICtrl in a shown Form over a private temp copy of the sample DTM folder, initialised
 * against a FolderDtm that prints its calls to Output. Tests change the data through the
 * constructor callback or Write, find controls by name or type, and pump messages with Pump or
 * WaitFor so the DTM's answers reach the control. Dispose releases the control unless the test
 * already did, drains late answers, then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CydaVel;
using Jigfdt.Fdt100;
using StubDtm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydaVel.Tests
{
    /// <summary>
    /// Joins the control to the stand-in DTM as the example does, over a copy of the sample data.
    /// </summary>
    internal sealed class UiHost : IDisposable
    {
        /// <summary>
        /// A new GUID for each host keeps each test's copy of the data separate.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "cydavel-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();
        public readonly Form Form = new Form();
        public readonly UICtrl Control = new UICtrl { Dock = DockStyle.Fill };
        public readonly FolderDtm Dtm;
        private bool _released;

        public UiHost(Action<string> changeData = null, int periodTime = 200, Func<string, TextWriter, FolderDtm> createDtm = null)
        {
            Directory.CreateDirectory(Folder);
            foreach (var file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(UiHost).Assembly.Location), "dtm")))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }

            // The callback runs after the copy and before the DTM exists, so the DTM starts from
            // the changed files.
            changeData?.Invoke(Folder);
            // The factory lets a test supply a CountingDtm and keep a reference to it.
            Dtm = createDtm != null ? createDtm(Folder, Output) : new FolderDtm(Folder, Output);
            Dtm.PeriodTime = periodTime;
            Form.Controls.Add(Control);
            // The control sits on a shown form before Init. Init with id 7 must succeed, and that
            // id reappears in the DTM's printed calls.
            Form.Show();
            Assert.True(((IDtmActiveXControl)Control).Init("7", "<FunctionCall xmlns=\"x-schema:DTMFunctionCallSchema.xml\" />", Dtm));
        }

        public string Printed
        {
            get { return Output.ToString(); }
        }

        /// <summary>
        /// Replaces the file at once, so the DTM never reads it half written.
        /// </summary>
        public void Write(string fileName, string text)
        {
            var path = Path.Combine(Folder, fileName);
            File.WriteAllText(path + ".new", text);
            // File.Replace requires the target to exist, so Write only replaces files already in
            // the folder.
            File.Replace(path + ".new", path, null);
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches all descendants by name and returns the first of type T; First throws when
            // there is none.
            return Control.Controls.Find(name, true).OfType<T>().First();
        }

        public T Find<T>() where T : Control
        {
            // Takes the first match in depth-first order, each parent before its children.
            return All(Control).OfType<T>().First();
        }

        public TabControl Tabs
        {
            get { return Find<TabControl>(); }
        }

        public void SelectTab(string viewId)
        {
            Tabs.SelectedTab = Tabs.TabPages[viewId];
        }

        /// <summary>
        /// Pumps messages, so that the DTM's answers reach the control, until the condition holds.
        /// </summary>
        public void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails the test after 10 seconds instead of hanging.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                Pump(10);
            }
        }

        public void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            // Runs at least one DoEvents pass, even for zero milliseconds.
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        public void Release()
        {
            // Set before releasing, so that Dispose skips a second release after a test has called
            // Release.
            _released = true;
            ((IDtmActiveXControl)Control).PrepareToRelease();
        }

        public void Dispose()
        {
            if (!_released)
            {
                Release();
            }

            // Answers already on their way are dropped by the released control.
            Pump(150);
            Control.Dispose();
            Form.Dispose();
            Directory.Delete(Folder, true);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var descendant in All(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
