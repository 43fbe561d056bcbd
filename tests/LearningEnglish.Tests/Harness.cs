using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LearningEnglish;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LearningEnglish.Tests
{
    /// <summary>
    /// Each test starts from the default settings in a folder of its own, with the stand-in for
    /// the online sites as the proxy, and pumps this thread's messages while it waits.
    /// </summary>
    public abstract class Harness : IDisposable
    {
        /// <summary>
        /// Field name of a main-window menu item, found by reflection through Get, so it must match
        /// the form's field exactly.
        /// </summary>
        protected const string Next = "顯示下個單字NToolStripMenuItem1";
        /// <summary>
        /// Every test uses this one folder and deletes it on start, so tests must run one at a
        /// time, as the assembly attribute makes them.
        /// </summary>
        static readonly string DataHome = Path.Combine(Path.GetTempPath(), "LearningEnglish.Tests");
        protected DictionaryServer.DictionaryServer Server;

        protected Harness()
        {
            // The folder is set and emptied before Reload, so nothing saved by an earlier test can
            // reach this one.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            if (Directory.Exists(DataHome))
                Directory.Delete(DataHome, true);
            Program.Settings.Reload();
            // Both are off so a test sees the update dialog or timed lookups only when it turns
            // them back on itself.
            Program.Settings.檢查更新版本 = false;
            Program.Settings.是否自動輪播單字 = false;
            Server = StartServer("1.0.0.0");
            // Every web request now goes to the local server; a test may swap in another proxy
            // afterwards.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
        }

        public virtual void Dispose()
        {
            // The loop works on a copy, because disposing a form removes it from OpenForms while
            // it is being enumerated.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                form.Dispose();
            Server.Stop();
        }

        protected static DictionaryServer.DictionaryServer StartServer(string version)
        {
            // dictionary.txt is read from next to the test assembly, so it must be copied to the
            // output folder.
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dictionary.txt");
            // Callers build the proxy address from server.Port, not from the 0 passed here.
            DictionaryServer.DictionaryServer server = new DictionaryServer.DictionaryServer(0, version, data);
            server.Start();
            return server;
        }

        protected static string WordList(string name, params string[] lines)
        {
            // Named after name in the temp folder, so two lists with the same name overwrite each
            // other; the window title later ends in this name.
            string file = Path.Combine(Path.GetTempPath(), name + ".txt");
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>
        /// The main window as Program.Main starts it, with the given word list saved.
        /// </summary>
        protected static SearchWordFrm Start(params string[] words)
        {
            // The path is saved before the form is built, so the new SearchWordFrm reads this
            // list.
            Program.Settings.詞庫檔案 = WordList("words", words);
            SearchWordFrm main = new SearchWordFrm();
            main.Show();
            // The predicate never turns true, so this is a plain 200 ms pause that lets the form
            // handle its start-up messages.
            Pump(() => false, 200);
            return main;
        }

        protected static ShowWordFrm PopUp(SearchWordFrm main)
        {
            return Get<ShowWordFrm>(main, "myShowWordFrm");
        }

        /// <summary>
        /// Picks the menu item and waits until the lookup it starts has ended.
        /// </summary>
        protected static void Menu(SearchWordFrm main, string item)
        {
            // PerformClick runs the Click handler synchronously; the lookup it starts is then
            // awaited.
            Get<ToolStripMenuItem>(main, item).PerformClick();
            WaitForLookup(main);
        }

        protected static void WaitForLookup(SearchWordFrm main)
        {
            // Returns at once if myIsSearchWording is already false, so a lookup must have begun
            // before this is called; the limit is 20 s.
            Assert.True(Pump(() => !Get<bool>(main, "myIsSearchWording"), 20000), "lookup still running");
        }

        protected static bool Pump(Func<bool> until, int milliseconds = 10000)
        {
            // Each round runs DoEvents, checks until, then sleeps 10 ms. After the time runs out
            // until is checked once more, so a condition met during the last sleep still counts.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                if (until())
                    return true;
                Thread.Sleep(10);
            }
            return until();
        }

        /// <summary>
        /// Closes the first shown form that matches with the given result; returns what it found.
        /// </summary>
        protected static Func<Form> CloseWhenShown(Func<Form, bool> match, DialogResult result, Action<Form> before = null)
        {
            Form found = null;
            // A Forms timer ticks only while this thread pumps messages, and the message loop of a
            // modal dialog opened by a click also runs its ticks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Visible is checked so a form that exists but isn't shown yet is skipped.
                    if (match(form) && form.Visible)
                    {
                        // Stopped first, so only the first matching form is ever handled.
                        timer.Stop();
                        found = form;
                        if (before != null)
                            before(form);
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // this result.
                        form.DialogResult = result;
                        return;
                    }
                }
            };
            timer.Start();
            // found stays null until a match, so a null result means the form never appeared.
            return () => found;
        }

        protected static T Get<T>(object target, string name)
        {
            // Walks up from the runtime type, so private fields declared in a base class are found
            // too; the most derived declaration wins.
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                // The cast unboxes value types and throws InvalidCastException if the field
                // doesn't fit T.
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        protected static object Call(object target, string name, params object[] args)
        {
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // With DeclaredOnly each step sees only that type's own methods, so a protected
                // override is found on the most derived type declaring it; overloads of one name
                // there make GetMethod throw AmbiguousMatchException.
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, args);
            }
            throw new MissingMethodException(name);
        }
    }
}
