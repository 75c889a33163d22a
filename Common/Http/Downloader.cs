/*
 * Fetches a file from an address to a local path (the customer's cover image). A failed download
 * throws; the caller's task wrapper reports the message.
 */
using System;
using System.Net;

namespace Common.Http
{
    public class Downloader
    {
        private static readonly Lazy<Downloader> single = new Lazy<Downloader>(() => new Downloader());

        public static Downloader Instance => single.Value;

        public void GetFile(string url, string path)
        {
            using (var client = new WebClient())
                client.DownloadFile(url, path);
        }
    }
}
