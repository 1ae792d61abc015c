/*
 * Starts the desktop application. It installs handlers for unhandled exceptions on any thread and
 * on the UI thread, then reads the command line. A splash dialog stays up while the license is
 * checked and the drawing library's resources and default document load. It converts the per-user
 * ini file to UTF-16, then opens the main form and runs the message loop. The static properties
 * expose the splash, the defaults document, the ini path and a quitting flag. The crash handlers
 * set that flag and try to save open drawings before reporting the error.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using VectorDraw.Actions;
using VectorDraw.Generics;
using VectorDraw.Serialize;
using VectorDraw.Geometry;
using VectorDraw.Professional.PropertyGrid;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.ActionCollectionObjs;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Components;
using VectorDraw.Professional.dataModel;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using DevComponents.DotNetBar;

namespace mm
{
    static class Program
    {
        /// <summary>
        /// Created on every start but shown only for a normal launch; once the main form is up it
        /// is hidden and disposed.
        /// </summary>
        private static AboutDialog splash = null;

        internal static string Name { get { return "mMestari"; } }
        /// <summary>
        /// Takes only the major part of the product version, e.g. "3.1.7" gives Name + " 3"; the
        /// same string names the mutex below.
        /// </summary>
        internal static string Caption { get { return Name + " " + Application.ProductVersion.Split('.')[0]; } }
        /// <summary>
        /// "3.1.7" becomes "3/1 (7)"; the product version needs at least three dot-separated parts
        /// or indexing throws.
        /// </summary>
        internal static string Version { get { var v = Application.ProductVersion.Split('.'); return v[0] + "/" + v[1] + " (" + v[2] + ")"; } }

        internal static AboutDialog Splash { get { return splash; } }

        private static vdDocumentComponent defaults = null;
        internal static vdDocumentComponent Defaults { get { return defaults; } }

        private static string inifile = null;
        internal static string IniFile { get { return inifile; } }

        private static Mutex mutex = null;
        /// <summary>
        /// Set to true only by the two exception handlers, before the panic save and the error
        /// dialog run.
        /// </summary>
        private static bool quitting = false;
        internal static bool Quitting { get { return quitting; } }

        [STAThread]
        internal static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(OnGuiUnhandedException);
            // CatchException sends UI-thread exceptions to ThreadException rather than letting
            // them reach the AppDomain handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Invariant culture keeps number and date formatting independent of the user's
            // regional settings.
            Application.CurrentCulture = CultureInfo.InvariantCulture;

            Application.UseWaitCursor = true;
            Application.DoEvents();

            bool liclog = false;
            string file = "";

            // Every argument other than "/liclog" is joined with spaces, so an unquoted path split
            // by the shell is rebuilt; e.g. {"C:\My", "a.vdml", "/liclog"} gives file "C:\My
            // a.vdml" and liclog true.
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "/liclog")
                    liclog = true;
                else
                    file += " " + args[i];

            file = file.Trim();

            bool fileopen = file.Length != 0;
            // "@42" means undo reference 42 instead of a file; if the text after "@" does not
            // parse, fileundo becomes false and "@..." is later opened as a file name.
            bool fileundo = fileopen && file.StartsWith("@");
            long fileundoref = 0;
            if (fileundo)
            {
                var part = file.Substring(1);
                fileundo = Int64.TryParse(part, out fileundoref);
            }

            splash = new AboutDialog();
            // The splash stays hidden in undo mode and license-log mode.
            if (!fileundo && !liclog)
            {
                splash.TopMost = true;
                splash.Show();
                splash.Refresh();
            }

            License.Evaluate();

            if (liclog)
                MessageBox.Show(null, License.Log, Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            if (!fileundo && !liclog)
                splash.UpdateInfo();

            string dir = Application.StartupPath;

            VectorDraw.Serialize.Activator.SetResourcesDirectory(dir);
            GlobalizedDictionary.Dictionary = new GlobalizedDictionary(dir + "\\vdres.txt");

            defaults = new vdDocumentComponent();
            defaults.Document.LoadFromMemory(new MemoryStream(Properties.Resources.Defaults), true);

            // The ini file sits in the user's roaming application-data folder and is named after
            // Name.
            inifile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Name + ".ini";
            bool unicode = false;
            try
            {
                // The file is opened only to inspect its first bytes; FF FE is the UTF-16
                // little-endian byte order mark that Encoding.Unicode writes. A missing file is
                // created empty as UTF-16 and flagged so no conversion follows.
                using (var s = new FileStream(inifile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    if (s.CanSeek)
                    {
                        byte[] bom = new Byte[4];
                        s.Read(bom, 0, 4);
                        unicode = (bom[0] == 0xff && bom[1] == 0xfe);
                        s.Seek(0, SeekOrigin.Begin);
                    }
            }
            catch (FileNotFoundException)
            {
                File.WriteAllText(inifile, String.Empty, Encoding.Unicode);
                unicode = true;
            }
            // A file without that mark is read in the system's default code page and rewritten as
            // UTF-16, so later starts skip this step.
            if (!unicode)
            {
                string text = File.ReadAllText(inifile, Encoding.Default);
                File.WriteAllText(inifile, text, Encoding.Unicode);
            }

            Application.UseWaitCursor = false;
            Application.DoEvents();

            // Serials not starting with "5" or "6" get the activation dialog, and with /liclog the
            // license log goes beside the license file with a .log extension. Other serials keep
            // the splash for 2.5 seconds. Either way the application continues only if the license
            // is valid afterwards; otherwise Main returns.
            if (!License.Valid)
            {
                if (!(License.Serial.StartsWith("5") || License.Serial.StartsWith("6")))
                {
                    splash.Hide();
                    ActivationDialog.Execute(null);

                    if (liclog)
                        File.WriteAllText(Path.Combine(Path.GetDirectoryName(License.File), Path.GetFileNameWithoutExtension(License.File) + ".log"), License.Log);
                }
                else
                {
                    Thread.Sleep(2500);
                    splash.Hide();
                }
            }

            if (License.Valid)
            {
                bool created;
                // The mutex named by Caption is requested as initially owned and kept in a static
                // field for the process lifetime.
                mutex = new Mutex(true, Caption, out created);

                // Zero is passed for a normal start; otherwise the parsed undo reference.
                MasterForm master = fileundo ? new MasterForm(fileundoref) : new MasterForm(0);
                master.Show();
                Application.DoEvents();

                if (!fileundo)
                    master.WindowState = FormWindowState.Maximized;

                Splash.Hide();
                Splash.Dispose();

                // A file given on the command line is opened through the recent-files menu path:
                // the entry's text is set to the path, then its command runs.
                if (!fileundo && fileopen)
                {
                    Application.DoEvents();

                    master.FileRecent1.Text = file;
                    master.MenuCommand(master.FileRecent1);
                }

                // Run without a form keeps the loop alive after the master closes, until
                // Application.Exit or ExitThread is called.
                Application.Run();
            }
        }

        /// <summary>
        /// Each open MasterForm with at least one undo step is saved as a copy on the desktop: a
        /// fixed prefix plus its file name. Forms with an empty undo stack are skipped. Failures
        /// are swallowed per form, so one failed save does not stop the others or the error dialog.
        /// </summary>
        private static void PanicSave()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is mm.MasterForm)
                {
                    MasterForm master = form as MasterForm;

                    try
                    {
                        bool save = true;
                        if (master.Document.UndoHistory.UndoStackLength == 0)
                            save = false;
                        if (save)
                            master.Document.SaveAs(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\_VIRHETILANNE_" + Path.GetFileName(master.Document.FileName));
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Quitting reads true from here on, including during PanicSave; the cast assumes the
        /// thrown object is an Exception.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            quitting = true;
            PanicSave();
            ErrorDialog.Execute((Exception)e.ExceptionObject);
        }

        private static void OnGuiUnhandedException(object sender, ThreadExceptionEventArgs e)
        {
            quitting = true;
            PanicSave();
            ErrorDialog.Execute(e.Exception);
        }
    }
}
