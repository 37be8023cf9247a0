using MsfxPrpgram;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a test on a UI thread of its own, drives FrmMain through its private members, answers
    /// its dialogs and records the message boxes it shows.
    /// </summary>
    public static class Ui
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string IniPath = Path.Combine(Dir, "ini", "cb_habit.ini");
        /// <summary>The checkout: the nearest folder above the tests that holds stubs/.</summary>
        public static readonly string Root = FindRoot(Dir);
        private static readonly string shippedIni = File.ReadAllText(Path.Combine(Root, "src", "ini", "cb_habit.ini"));

        private static string FindRoot(string dir) =>
            Directory.Exists(Path.Combine(dir, "stubs")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)));

        /// <summary>Message box texts shown since the test began.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    File.WriteAllText(IniPath, shippedIni);
                    Messages.Clear();
                    answers.Clear();
                    answered.Clear();
                    while (WMS.WriteLogClass.Queue.TryDequeue(out _))
                    {
                    }
                    System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
                    closer.Tick += (s, e) =>
                    {
                        CloseMessageBoxes();
                        AnswerDialog();
                    };
                    closer.Start();
                    body();
                    closer.Stop();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Opens FrmMain and waits until the registration check has come back.</summary>
        public static FrmMain Open(bool registered = true)
        {
            FrmMain frm = new FrmMain();
            frm.Show();
            Until(() => Get<ToolStrip>(frm, "toolStrip1").Enabled);
            Set(frm, "isRegisiter", registered);
            return frm;
        }

        public static bool Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Answers the next dialog of type T: fill sets its fields and its DialogResult. Answers
        /// are given in the order they were asked for, so a chain of dialogs is answered before
        /// the click that opens it.
        /// </summary>
        public static void Answer<T>(Action<T> fill) where T : Form =>
            answers.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => fill((T)f)));

        private static readonly Queue<KeyValuePair<Type, Action<Form>>> answers = new Queue<KeyValuePair<Type, Action<Form>>>();
        private static readonly HashSet<Form> answered = new HashSet<Form>();

        private static void AnswerDialog()
        {
            if (answers.Count == 0)
            {
                return;
            }
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == answers.Peek().Key && f.Visible && !answered.Contains(f));
            if (form != null)
            {
                answered.Add(form);
                answers.Dequeue().Value(form);
            }
        }

        public static void Click(Form frm, string item) => Get<ToolStripItem>(frm, item).PerformClick();

        public static void Call(object obj, string method) =>
            obj.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, new object[] { null, EventArgs.Empty });

        public static T Get<T>(object obj, string field) =>
            (T)obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);

        public static void Set(object obj, string field, object value) =>
            obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(obj, value);

        /// <summary>The log lines that reached the list, and those still queued.</summary>
        public static string Log(FrmMain frm) =>
            string.Join("\n", Get<ListBox>(frm, "lstRunningInfo").Items.Cast<string>().Concat(WMS.WriteLogClass.Queue));

        private static void CloseMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                Messages.Add(string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                box.DialogResult = DialogResult.OK;
            }
        }
    }
}
