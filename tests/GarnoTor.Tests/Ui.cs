/*
 * Runs every test body on one shared STA thread and drives Windows Forms windows from there. Run
 * queues a body, blocks until it finishes and rethrows its failure on the test thread. While the
 * body runs, a timer closes message boxes and records their text, and WhenShown timers answer
 * dialogs as they appear. After each body, timers, answered dialogs and leftover forms are
 * disposed so the next test starts clean. Get, Set and Call reach private members by reflection,
 * and Pump keeps the message loop turning while waiting for a condition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarnoTor.Tests
{
    // Drives the program's windows the way a user would: each test body runs on its own STA
    // thread, dialogs are answered when they open, and message boxes are read and closed.
    static class Ui
    {
        /// <summary>
        /// The sample store is expected in a data folder next to the test assembly.
        /// </summary>
        public static readonly string SamplePst = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample.pst");
        /// <summary>
        /// Set for each body on the UI thread and read there by the message-box timer.
        /// </summary>
        [ThreadStatic] public static List<string> Messages;
        /// <summary>
        /// Timers registered by WhenShown that may still be running when a body ends.
        /// </summary>
        static readonly List<Timer> waiting = new List<Timer>();
        static readonly List<Form> answered = new List<Form>();

        /// <summary>
        /// Test bodies queued by Run and taken in order by the single UI thread.
        /// </summary>
        static readonly System.Collections.Concurrent.BlockingCollection<Action> bodies = new System.Collections.Concurrent.BlockingCollection<Action>();

        // Mono's Windows Forms keeps to the first thread that opens a window, so all bodies run
        // one after another on one STA thread.
        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action next in bodies.GetConsumingEnumerable()) next();
            });
            // A background thread, so the consumer blocked on an empty queue does not keep the
            // process alive after the tests.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            // The captured error and the done event are shared with the queued closure; done is
            // set even when the body throws.
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            bodies.Add(() =>
            {
                Messages = new List<string>();
                Timer boxes = new Timer { Interval = 50 };
                boxes.Tick += (s, e) => CloseMessageBoxes();
                boxes.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                boxes.Dispose();
                // Disposes timers whose dialog never appeared, so they cannot answer a window in a
                // later test.
                waiting.ForEach(t => t.Dispose());
                waiting.Clear();
                // Closed dialogs are disposed while their owner lives; Mono's finalizer cannot.
                answered.ForEach(f => f.Dispose());
                answered.Clear();
                // Disposes any form still open on this thread so no window carries over into the
                // next body.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList()) f.Dispose();
                done.Set();
            });
            done.WaitOne();
            // The caught exception is wrapped as the inner exception, so its stack from the UI
            // thread is kept.
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Message boxes already recorded, so one still closing on another thread is not counted
        /// again at the next tick.
        /// </summary>
        static readonly HashSet<Form> closing = new HashSet<Form>();

        // A message box shown by a worker thread belongs to that thread, so it is closed there.
        static void CloseMessageBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // The message box type is matched by name. Its text is read from a private field,
                // with the window title used if that field is absent.
                if (f.GetType().Name == "MessageBoxForm" && closing.Add(f))
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    if (f.InvokeRequired) f.BeginInvoke(new MethodInvoker(f.Close)); else f.Close();
                }
            }
        }

        // Answers the next window of type T once it is shown; the answer runs inside its modal loop.
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            waiting.Add(timer);
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    // The timer is disposed before answering, because the answer may pump messages
                    // and would otherwise tick again and answer the same window twice.
                    timer.Dispose();
                    answered.Add(form);
                    answer(form);
                }
            };
            timer.Start();
        }

        public static void Pump(Func<bool> done, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                // Fails the test instead of hanging if the condition stays false past the timeout.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object o, string name)
        {
            // Walks up the base types because private members of a base class are not found
            // through the derived type. At each level, a field wins over a property of the same
            // name.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(o);
                PropertyInfo property = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (property != null) return (T)property.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static void Set(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) { field.SetValue(o, value); return; }
                PropertyInfo property = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (property != null) { property.SetValue(o, value); return; }
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly limits each lookup to one class, so the nearest declaration up the
                // hierarchy is the one invoked.
                MethodInfo method = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null) return method.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        // Starts the program with its main window; the Open dialog it shows first is answered
        // with the given files (none: Cancel), and the scan is waited for.
        public static Form1 Start(params string[] files)
        {
            // Registered before Show, because showing the main window opens this dialog.
            WhenShown<BrowseLoadDialog>(dialog => OpenFiles(dialog, files));
            Form1 form = new Form1();
            form.Show();
            WaitForWorkers(form);
            return form;
        }

        public static void OpenFiles(BrowseLoadDialog dialog, params string[] files)
        {
            if (files.Length == 0)
            {
                Click(dialog, "buttonCancel");
                return;
            }
            // Files go straight into the dialog's list, bypassing its file picker.
            foreach (string file in files) Get<ListBox>(dialog, "listBoxFiles").Items.Add(file);
            Click(dialog, "buttonOK");
        }

        public static void WaitForWorkers(Form1 form)
        {
            Pump(() =>
            {
                System.ComponentModel.BackgroundWorker scanning = Get<System.ComponentModel.BackgroundWorker>(form, "bwscanning");
                System.ComponentModel.BackgroundWorker saving = Get<System.ComponentModel.BackgroundWorker>(form, "bwsaving");
                // A missing worker counts as idle; both scanning and saving must be finished.
                return (scanning == null || !scanning.IsBusy) && (saving == null || !saving.IsBusy);
            });
            // One more pass of the loop lets handlers posted when the workers completed update the
            // controls.
            Application.DoEvents();
        }

        // The tree node reached from the first file's node through the given node texts.
        public static TreeNode Node(Form1 form, params string[] texts)
        {
            TreeNode node = Get<TreeView>(form, "treeView1").Nodes[0];
            foreach (string text in texts)
            {
                // First throws if no child has exactly this text, including the count in brackets.
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text == text);
            }
            return node;
        }

        public static string TempDir()
        {
            // A new GUID-named folder on each call keeps files from different tests apart.
            string dir = Path.Combine(Path.GetTempPath(), "garnotor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
