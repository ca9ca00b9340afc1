/*
 * Runs the application's Program.Main through reflection on its own background STA thread, which
 * then becomes the UI thread. Tests read and write the main form's private fields, call its
 * private handlers through Invoke, and answer message boxes. The constructor waits first for
 * Program.mainForm and then for the update-check thread field, so the form is loaded before a test
 * touches it. Dispose closes the form, waits for its three worker threads and resets
 * Program.mainForm to null. The assembly attribute turns off parallel tests because every host
 * shares that static field.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 在自己的界面线程上像 Program.Main 一样启动主窗体，测试经由 Invoke 调用它
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        /// <summary>
        /// These flags match instance and static members, public or not, so the same value finds
        /// private fields such as _downFile and Program's Main.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly Thread _ui;

        public MainForm Form { get; private set; }

        /// <param name="keepFiles">为false时先删除上次留下的列表文件</param>
        public FormHost(bool keepFiles = false)
        {
            SiteFixture.Start();
            if (!keepFiles)
            {
                // Each form then starts with empty play, download and search-history lists; with
                // keepFiles set to true a test can check what an earlier form saved.
                File.Delete(SoftConfig.PlayDownListFilePath);
                File.Delete(SoftConfig.SearchHistoryFilePath);
            }
            // Main runs the message loop on this thread until the form closes, so Ended turns true
            // only after Main returns.
            _ui = new Thread(() => typeof(Program).GetMethod("Main", Any).Invoke(null, new object[] { new string[0] }));
            // Windows Forms needs a single-threaded apartment on the UI thread.
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.IsBackground = true;
            _ui.Start();
            // This wait relies on the previous host's Dispose having set Program.mainForm back to
            // null.
            Wait(() => Program.mainForm != null, "主窗体没有创建");
            Form = Program.mainForm;
            // Load 最后启动检测更新线程
            Wait(() => Get<Thread>("_checkApplicationUpdateThread") != null, "主窗体没有加载");
        }

        public T Run<T>(Func<T> f)
        {
            // Control.Invoke blocks until the delegate has run on the UI thread and returns its
            // result as an object, which is then cast to T.
            return (T)Form.Invoke(f);
        }

        public void Run(Action a)
        {
            Form.Invoke(a);
        }

        public T Get<T>(string name)
        {
            // GetField gives null for an unknown name, so a misspelled field fails here with a
            // NullReferenceException.
            return (T)typeof(MainForm).GetField(name, Any).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(MainForm).GetField(name, Any).SetValue(Form, value);
        }

        /// <summary>在界面线程上调用窗体的私有方法</summary>
        public object Call(string method, params object[] args)
        {
            // Reflection wraps any exception thrown by the handler in a TargetInvocationException.
            return Run(() => typeof(MainForm).GetMethod(method, Any).Invoke(Form, args));
        }

        /// <summary>调用事件处理方法，sender 为 null</summary>
        public void Click(string handler, object sender = null)
        {
            // Handlers that branch on sender, such as tsmiChoose_Click in ListTests, get the menu
            // item passed in.
            Call(handler, sender, EventArgs.Empty);
        }

        /// <summary>等界面线程上出现消息框，按 result 回答，返回它的文字</summary>
        public string Answer(DialogResult result)
        {
            Form _box = null;
            // The box runs its own modal loop on the UI thread, which still processes Invoke
            // calls, so FindBox can be run while the box is open.
            Wait(() => (_box = Run(() => FindBox())) != null, "没有出现消息框");
            string _text = Run(() =>
            {
                _box.DialogResult = result;
                return (string)_box.GetType().GetField("msgbox_text", Any).GetValue(_box);
            });
            // 消息框自己的消息循环结束后才继续，以免下一个请求在它里面处理
            Wait(() => Run(() => FindBox()) == null, "消息框没有关闭");
            return _text;
        }

        private Form FindBox()
        {
            foreach (Form _form in Application.OpenForms)
            {
                // The form is matched by its type name rather than by the type itself.
                if (_form.GetType().Name == "MessageBoxForm")
                {
                    return _form;
                }
            }
            return null;
        }

        /// <summary>界面线程（Program.Main）是否已结束</summary>
        public bool Ended
        {
            get { return !_ui.IsAlive; }
        }

        public static void Wait(Func<bool> condition, string message, int seconds = 20)
        {
            // The condition is polled every 50 ms, and the test fails with the message once 20
            // seconds (the default) pass without it becoming true.
            DateTime _end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < _end, message);
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            try
            {
                Set("_isShutDown", true);
                // 关闭若在别的消息循环里处理，主循环不会结束，所以窗口还在时再关一次
                for (int _i = 0; _i < 10 && _ui.IsAlive; _i++)
                {
                    // BeginInvoke only posts the close, so the test thread does not block while
                    // the UI thread sits in a modal loop; it needs the handle to exist.
                    if (Form.IsHandleCreated)
                    {
                        Form.BeginInvoke(new Action(Form.Close));
                    }
                    // Up to 10 tries of 2 s each, so at most about 20 s before the assertion
                    // fails.
                    _ui.Join(2000);
                }
                Assert.False(_ui.IsAlive, "主窗体没有关闭");
                // 等中止的工作线程真正结束，再让下一个测试创建新线程
                foreach (string _name in new[] { "_checkPlayStateThread", "_checkDownFileThread", "_checkApplicationUpdateThread" })
                {
                    // Join(10000) returns false if the thread has not ended within 10 s.
                    Assert.True(Get<Thread>(_name).Join(10000), _name + " 没有结束");
                }
                Thread.Sleep(200);
            }
            finally
            {
                // 失败时也不让下一个测试拿到这个窗体
                Program.mainForm = null;
            }
        }
    }
}
