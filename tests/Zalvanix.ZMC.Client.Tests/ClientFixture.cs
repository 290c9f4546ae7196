/*
 * Sets up one shared client session for the UI tests and gives them reflection helpers to drive
 * it. ServerFixture picks a free loopback port, launches ProjectServer.exe under mono on that port
 * and waits for its first output line. It then saves that address into the client settings, and
 * only after that starts MainForm on its own STA thread, so the form connects to the server just
 * launched. Tests reach the form through Ui(action), which marshals onto that thread. The static
 * Ui helpers read private members, call private handlers and answer modal dialogs from a timer
 * that ticks on the same thread while a blocking call runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalvanix.ZMC.Client.Properties;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// Starts the project-server stand-in on its own port, points the client's settings at it and
    /// builds the one main form a client process holds (right behind its licence block) on a UI
    /// thread of its own.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Fixed once per test process, so the server's port argument and the saved ServerURL carry
        /// the same number.
        /// </summary>
        public static readonly int Port = FreePort();
        private readonly Process server;
        private readonly Thread uiThread;
        public MainForm Form { get; private set; }

        public ServerFixture()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectServer.exe");
            // Redirecting standard output is what lets the next line wait on the server; the exe
            // path is quoted so a base directory with spaces stays one argument.
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            // Blocks until the server writes its first line; the text itself is discarded.
            server.StandardOutput.ReadLine();
            Settings.Default.ServerURL = "tcp://127.0.0.1:" + Port;
            // Saved before the form is built, so MainForm finds this address when it connects.
            Settings.Default.Save();
            var ready = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                // Form is assigned on the UI thread; other threads are meant to read it only after
                // Load has set ready.
                Form = new MainForm(true);
                Form.Load += (s, e) => ready.Set();
                Application.Run(Form);
            });
            // WinForms needs an STA thread; as a background thread it does not keep the test
            // process alive once the tests end.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            // Waits at most 60 seconds for the form's Load event.
            ready.WaitOne(60000);
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port; the listener is stopped right
            // away so the server can bind that port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs the action on the form's UI thread and waits for it.
        /// </summary>
        public void Ui(Action<MainForm> action)
        {
            Exception error = null;
            // Invoke runs the action synchronously on the UI thread; the exception is caught there
            // and rethrown on the test thread, wrapped in an AggregateException.
            Form.Invoke(new Action(() => { try { action(Form); } catch (Exception ex) { error = ex; } }));
            if (error != null) throw new AggregateException(error);
        }

        public void Dispose()
        {
            // Closing the form ends Application.Run on the UI thread; any error, such as an
            // already destroyed form, is ignored so the server is still killed.
            try { Form.Invoke(new Action(() => Form.Close())); } catch { }
            server.Kill();
            server.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit gives every test class marked [Collection("client")] this one ServerFixture and runs
    /// those classes one after another.
    /// </summary>
    [CollectionDefinition("client")]
    public class ClientCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>
    /// Reaches the form's designer items, and answers the modal dialogs a command opens.
    /// </summary>
    public static class Ui
    {
        public static T Get<T>(object owner, string name)
        {
            // Walks up the base types because reflection on a derived type does not return its
            // bases' private fields; at each level a field wins over a property of the same name.
            for (var t = owner.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(owner);
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (p != null) return (T)p.GetValue(owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            // Matches by name and argument count only, not by parameter types; First throws when
            // nothing matches.
            var m = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            // Unwrapping TargetInvocationException lets the test see the handler's own exception.
            try { return m.Invoke(owner, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>
        /// Runs act on each modal form that opens while run executes (act closes it), and
        /// returns the captions of the forms seen.
        /// </summary>
        public static System.Collections.Generic.List<string> Answer(Action run, Action<Form> act)
        {
            var seen = new System.Collections.Generic.List<string>();
            // A WinForms timer ticks on the thread that made it; callers run on the UI thread, so
            // ticks arrive through the message loop of whatever modal dialog run is blocked in.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The Tag mark makes a dialog still open on a later tick, for instance while
                    // act's posted work is pending, be handled once only.
                    if (!f.Modal || f.Tag as string == "answered") continue;
                    f.Tag = "answered";
                    var message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
                    // Entries read caption|message|child texts; a form with caption "Error", no
                    // msgbox_text field and no texted children gives "Error||".
                    seen.Add(f.Text + "|" + message + "|" + string.Join("|", AllText(f)));
                    act(f);
                }
            };
            timer.Start();
            try { run(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        public static System.Collections.Generic.IEnumerable<string> AllText(Control c)
        {
            foreach (Control child in c.Controls)
            {
                // Depth first: a control's text comes before its children's, and children of a
                // control with empty text are still visited.
                if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
                foreach (var t in AllText(child)) yield return t;
            }
        }

        /// <summary>
        /// Flattens the tree in pre-order, each node before its subtree.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        /// <summary>Opens a floor as a user does: select it in the building view, "Open floor".</summary>
        public static Zalvanix.ZMC.Graphics.GraphicWindow OpenFloor(MainForm form, string floor)
        {
            var bv = Get<BuildingView>(form, "BuildingView1");
            // First throws when no node's tag names that floor.
            bv.Tree.SelectedNode = Nodes(bv.Tree.Nodes).First(n => (n.Tag as DisplayFloorArgs)?.FloorName == floor);
            // Any dialog raised while opening the floor is closed as it shows.
            Answer(() => Get<MenuItem>(bv, "mnuOpenFloor").PerformClick(), f => f.Close());
            return Get<Zalvanix.ZMC.Graphics.GraphicWindow>(form, "currentGraphicView");
        }

        /// <summary>Undoes a binding a test made: "device.block.nv" names, the nv left out where the binding has none.</summary>
        public static void Unbind(Zalvanix.ZMC.Server.INetworkEngine net, string hub, params string[] targets)
        {
            var bs = new Zalvanix.ZMC.Server.BindStructure { Unbind = true };
            // The hub comes first, then each target, each paired with a flag saying which list it
            // joins.
            foreach (var (name, isHub) in new[] { (hub, true) }.Concat(targets.Select(t => (t, false))))
            {
                var p = name.Split('.');
                // "dev.fb" gives DeviceName dev, FbName fb and a null NvName.
                var nv = new Zalvanix.ZMC.Server.NetworkVariable { DeviceName = p[0], FbName = p[1], NvName = p.Length > 2 ? p[2] : null };
                if (isHub) bs.AddNvHub(nv); else bs.AddNvTarget(nv);
            }
            net.Bind(bs);
        }

        public static void Close(Form f, DialogResult result)
        {
            // Setting DialogResult on a form shown with ShowDialog ends that call with the given
            // result.
            f.DialogResult = result;
        }
    }
}
