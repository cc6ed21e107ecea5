using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElbeRix.ScriptStudio.Tests
{
    /// <summary>
    /// A web server on 127.0.0.1 that answers every request with one fixed page, after a delay
    /// in milliseconds when one is given.
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public TestServer(string page, int port = 0, int delay = 0)
        {
            this.Url = "http://127.0.0.1:" + (port == 0 ? FreePort() : port) + "/version.xml";
            this._listener.Prefixes.Add(this.Url.Substring(0, this.Url.LastIndexOf('/') + 1));
            this._listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = this._listener.GetContext();
                        Thread.Sleep(delay);
                        byte[] body = Encoding.UTF8.GetBytes(page);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            }) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            this._listener.Close();
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Pumps this thread's window messages until the condition holds or thirty seconds pass.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// Acts on the first dialog of the type (and that the filter takes, when one is given) that
        /// opens within ten seconds, on the thread that shows it, as a user answering a dialog.
        /// </summary>
        public static void Answer<T>(Action<T> action, Func<T, bool> which = null) where T : Form
        {
            new Thread(() =>
            {
                DateTime end = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < end)
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible && f.IsHandleCreated && (which == null || which(f)));
                    if (form != null)
                    {
                        Thread.Sleep(100);
                        form.BeginInvoke(action, form);
                        return;
                    }
                    Thread.Sleep(20);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Presses and releases the left button at the point of the control.
        /// </summary>
        public static void Click(Control control, Point point)
        {
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { click });
            }
            Application.DoEvents();
        }
    }
}
