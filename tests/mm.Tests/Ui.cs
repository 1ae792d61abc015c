using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Generics;
using VectorDraw.Professional.Components;

namespace mm.Tests
{
    /// <summary>
    /// Runs test code on one UI thread, and prepares what Program.Main sets up behind the licence
    /// (the INI file, the prompt dictionary and the Defaults drawing), so that tests can open the
    /// main window as the program does once the licence is valid.
    /// </summary>
    internal static class Ui
    {
        static Control marshal;

        // Started from Run, not from a static initializer: the UI thread calls this class's
        // methods, which would wait for that initializer to end.
        static Control Start()
        {
            Control control = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                var handle = control.Handle;
                Setup();
                ready.Set();
                Application.Run();
            });
            // The UI thread leaves its message loop when the run ends, so that the runtime can shut down.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { control.BeginInvoke((MethodInvoker)Application.ExitThread).AsyncWaitHandle.WaitOne(5000); } catch { }
                thread.Join(5000);
            };
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return control;
        }

        static void Setup()
        {
            Application.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            string ini = Path.Combine(Path.GetTempPath(), "mm-tests-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(ini, String.Empty, Encoding.Unicode);
            SetStatic("inifile", ini);
            string dir = Application.StartupPath;
            VectorDraw.Serialize.Activator.SetResourcesDirectory(dir);
            GlobalizedDictionary.Dictionary = new GlobalizedDictionary(dir + "\\vdres.txt");
            var defaults = new vdDocumentComponent();
            defaults.Document.LoadFromMemory(new MemoryStream(Properties.Resources.Defaults), true);
            SetStatic("defaults", defaults);
        }

        static void SetStatic(string field, object value)
        {
            typeof(MasterForm).Assembly.GetType("mm.Program").GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>Runs the action on the UI thread and rethrows what it threw.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            Control ui;
            lock (typeof(Ui)) ui = marshal ?? (marshal = Start());
            var done = ui.BeginInvoke((MethodInvoker)(() => { try { action(); } catch (Exception e) { error = e; } }));
            if (!done.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2)))
            {
                // A command still waits for input: the next test gets a UI thread of its own.
                lock (typeof(Ui)) marshal = null;
                throw new TimeoutException("the test did not end within two minutes");
            }
            if (error != null) throw new Exception(error.GetType().Name + ": " + error.Message, error);
        }

        /// <summary>
        /// Hands the next form that opens (a modal dialog or a message box) to the handler, which
        /// answers it, e.g. by setting its fields and its DialogResult.
        /// </summary>
        public static void OnDialog(Action<Form> handler)
        {
            var before = new System.Collections.Generic.List<Form>();
            foreach (Form f in Application.OpenForms) before.Add(f);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (!before.Contains(f) && f.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        handler(f);
                        return;
                    }
            };
            timer.Start();
        }

        /// <summary>
        /// Posts the typed answers (separated by |) and runs the ribbon command, given as its item or
        /// its name, as a click on it does; a command with no item runs through an item of its name.
        /// </summary>
        public static void Command(MasterForm master, object button, string answers = null)
        {
            if (answers != null) foreach (string a in answers.Split('|')) master.Document.PostCommandActionString(a);
            if (button is string name)
                button = typeof(MasterForm).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(master) ?? new DevComponents.DotNetBar.ButtonItem(name);
            master.MenuCommand(button);
        }

        /// <summary>The figures of the active layout that are not deleted.</summary>
        public static VectorDraw.Professional.vdPrimaries.vdFigure[] Figures(MasterForm master) =>
            System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<VectorDraw.Professional.vdPrimaries.vdFigure>(master.Document.ActiveLayOut.Entities), f => !f.Deleted));

        /// <summary>Opens a main window as Program.Main does, runs the test with it and closes it.</summary>
        public static void WithMaster(Action<MasterForm> test)
        {
            Run(() =>
            {
                // The screen's pointer rests in the corner, away from the drawing, so that only the
                // tests' own mouse events reach it.
                Cursor.Position = new System.Drawing.Point(0, 0);
                var master = new MasterForm(0);
                master.Show();
                Application.DoEvents();
                try { test(master); }
                finally
                {
                    master.Document.UndoHistory.Clear();
                    master.Dispose();
                    // Fonts and images are freed here while this thread waits: libgdiplus is not safe
                    // to use from the finalizer and this thread at once.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            });
        }
    }
}
