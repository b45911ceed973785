using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANSettingTool.Tests
{
    /// <summary>
    /// Runs the program as it starts itself (Program.Main, on one lasting UI thread), from the test's
    /// output folder, which holds LANSettingTool.exe and its UIData.xml files; answers its message boxes;
    /// starts printer stand-ins in the printers' network namespace.
    /// </summary>
    public sealed class AppDriver : IDisposable
    {
        /// <summary>
        /// Only '/' is trimmed, so these paths assume Linux. Without the trim,
        /// Path.GetDirectoryName would return the folder itself instead of its parent, and
        /// FindStubs and StubExe would be off by one level.
        /// </summary>
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        public static readonly string Stubs = FindStubs();
        /// <summary>
        /// The temp copy is named by process id, so two test runs never share or overwrite each
        /// other's registry.
        /// </summary>
        public static readonly string Registry = Path.Combine(Path.GetTempPath(), "lst-registry-" + Process.GetCurrentProcess().Id);
        /// <summary>
        /// Every start of the program runs, in order, on the one thread that consumes this queue. A
        /// new AppDriver's start waits until the previous run has returned from Program.Main.
        /// </summary>
        private static readonly BlockingCollection<Action> uiQueue = new BlockingCollection<Action>();
        private static readonly MethodInfo programMain = typeof(Main).Assembly.EntryPoint;
        /// <summary>
        /// Read once on the UI thread before any run, then restored at each start.
        /// </summary>
        private static System.Globalization.CultureInfo startCulture;

        private readonly ManualResetEventSlim exited = new ManualResetEventSlim(false);
        private readonly List<Printer> printers = new List<Printer>();
        private Exception failure;

        /// <summary>
        /// This binds to a function of the running Mono runtime itself, so these tests run only
        /// under Mono.
        /// </summary>
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static AppDriver()
        {
            // Application.ExecutablePath is the process's first argument: make it the program's exe.
            mono_runtime_set_main_args(1, new[] { Path.Combine(Dir, "LANSettingTool.exe") });
            // The program's registry writes go to this per-run copy, never to the files under
            // stubs/registry. Existing files in the copy are overwritten.
            foreach (string file in Directory.GetFiles(Path.Combine(Stubs, "registry"), "*", SearchOption.AllDirectories))
            {
                string copy = Registry + file.Substring(Path.Combine(Stubs, "registry").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            // The queue is never completed, so this loop never ends. IsBackground lets the test
            // process exit anyway, and STA is what Windows Forms needs.
            Thread ui = new Thread(() => { startCulture = Thread.CurrentThread.CurrentUICulture; foreach (Action action in uiQueue.GetConsumingEnumerable()) action(); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
        }

        /// <summary>
        /// Walks up from the output folder to the first one holding a stubs folder. If there is
        /// none, dir becomes null at the root and Path.Combine throws.
        /// </summary>
        private static string FindStubs()
        {
            string dir = Dir;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, "stubs");
        }

        public static string StubExe(string name)
        {
            // For example, Dir ".../bin/Debug/net48" gives "Debug", so the stub built in the same
            // configuration is used: stubs/PrinterStandIn/bin/Debug/net48/PrinterStandIn.exe.
            string config = Path.GetFileName(Path.GetDirectoryName(Dir));
            return Path.Combine(Stubs, name, "bin", config, "net48", name + ".exe");
        }

        /// <summary>Starts Program.Main with these arguments on the UI thread.</summary>
        public AppDriver(params string[] args)
        {
            // This only queues the start and returns at once. exited is set in finally, so
            // WaitForExit ends even when Main throws. The failure arrives wrapped by reflection.
            uiQueue.Add(() =>
            {
                // each start begins, as a new process does, with the system's culture and no
                // message left over (Application.Exit leaves a quit message behind under Mono)
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = startCulture;
                Application.DoEvents();
                try { programMain.Invoke(null, new object[] { args }); }
                catch (Exception ex) { failure = ex; }
                finally { exited.Set(); }
            });
        }

        /// <summary>Starts the program and answers its firewall question with No.</summary>
        public static AppDriver StartMain(params string[] args)
        {
            AppDriver app = new AppDriver(args);
            // The first box must be InfoMessage6; any other box first fails the test.
            Assert.Equal(app.Text("InfoMessage", 6), app.Message(DialogResult.No));
            return app;
        }

        public Main Main
        {
            // Each access polls up to 20 s, so a call made after the window has closed fails only
            // after that wait.
            get { return WaitFor(OpenMain, "the main window"); }
        }

        public T Control<T>(string name) where T : Control
        {
            // Throws unless exactly one control has this name.
            return (T)Main.Controls.Find(name, true).Single();
        }

        public T On<T>(Func<T> func)
        {
            // Invoke blocks until the UI thread returns, so a modal box opened inside would block
            // the test; use Post for those.
            return (T)Main.Invoke(func);
        }

        public void On(Action action)
        {
            Main.Invoke(action);
        }

        /// <summary>Runs this on the UI thread without waiting (for actions that open a message box).</summary>
        public void Post(Action action)
        {
            Main.BeginInvoke(action);
        }

        /// <summary>A text of the UIData.xml in force (English unless the test started with /ja).</summary>
        public string Text(string tag, int index, string lang = "en")
        {
            // The file is read on every call. For example, ("ErrMessage", 22) gives the text of
            // <ErrMessage><ErrMessage22>.
            return System.Xml.Linq.XDocument.Load(Path.Combine(Dir, lang, "UIData.xml")).Root.Element(tag).Element(tag + index).Value;
        }

        /// <summary>Waits for a message box, answers it and returns its text.</summary>
        public string Message(DialogResult answer = DialogResult.OK, int seconds = 20)
        {
            Form box = WaitFor(OpenMessageBox, "a message box", seconds);
            // msgbox_text is a private field of Mono's MessageBoxForm, so this is tied to Mono's
            // Windows Forms.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Invoke((Action)(() => box.DialogResult = answer));
            // Waiting for the box to leave OpenForms keeps the next Message from finding and
            // answering the same box again.
            WaitFor(() => OpenMessageBox() != box ? "closed" : null, "the message box to close");
            return text;
        }

        /// <summary>Returns the text of a message box that opens within this time, else null.</summary>
        public string MessageWithin(int seconds)
        {
            // With what null, a timeout gives null instead of a failed assert. A found box is then
            // answered with OK.
            return WaitFor(OpenMessageBox, null, seconds) != null ? Message() : null;
        }

        private static Main OpenMain()
        {
            // The list is copied first because the UI thread may change OpenForms meanwhile. A
            // change during the copy throws InvalidOperationException, which WaitFor treats as not
            // found yet.
            return Application.OpenForms.OfType<Main>().ToList().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed);
        }

        private static Form OpenMessageBox()
        {
            // Matched by type name, as MessageBoxForm is not public.
            return Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        public static T WaitFor<T>(Func<T> probe, string what, int seconds = 20) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                T found = null;
                // InvalidOperationException, for example from a collection changed by the UI
                // thread or an Invoke before the handle exists, counts as not found and is retried
                // after 50 ms.
                try { found = probe(); } catch (InvalidOperationException) { }
                if (found != null) return found;
                Thread.Sleep(50);
            }
            // The message reads, for example, "no the main window within 20 s".
            Assert.True(what == null, "no " + what + " within " + seconds + " s");
            return null;
        }

        /// <summary>
        /// Binds UDP port 67 without SO_REUSEADDR (which Mono's UdpClient sets), so that the bind
        /// fails while the program holds the port and, held, makes the program's bind fail.
        /// </summary>
        public static Socket BindPort67()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            try
            {
                socket.Bind(new IPEndPoint(IPAddress.Any, 67));
                return socket;
            }
            catch (SocketException)
            {
                // Null means something already holds port 67.
                socket.Close();
                return null;
            }
        }

        /// <summary>Starts a printer stand-in in the printers' namespace: MAC MODEL ADDRESS MASK GATEWAY [options].</summary>
        public Printer StartPrinter(params string[] args)
        {
            Printer printer = new Printer(args);
            printers.Add(printer);
            return printer;
        }

        /// <summary>The rows of the printer list: IP address, MAC address, model name.</summary>
        public string[][] Rows()
        {
            return On(() => Control<ListView>("listView_search").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray());
        }

        public string[][] WaitForRows(int count)
        {
            // The count must match exactly: more rows than count keep it waiting until the timeout
            // too.
            return WaitFor(() => Rows().Length == count ? Rows() : null, count + " rows");
        }

        /// <summary>Selects the row of this MAC as a click does (without waiting: it may open a message box).</summary>
        public void Pick(string mac)
        {
            Post(() =>
            {
                // Because this is posted, a missing or repeated MAC throws on the UI thread, not
                // in the calling test.
                ListViewItem item = Control<ListView>("listView_search").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == mac);
                item.Focused = true;
                item.Selected = true;
            });
        }

        /// <summary>The twelve address boxes: IP address, subnet mask, default gateway.</summary>
        public TextBox[] Boxes
        {
            get
            {
                // The order matters to Fill and BoxTexts: index 0–3 is the IP address, 4–7 the
                // mask, 8–11 the gateway.
                return new[] { "ipaddress", "mask", "gateway" }.SelectMany(name => Enumerable.Range(1, 4).Select(i => Control<TextBox>("textBox_" + name + i))).ToArray();
            }
        }

        public string[] BoxTexts()
        {
            return On(() => Boxes.Select(box => box.Text).ToArray());
        }

        public void Fill(params string[] texts)
        {
            // Needs twelve texts; fewer throw IndexOutOfRangeException through Invoke.
            On(() => { for (int i = 0; i < 12; i++) Boxes[i].Text = texts[i]; });
        }

        public void WaitForSendEnabled()
        {
            WaitFor(() => On(() => Control<Button>("button_send").Enabled) ? "enabled" : null, "Send enabled");
        }

        public void ClickSend()
        {
            // Posted because Send opens message boxes, which the test must answer while the click
            // is still running.
            Post(() => Control<Button>("button_send").PerformClick());
        }

        /// <summary>Types these characters into the focused control, as the keyboard does (WM_CHAR).</summary>
        public void Type(string text)
        {
            foreach (char c in text)
            {
                // The target is read on the UI thread for each character, so a focus move made by
                // one character decides where the next one goes.
                Deliver(() => Main.ActiveControl, 0x0102, (IntPtr)c);
            }
        }

        /// <summary>Hands a window message to a control (chosen on the UI thread) as the message loop does.</summary>
        public void Deliver(Func<Control> target, int msg, IntPtr wParam)
        {
            // WndProc is called directly, so the message skips the native queue; the control's
            // handle is taken on the UI thread.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            On(() =>
            {
                Control control = target();
                Message m = System.Windows.Forms.Message.Create(control.Handle, msg, wParam, IntPtr.Zero);
                wndProc.Invoke(control, new object[] { m });
            });
        }

        /// <summary>Waits until the program has returned from Program.Main.</summary>
        public void WaitForExit()
        {
            Assert.True(exited.Wait(TimeSpan.FromSeconds(20)), "the program did not exit");
            if (failure != null) throw new Exception("Program.Main failed", failure);
        }

        public void Dispose()
        {
            foreach (Printer printer in printers) printer.Stop();
            while (!exited.IsSet && OpenMessageBox() != null) Message();
            Main main = OpenMain();
            if (main != null) main.Invoke((Action)main.Close);
            // Mono's Application.Run, run again on one thread after a modal box, may not end when
            // its main form closes; Application.Exit ends it as the end of the process would
            if (!exited.Wait(500)) Application.Exit();
            WaitForExit();
        }
    }
}

namespace LANSettingTool.Tests
{
    /// <summary>A printer stand-in process in the printers' namespace, with what it printed.</summary>
    public sealed class Printer
    {
        private readonly Process process;
        private readonly System.Text.StringBuilder output = new System.Text.StringBuilder();

        public Printer(string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("ip", "netns exec lst-printers mono \"" + AppDriver.StubExe("PrinterStandIn") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Lines arrive on another thread, hence the lock. No line is lost, as reading starts
            // only with BeginOutputReadLine after the handler is attached.
            process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
        }

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        public void WaitForOutput(string text)
        {
            AppDriver.WaitFor(() => Output.Contains(text) ? text : null, "printer output '" + text + "' in:\n" + Output);
        }

        public void Stop()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}
