/*
 * Starts the client as one instance per server port: a named mutex is taken before anything else,
 * and a second launch for the same port shows a message and exits. While the mutex is held, Main
 * builds MainForm, primes ProgrammeIDs from the form's network engine and runs the message loop,
 * and Application_ThreadException handles UI-thread exceptions. After the loop ends, Main resets
 * the rename-modules setting and stops auto-commissioning in management mode when no database
 * aggregator is found. It also shuts the project server down if the form reported an aggregator
 * error.
 */
using Zalvanix.Log;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;
using System;
using System.Data;

using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using static Zalvanix.ZMC.Client.MainForm;

namespace Zalvanix.ZMC.Client
{
    sealed class MainModule
    {
        /// <summary>
        /// Matches an argument of the form server:&lt;host&gt;:&lt;port&gt;, ignoring case; the
        /// port group allows at most 5 digits, so int.Parse in parsePort cannot overflow.
        /// </summary>
        private static Regex regex = new Regex("^server:\\S+:(\\d{1,5})$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Owns a named mutex whose name carries the port, so clients for different ports can run
        /// side by side; server:host:8080 gives "ZALVANIX - LS CLIENT - 8080".
        /// </summary>
        private class procGuard : IDisposable
        {
            public bool HasPrevInstance { get; private set; }
            private Mutex mx;
            private bool gotit;

            public procGuard()
            {
                var portNo = getPortNo();
                var name = "ZALVANIX - LS CLIENT";
                if (portNo.HasValue) name += " - " + portNo.Value.ToString();
                mx = new Mutex(false, name);

                // Waits 1 ms; an abandoned mutex still passes ownership to this thread, so it
                // counts as acquired.
                try { gotit = mx.WaitOne(1); } catch (AbandonedMutexException) { gotit = true; }
                HasPrevInstance = !gotit;
            }

            private static int? getPortNo()
            {
                // Takes the first argument after the executable path that matches; null when none
                // does.
                return Environment.GetCommandLineArgs().Skip(1).Select(parsePort).Where(p => p.HasValue).FirstOrDefault();
            }

            private static int? parsePort(string arg)
            {
                var m = regex.Match(arg);
                if (!m.Success) return default(int?);
                return int.Parse(m.Groups[1].Value);
            }

            public void Dispose()
            {
                // Releases only when this instance owns the mutex, since only the owner may
                // release it.
                if (mx != null) { if (gotit) mx.ReleaseMutex(); mx.Dispose(); }
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The guard must live for the whole run so the mutex stays held until Main finishes.
            using (var prev = new procGuard())
            {
                if (prev.HasPrevInstance)
                {
                    MessageBox.Show("Application process is already running.");
                    Application.Exit();
                    return;
                }
                MainForm form = null;
                INetworkEngine net = null;
                try
                {                    
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);                    
                    Application.EnableVisualStyles();
                    form = new MainForm();
                    net = form.NetworkEngine;
                    if (net != null) ProgrammeIDs.Init(net.DaliGpExistsCache, net.DaliGpExists);
                    // The form may already be closed or have hit an aggregator error while it was
                    // being built; in either case the message loop is skipped.
                    if (!form.ErrorinAggregator && !form.IsFormClosed)
                        Application.Run(form);
                    else Application.Exit();
                }
                catch (Exception ex)
                {
                    ExceptionLog.Write(ex);
                    MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                }
                // Runs whether the form ran normally or threw.
                form?.projectServer?.SetKeyValue(ProjectSettings.CONST_RenameModulesEnabled, "False");
                if (net != null)
                {
                    if (net.ManagementModeOnNet)
                    {
                        // The aggregator list is refreshed first so the check below sees current
                        // data.
                        net.GetDbAggregatorList();

                        var aggregator = net.GetDbAggregator;
                        if (aggregator == null)
                        {
                            var status = net.GetAutoCommissioningThreadStatus();
                            if (status == AutoCommissioningThreadStatus.RUNNING)
                            {
                                net.SetAutoCommissioningThreadStatus(AutoCommissioningThreadStatus.NOTRUNNING);
                            }
                        }
                    }
                }
                NLogManager.TraceMessage("LightScape Client ended");
                if (form != null && form.ErrorinAggregator)
                {
                    form.projectServer.ShutdownServer();
                }
            }
        }

        static bool PrevInstance(int? portNo)
        {
          
            // True when at least two processes share this process name: GetUpperBound(0) is the
            // count minus one, so 2 processes give 1 > 0.
            if (Process.GetProcessesByName(
                Process.GetCurrentProcess().ProcessName).GetUpperBound(0) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Logging failures are swallowed so the error dialog still appears.
            try
            {
                Utility.Origin = "EXCEPTION";
                NLogManager.LogException(e.Exception, false);
            }
            catch { }

            try
            {
                Global.ApplicationException applicationException = new Global.ApplicationException(e.Exception);
                // Only Abort ends the application; any other choice returns to the message loop.
                if (applicationException.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
                {
                    Application.Exit();
                }             
                return;
            }
            catch
            { }
        }
    }
}
