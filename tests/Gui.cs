using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Config.Presenter;
using Config.View;
using DevExpress.XtraGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExConfigTool.Tests
{
    /// <summary>Runs the program's window on a thread of its own and answers its message boxes.</summary>
    static class Gui
    {
        private static readonly BlockingCollection<Action> work = StartUiThread();

        /// <summary>
        /// Every window runs on one thread: Mono's WinForms marshals to the thread that first made
        /// a control, so a second thread's transfers would never report back.
        /// </summary>
        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() => { try { body(); } catch (Exception e) { failure = e; } done.Set(); });
            done.WaitOne();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Runs the thread's message loop, as Application.Run does for the program (idle updates
        /// included), until done holds or the time is up.
        /// </summary>
        public static bool Pump(Func<bool> done, int timeout_ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout_ms);
            ApplicationContext context = new ApplicationContext();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 10 })
            {
                timer.Tick += (sender, e) => { if (done() || DateTime.Now >= end) context.ExitThread(); };
                timer.Start();
                Application.Run(context);
            }
            // Leaving the loop puts back a plain context, which would run the transfers' reports
            // on pool threads; the program itself stays in its one loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            return done();
        }

        /// <summary>Starts the window as Program does, with the given command line.</summary>
        public static ViewMain Start(params string[] args)
        {
            ViewMain view = new ViewMain(args);
            view.Show();
            Pump(() => false, 300);
            return view;
        }

        public static IViewMain Main(this ViewMain view) { return view; }

        /// <summary>The grid's rows, cells joined by " | ".</summary>
        public static List<string> Rows(this GridControl grid)
        {
            return grid.BuildRows().Select(row => String.Join(" | ", row.Cells)).ToList();
        }

        /// <summary>Clicks the item once the idle update has enabled it, as a user would.</summary>
        public static void Press(this DevExpress.XtraBars.BarItem item)
        {
            Assert.True(Pump(() => item.Enabled), item.Caption + " stays disabled");
            item.PerformClick();
        }

        public static void Press(this DevExpress.XtraNavBar.NavBarItem item)
        {
            Assert.True(Pump(() => item.Enabled), item.Caption + " stays disabled");
            item.PerformClick();
        }

        public static void RaiseClick(this Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }
    }

    /// <summary>
    /// Answers the program's dialogs: each message box with Answer (its text is kept), a file dialog
    /// with FileName, and the print dialog with Cancel.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        private const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Dialogs(DialogResult answer = DialogResult.OK)
        {
            Answer = answer;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Texts.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", PRIVATE).GetValue(form));
                        form.DialogResult = Answer;
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        object owner = form.GetType().GetField("owner", PRIVATE).GetValue(form);
                        Texts.Add(owner.GetType().Name);
                        if (owner is FileDialog)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", PRIVATE).GetValue(owner)).Text = FileName;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", PRIVATE).GetValue(owner)).PerformClick();
                        }
                        else
                            form.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
        }

        public DialogResult Answer { get; set; }
        public string FileName { get; set; }
        public List<string> Texts { get; } = new List<string>();

        public void Dispose() { timer.Dispose(); }
    }
}
