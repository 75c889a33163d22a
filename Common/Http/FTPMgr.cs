/*
 * Sends a file to the cloud's file endpoint (Business.Apis.upload) as the body of an HTTP POST,
 * with the sign-in token, under the name given (query "name"). Upload reports the file's size (and
 * when it is done), the bytes sent so far of the whole, and the rate in bytes a second; it returns
 * whether the server took the file.
 */
using Common;
using Common.Extensions;
using Common.Model;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Common.Http
{
    public class FTPMgr
    {
        public bool Upload(string address, string saveName, FileInfo file, Action<long, bool> size, Action<long, long> progress, Action<long> rate)
        {
            var request = (HttpWebRequest)WebRequest.Create(address + (address.Contains("?") ? "&" : "?") + "name=" + Uri.EscapeDataString(saveName));
            request.Method = "POST";
            request.ContentType = "application/octet-stream";
            request.ContentLength = file.Length;
            foreach (var pair in MyWebRequest.Config.Pairs)
                request.Headers[pair.Key] = pair.Value;
            size(file.Length, false);
            var clock = Stopwatch.StartNew();
            using (var input = file.OpenRead())
            using (var output = request.GetRequestStream())
            {
                var buffer = new byte[64 * 1024];
                long sent = 0;
                int n;
                while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, n);
                    sent += n;
                    progress(sent, file.Length);
                    rate((long)(sent / Math.Max(clock.Elapsed.TotalSeconds, 0.001)));
                }
            }
            string reply;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                reply = reader.ReadToEnd();
            var done = reply.ToSafeObject<Result<string>>()?.Success == true;
            if (done)
                size(file.Length, true);
            return done;
        }
    }
}
