/*
 * Stand-in for the cutter (plotter) at the end of a port: it takes the device command bytes the
 * program writes, with no handshake and in any chunks, keeps them all in order (in memory and
 * appended to the keep file) and prints each command line it gets. It listens on a TCP port on
 * 127.0.0.1 (a raw printer port) and reads a device path if given: the far end of a socat pty
 * pair, whose near end stands for the program's COMn or \\.\USBnnn port. It answers nothing.
 * By hand: mono Cutter.exe <port> [keep-file] [device]; tests use it in-process
 * (new Cutter(file), Listen, Read, Text, WaitFor, Dispose).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Cutter
{
    public class Cutter : IDisposable
    {
        readonly List<byte> received = new List<byte>();
        readonly string keepFile;
        TcpListener listener;
        volatile bool stopped;

        /// <summary>The keep file is started afresh; null keeps the bytes in memory only.</summary>
        public Cutter(string keepFile = null)
        {
            this.keepFile = keepFile;
            if (keepFile != null) File.WriteAllBytes(keepFile, new byte[0]);
        }

        /// <summary>Every byte received so far, in order of arrival.</summary>
        public byte[] Received { get { lock (received) return received.ToArray(); } }

        /// <summary>The bytes as text in the given encoding (default: the system's).</summary>
        public string Text(Encoding encoding = null) => (encoding ?? Encoding.Default).GetString(Received);

        /// <summary>Listens on 127.0.0.1 (port 0: a free one); returns the port.</summary>
        public int Listen(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Run(() =>
            {
                while (!stopped)
                {
                    var client = listener.AcceptTcpClient();
                    Run(() => { using (client) Take(client.GetStream(), "tcp"); });
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Reads a device (a pty's far end), opening it again after each end of data.</summary>
        public void Read(string device) => Run(() =>
        {
            while (!stopped)
            {
                using (var stream = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    Take(stream, device);
                Thread.Sleep(100);
            }
        });

        /// <summary>Waits until the received text holds the token; false after timeoutMs.</summary>
        public bool WaitFor(string token, int timeoutMs = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (received)
                while (!Text().Contains(token))
                    if (!Monitor.Wait(received, Math.Max(0, (int)(end - DateTime.UtcNow).TotalMilliseconds))) return false;
            return true;
        }

        public void Dispose()
        {
            stopped = true;
            listener?.Stop();
        }

        void Take(Stream stream, string source)
        {
            var buffer = new byte[4096];
            int n;
            while (!stopped && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                var chunk = buffer.Take(n).ToArray();
                lock (received)
                {
                    received.AddRange(chunk);
                    if (keepFile != null) using (var f = new FileStream(keepFile, FileMode.Append)) f.Write(chunk, 0, n);
                    Monitor.PulseAll(received);
                }
                foreach (var line in Encoding.Default.GetString(chunk).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    Console.WriteLine("[{0}] {1}", source, line);
            }
        }

        void Run(Action body) => new Thread(() =>
        {
            try { body(); }
            catch (Exception e) when (stopped || e is IOException) { if (!stopped) Console.Error.WriteLine(e.Message); }
        }) { IsBackground = true }.Start();

        static void Main(string[] args)
        {
            var cutter = new Cutter(args.Length > 1 ? args[1] : "cutter.bin");
            Console.WriteLine("cutter stand-in on 127.0.0.1:{0}", cutter.Listen(args.Length > 0 ? int.Parse(args[0]) : 9100));
            if (args.Length > 2) cutter.Read(args[2]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
