/*
 * Stand-in for the product's cloud API, for tests and local runs. An HttpListener on 127.0.0.1
 * answers the paths the Business layer calls (routing table in Routes.cs) with the envelope
 * {"success","code","message","data"}. State starts from the data folder and lives in memory.
 * Tests start it in-process (Start/Stop) and read or set through the public members only what
 * their own calls need; by hand: mono CloudServer.exe <port> [data folder].
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace CloudServer;

/// <summary>A refused call: success=false with this code and message.</summary>
public class Fail : Exception
{
    public string Code { get; }
    public Fail(string code, string message) : base(message) { Code = code; }
}

/// <summary>One call: path, JSON body, query, and the signed-in account if any.</summary>
public class Req
{
    public string Path;
    public JToken Body;
    public NameValueCollection Query;
    public Account Acc;
    public JObject O => Body as JObject ?? new JObject();

    /// <summary>First value under any of the names, in the body (any case) or the query.</summary>
    public string S(params string[] names) =>
        CloudServer.Str(O, names) ?? names.Select(n => Query[n]).FirstOrDefault(v => v != null);

    /// <summary>The search fields of a paged query {page,size,query}, or the body itself.</summary>
    public JObject Q() => CloudServer.Get(O, "query") as JObject ?? O;

    /// <summary>Strings sent as a bare array or under the name; objects give their id.</summary>
    public List<string> List(string name) =>
        ((Body as JArray ?? CloudServer.Get(O, name) as JArray) ?? new JArray())
        .Select(x => x is JObject o ? CloudServer.Str(o, "id", "fileid") : (string)x).Where(x => x != null).ToList();
}

/// <summary>A seeded or registered account with its customer, balance and records.</summary>
public class Account
{
    public string UserName, Mobile, Email, Password, NickName, DeviceCode;
    public Guid UserId, CustomerId;
    public HashSet<string> Devices = new HashSet<string>(), Paid = new HashSet<string>();
    public JObject Customer = new JObject(), Balance = new JObject(), Configure = new JObject();
    public List<JObject> Transactions = new List<JObject>(), Prints = new List<JObject>(), Archives = new List<JObject>();
}

public partial class CloudServer
{
    HttpListener listener;
    readonly object gate = new object();
    readonly Dictionary<string, (bool auth, Func<Req, object> run)> routes = new Dictionary<string, (bool, Func<Req, object>)>(StringComparer.OrdinalIgnoreCase);
    readonly byte[] signKey = new byte[32];
    readonly Random rnd = new Random();
    string dataDir;

    /// <summary>e.g. http://127.0.0.1:5080 (no trailing slash); also sent as BaseDomain for images.</summary>
    public string BaseUrl { get; private set; }
    public List<Account> Accounts { get; } = new List<Account>();
    /// <summary>Session token (the JWT) to account.</summary>
    public Dictionary<string, Account> Sessions { get; } = new Dictionary<string, Account>();
    /// <summary>The stand-in's mailbox: last code sent to each phone number or e-mail address.</summary>
    public Dictionary<string, string> SentCodes { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>Uploaded logs; pushed notices and registered hashes.</summary>
    public readonly List<JObject> Logs = new List<JObject>(), Pushes = new List<JObject>();
    /// <summary>Files sent to /asset/upload (the log zips), by name.</summary>
    public Dictionary<string, byte[]> Uploads { get; } = new Dictionary<string, byte[]>();

    public static void Main(string[] args)
    {
        var server = new CloudServer();
        server.Start(args.Length > 0 ? int.Parse(args[0]) : 5080, args.Length > 1 ? args[1] : null);
        Console.WriteLine("Cloud API stand-in on " + server.BaseUrl);
        if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
        Console.ReadLine();
        server.Stop();
    }

    public void Start(int port, string dataFolder = null)
    {
        dataDir = dataFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); // the exe's (or test run's) folder, not a shadow copy
        new RNGCryptoServiceProvider().GetBytes(signKey);
        BaseUrl = "http://127.0.0.1:" + port;
        Seed();
        MapRoutes();
        listener = new HttpListener();
        listener.Prefixes.Add(BaseUrl + "/");
        listener.Start();
        Task.Run(Loop);
    }

    public void Stop()
    {
        try { listener?.Close(); } catch (ObjectDisposedException) { }
        listener = null;
    }

    // ----- state a test's own call may read or set -----

    public Account FindAccount(string name) =>
        string.IsNullOrEmpty(name) ? null : Accounts.FirstOrDefault(a => Eq(a.UserName, name) || Eq(a.Mobile, name) || Eq(a.Email, name));

    public string LastCode(string address) { lock (gate) return SentCodes.TryGetValue(address ?? "", out var c) ? c : null; }

    public void AuthoriseDevice(string user, string device) { lock (gate) FindAccount(user).Devices.Add(device ?? ""); }

    /// <summary>Marks a purchase (a car file or another customer's user version) paid.</summary>
    public void MarkPaid(string user, string itemId) { lock (gate) FindAccount(user).Paid.Add(itemId); }

    public void SetExpiry(string user, DateTime expireAt) { lock (gate) FindAccount(user).Balance["ExpireAt"] = expireAt; }

    // ----- HTTP -----

    async Task Loop()
    {
        while (listener != null)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
            _ = Task.Run(() => Serve(ctx));
        }
    }

    void Serve(HttpListenerContext ctx)
    {
        var rq = ctx.Request;
        var path = rq.Url.AbsolutePath.TrimEnd('/');
        byte[] bytes;
        try
        {
            if (path.StartsWith("/asset/photo/", StringComparison.OrdinalIgnoreCase))
            {
                var file = Path.Combine(dataDir, "photos", Path.GetFileName(path));
                ctx.Response.StatusCode = File.Exists(file) ? 200 : 404;
                bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                ctx.Response.ContentType = "image/png";
            }
            else if (seed["Links"].Any(l => Eq((string)l["Address"], path)))
            {
                // The settings' web pages (pay, help) are plain pages: nothing is charged and nothing is marked paid here.
                bytes = Encoding.UTF8.GetBytes("<html><body><h3>" + WebUtility.HtmlEncode(path + rq.Url.Query) + "</h3><p>Cloud stand-in page: nothing is charged here.</p></body></html>");
                ctx.Response.ContentType = "text/html; charset=utf-8";
            }
            else
            {
                var body = new MemoryStream();
                rq.InputStream.CopyTo(body);
                // An uploaded file (the log zip) comes as the raw body; it is kept as Base64 under "data".
                var upload = path.Equals("/asset/upload", StringComparison.OrdinalIgnoreCase);
                var req = new Req { Path = path, Query = HttpUtility.ParseQueryString(rq.Url.Query),
                    Body = upload ? new JObject { ["data"] = Convert.ToBase64String(body.ToArray()) } : Parse(Encoding.UTF8.GetString(body.ToArray())) ?? new JObject() };
                bytes = Encoding.UTF8.GetBytes(Handle(req, rq.Headers).ToString(Formatting.None));
                ctx.Response.ContentType = "application/json; charset=utf-8";
            }
        }
        catch (Exception ex) { bytes = Encoding.UTF8.GetBytes(Envelope(false, "500", ex.Message, null).ToString()); }
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    static JToken Parse(string s)
    {
        try { return string.IsNullOrWhiteSpace(s) ? null : JToken.Parse(s); } catch (JsonException) { return null; }
    }

    JObject Handle(Req req, NameValueCollection headers)
    {
        if (!routes.TryGetValue(req.Path, out var route)) return Envelope(false, "404", "no such endpoint: " + req.Path, null);
        lock (gate)
        {
            // The token comes as "Authorization: Bearer <jwt>" (any header carrying it is taken).
            foreach (string h in headers.AllKeys)
                if (Sessions.TryGetValue((headers[h] ?? "").Replace("Bearer ", "").Trim(), out var acc)) req.Acc = acc;
            if (route.auth && req.Acc == null) return Envelope(false, "15", "not signed in or the session has ended", null);
            try
            {
                var data = route.run(req);
                // The device base-info handler answers with the bare object.
                return req.Path.StartsWith("/ac/") ? (JObject)data : Envelope(true, "0", "success", data);
            }
            catch (Fail f) { return Envelope(false, f.Code, f.Message, null); }
        }
    }

    static JObject Envelope(bool ok, string code, string message, object data) => new JObject
    {
        ["success"] = ok, ["code"] = code, ["message"] = message,
        ["data"] = data == null ? JValue.CreateNull() : data as JToken ?? JToken.FromObject(data)
    };

    // ----- helpers -----

    void Add(bool auth, Func<Req, object> run, params string[] paths) { foreach (var p in paths) routes[p] = (auth, run); }

    static bool Eq(string a, string b) => a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>Case-insensitive property lookup over several names.</summary>
    public static JToken Get(JObject o, params string[] names) =>
        names.Select(n => o?.Property(n, StringComparison.OrdinalIgnoreCase)?.Value).FirstOrDefault(v => v != null && v.Type != JTokenType.Null);

    public static string Str(JObject o, params string[] names) =>
        Get(o, names) is JToken t ? (t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None).Trim('"')) : null; // dates as sent

    static decimal Num(JObject o, string name) =>
        decimal.TryParse(Str(o, name), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;

    /// <summary>One page {total,page,size,list}; page/size 0 ask for everything.</summary>
    static JObject Page(Req r, IEnumerable<JObject> items)
    {
        var all = items.ToList();
        int page = Math.Max(1, (int)Num(r.O, "page")), size = (int)Num(r.O, "size");
        if (size < 1) size = Math.Max(1, all.Count);
        return new JObject { ["total"] = all.Count, ["page"] = page, ["size"] = size, ["list"] = new JArray(all.Skip((page - 1) * size).Take(size)) };
    }

    /// <summary>True when the filter's value is unset (or 0) or equals the record's.</summary>
    static bool Match(JObject filter, JObject rec, string name, string recName = null) =>
        Str(filter, name) is not string f || f == "" || f == "0" || Eq(Str(rec, recName ?? name), f);

    static bool Key(JObject filter, JObject rec, params string[] fields) =>
        Str(filter, "key") is not string k || fields.Any(f => (Str(rec, f) ?? "").IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0);

    static string Md5(string s) => string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s ?? "")).Select(b => b.ToString("x2")));

    string No(string prefix) => prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + rnd.Next(1000, 9999);

    static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? ""));

    JToken Json(string file) =>
        JToken.Parse(File.ReadAllText(Path.Combine(dataDir, file)), new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });

    /// <summary>An HMAC-signed JWT whose claims are exactly Token, UserId and CustomerId.</summary>
    string NewToken(Account a)
    {
        string U(string s) => U2(Encoding.UTF8.GetBytes(s));
        string U2(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var claims = new JObject { ["Token"] = Guid.NewGuid().ToString("N"), ["UserId"] = a.UserId.ToString(), ["CustomerId"] = a.CustomerId.ToString() };
        var signed = U("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." + U(claims.ToString(Formatting.None));
        return signed + "." + U2(new HMACSHA256(signKey).ComputeHash(Encoding.ASCII.GetBytes(signed)));
    }
}
