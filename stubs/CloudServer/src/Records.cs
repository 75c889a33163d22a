/*
 * Stand-in for the product's cloud API, for tests and local runs: the car catalogue (filter tree,
 * paged list with photos, downloads behind device and purchase checks), cutters, prints (quota
 * and expiry checked), saved user data, shared user versions and photos, comments, nesting.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CloudServer;

public partial class CloudServer
{
    // ----- catalogue -----

    static readonly string[] LevelIds = { "CategoryId", "BrandId", "SerieId", "yearType", "modeId" }, LevelNames = { "CategoryName", "BrandName", "SerieName", "yearType", "modeName" };

    static JObject Node(JToken id, JToken name, JToken value) => new JObject { ["Id"] = id, ["Name"] = name, ["Value"] = value };

    /// <summary>The pickers' next level (category, brand, series, year, model) under the ids chosen.</summary>
    object Filter(Req r)
    {
        var q = r.Q();
        var view = Str(q, "View");
        bool Has(string n) => Str(q, n) is string s && s != "" && s != "0";
        int level = view == null ? (Has("SerieId") ? (Has("YearType") ? 4 : 3) : Has("BrandId") ? 2 : Has("CategoryId") ? 1 : 0)
            : int.Parse(view); // EnumCarDataType: Category, Brand, Series, Year, Model
        level = Math.Max(0, Math.Min(4, level));
        var asked = new[] { "CategoryId", "BrandId", "SerieId", "YearType" };
        return new JArray(cars.Where(c => Enumerable.Range(0, level).All(i => Match(q, c, asked[i], LevelIds[i])))
            .GroupBy(c => (string)c[LevelIds[level]]).Select(g => Node(g.Key, g.First()[LevelNames[level]], g.First()[LevelNames[level]])));
    }

    object CarList(Req r)
    {
        var q = r.Q();
        var hits = cars.Where(c => Match(q, c, "CategoryId") && Match(q, c, "BrandId") && Match(q, c, "SerieId") && Match(q, c, "YearType")
            && Match(q, c, "ModeId") && Match(q, c, "CarId", "fileid") && Key(q, c, "Name", "BrandName", "SerieName", "modeName")).ToList();
        var page = Page(r, hits.Select(c =>
        {
            var v = (JObject)c.DeepClone();
            v["FileName"] = v["pattern"];
            v["FileMD5"] = Md5(Pattern(c));
            v["thumbnail"] = v["ThumbnailUrl"] = c["photo"] == null ? null : BaseUrl + "/asset/photo/" + c["photo"];
            v.Remove("pattern"); v.Remove("photo");
            return v;
        }));
        page["photos"] = hits.Count(c => c["photo"] != null);
        return page;
    }

    string Pattern(JObject car) => File.ReadAllText(Path.Combine(dataDir, "patterns", (string)car["pattern"]));

    /// <summary>Pattern files for an authorised device; a priced file only once paid.</summary>
    object Download(Req r, IEnumerable<JObject> hits)
    {
        if (r.S("Device") is string d && !r.Acc.Devices.Contains(d)) throw new Fail("30", (string)seed["Login"]["ClientInfo"]["NoAuthMsg"]);
        var list = hits.ToList();
        if (list.Count == 0) throw new Fail("60", "no such file");
        var unpaid = list.FirstOrDefault(c => (decimal)c["price"] > 0 && !r.Acc.Paid.Contains((string)c["fileid"]));
        if (unpaid != null) throw new Fail("61", "payment required for " + unpaid["fileid"]);
        return new JArray(list.Select(c => Info(c["fileid"], c["Name"], Pattern(c))));
    }

    static JObject Info(JToken id, JToken name, string text) => new JObject { ["id"] = id, ["md5"] = Md5(text), ["data"] = B64(text), ["name"] = name };

    object Cutters(Req r)
    {
        var devs = (Get(r.O, "Devices") as JArray)?.Cast<JObject>().ToList() ?? new List<JObject>();
        return new JArray(cutters.Where(c => (bool)c["Enable"] && (devs.Count == 0 || devs.Any(d => Match(d, c, "pid") && Match(d, c, "vid")))).OrderBy(c => (int)c["sort"]));
    }

    JObject Cutter(Req r) => cutters.FirstOrDefault(c => Eq((string)c["pid"], r.S("pid")) && Eq((string)c["vid"], r.S("vid"))) ?? throw new Fail("62", "unknown cutter");

    // ----- records -----

    static JObject Kept(Req r) => new JObject { ["account"] = r.Acc.UserName, ["time"] = DateTime.Now, ["path"] = r.Path, ["body"] = r.Body.DeepClone() };

    static JObject Rec(List<JObject> list, string id) =>
        list.FirstOrDefault(p => Eq((string)p["id"], id) || Eq((string)p["no"], id)) ?? throw new Fail("60", "no such record: " + id);

    /// <summary>A record as lists show it: without its pattern data.</summary>
    static JObject View(JObject rec) { var v = (JObject)rec.DeepClone(); v.Remove("data"); return v; }

    static bool Filter(JObject q, JObject p) =>
        Key(q, p, "title", "no", "remark") && Match(q, p, "no") && InRange(new JObject { ["start"] = q["start"], ["end"] = q["end"] }, new JObject { ["CreationTime"] = p["creationTime"] });

    static JArray Nodes(List<JObject> list, List<string> codes) =>
        new JArray(list.Where(p => codes.Contains((string)p["no"]) || codes.Contains((string)p["id"])).Select(p => Node(p["id"], p["title"], p["md5"])));

    static JArray Files(List<JObject> list, List<string> ids) =>
        new JArray(list.Where(p => ids.Contains((string)p["id"])).Select(p => Info(p["id"], p["title"], Text((string)p["data"]))));

    /// <summary>Pattern text sent plain or base64-encoded.</summary>
    static string Text(string data)
    {
        try { var s = Encoding.UTF8.GetString(Convert.FromBase64String(data ?? "")); return s.Contains("PP") ? s : data; }
        catch (FormatException) { return data; }
    }

    /// <summary>A record of the request's own fields plus id, number, md5, owner and times.</summary>
    JObject NewRec(Req r, string prefix)
    {
        var rec = (JObject)r.O.DeepClone();
        foreach (var p in rec.Properties().Where(p => p.Value.Type == JTokenType.Null).ToList()) p.Remove();
        rec["id"] = Guid.NewGuid().ToString();
        rec["no"] = No(prefix);
        rec["md5"] = Md5(Text(Str(rec, "data")));
        rec["accountId"] = rec["memberId"] = r.Acc.UserId.ToString();
        rec["customerId"] = r.Acc.CustomerId.ToString();
        rec["customerName"] = r.Acc.Customer["name"];
        rec["account"] = r.Acc.UserName;
        rec["creationTime"] = rec["lastTime"] = DateTime.Now;
        rec["CanEdit"] = true;
        return rec;
    }

    void Quota(Account a, decimal area)
    {
        InForce(a);
        if (area > Num(a.Balance, "Area")) throw new Fail("17", "not enough area left");
    }

    JObject Print(Req r)
    {
        var area = Num(r.O, "area");
        Quota(r.Acc, area);
        var p = NewRec(r, "P");
        p["title"] = string.Join(" ", new[] { "brandName", "serieName", "modeName", "partname" }.Select(k => Str(p, k)).Where(s => s != null));
        p["areaText"] = area.ToString(CultureInfo.InvariantCulture);
        p["device"] = p["cutter"];
        p["statusName"] = "submitted";
        r.Acc.Prints.Add(p);
        Trans(r.Acc, 2, -area, -1, "print " + p["no"]);
        return p;
    }

    object Report(Req r)
    {
        var p = Rec(r.Acc.Prints, r.S("no"));
        p["len"] = Num(r.O, "length");
        p["statusName"] = "printed";
        return true;
    }

    object Archive(Req r, JObject old)
    {
        var rec = NewRec(r, "A");
        if (old != null)
        {
            foreach (var k in new[] { "id", "no", "creationTime" }) rec[k] = old[k];
            if (Str(rec, "data") == null) { rec["data"] = old["data"]; rec["md5"] = old["md5"]; }
            r.Acc.Archives.Remove(old);
        }
        rec["note"] = rec["remark"];
        r.Acc.Archives.Add(rec);
        return View(rec);
    }

    /// <summary>Removes saved designs by id; the reply is the last one removed.</summary>
    object RemoveArchives(Req r)
    {
        var gone = r.Acc.Archives.Where(a => r.List("ids").Contains((string)a["id"])).ToList();
        if (gone.Count == 0) throw new Fail("60", "nothing removed");
        r.Acc.Archives.RemoveAll(gone.Contains);
        return View(gone.Last());
    }

    // ----- shared user versions and photos -----

    /// <summary>modify changes one's own version (EvvenorId) or shares a saved design (archiveId);
    /// file shares a catalogue file; new shares the data sent.</summary>
    object Share(Req r, string how)
    {
        var mine = Shares.FirstOrDefault(s => (string)s["kind"] == "evvenor" && Eq((string)s["id"], r.S("EvvenorId")) && Eq((string)s["customerId"], r.Acc.CustomerId.ToString()));
        if (how == "modify" && mine != null)
        {
            foreach (var p in r.O.Properties().Where(p => p.Name != "id" && p.Value.Type != JTokenType.Null)) mine[p.Name] = p.Value;
            mine["md5"] = Md5(Text((string)mine["data"]));
            mine["lastTime"] = DateTime.Now;
            return View(mine);
        }
        var rec = NewRec(r, "U");
        var keys = new[] { "categoryId", "categoryName", "brandId", "brandName", "serieId", "serieName", "yearType", "modeId", "modeName", "area" };
        if (how == "modify")
        {
            var src = Rec(r.Acc.Archives, r.S("archiveId"));
            foreach (var k in keys.Concat(new[] { "title", "data", "md5" })) rec[k] = src[k];
        }
        else if (how == "file")
        {
            var car = cars.FirstOrDefault(c => Eq((string)c["fileid"], r.S("id"))) ?? throw new Fail("60", "no such file");
            foreach (var k in keys) rec[k] = Get(car, k);
            rec["title"] = car["Name"]; rec["data"] = B64(Pattern(car)); rec["md5"] = Md5(Pattern(car));
        }
        else if (Str(rec, "data") == null) throw new Fail("63", "no pattern data");
        rec["id"] = rec["ucarid"] = Guid.NewGuid().ToString();
        rec["kind"] = "evvenor";
        rec["fileMD5"] = rec["md5"];
        rec["uploader"] = r.Acc.UserName;
        rec["status"] = 0;
        Shares.Add(rec);
        return View(rec);
    }

    object Photo(Req r)
    {
        var rec = NewRec(r, "F");
        rec["kind"] = "photo";
        rec["photoId"] = rec["id"];
        rec["status"] = 0;
        Shares.Add(rec);
        return new JObject { ["id"] = rec["id"], ["creationTime"] = rec["creationTime"], ["lastTime"] = rec["lastTime"], ["tenantId"] = tenant["TenantId"] };
    }

    /// <summary>One's own items in any status and others' once online, filtered by the query's car fields.</summary>
    IEnumerable<JObject> Visible(Req r, string kind)
    {
        var q = r.Q();
        return Shares.Where(s => (string)s["kind"] == kind && (Eq((string)s["customerId"], r.Acc.CustomerId.ToString()) || (int)s["status"] == 3)
            && new[] { "categoryId", "brandId", "serieId", "yearType", "modeId" }.All(k => Match(q, s, k)) && Key(q, s, "title", "remark"));
    }

    /// <summary>Another customer's user version is a purchase: it downloads only once paid.</summary>
    object ShareFiles(Req r, IEnumerable<JObject> hits)
    {
        var list = hits.ToList();
        if (list.Count == 0) throw new Fail("60", "no such user version");
        var unpaid = list.FirstOrDefault(s => !Eq((string)s["customerId"], r.Acc.CustomerId.ToString()) && !r.Acc.Paid.Contains((string)s["id"]));
        if (unpaid != null) throw new Fail("61", "payment required for " + unpaid["id"]);
        return new JArray(list.Select(s => Info(s["id"], s["title"], Text((string)s["data"]))));
    }

    object Move(Req r, string kind, string op)
    {
        var (from, to) = Moves[op];
        var ids = r.List("ids");
        var hits = Shares.Where(s => (string)s["kind"] == kind && ids.Contains((string)s["id"]) && Eq((string)s["customerId"], r.Acc.CustomerId.ToString())).ToList();
        if (hits.Count == 0 || hits.Count < ids.Count) throw new Fail("60", "no such item");
        if (from >= 0 && hits.Any(s => (int)s["status"] != from)) throw new Fail("64", op + " does not apply in this status");
        foreach (var s in hits)
            if (to < 0) Shares.Remove(s); else s["status"] = to;
        return true;
    }

    // ----- comments -----

    object Comment(Req r, string kind)
    {
        var c = NewRec(r, "C");
        var target = kind == "print" ? "printid" : kind == "file" ? "fileid" : "evvenorId";
        c["commentId"] = c["id"];
        c.Remove("Type");
        c["kind"] = c["type"] = Array.IndexOf(new[] { "print", "file", "evvenor" }, kind) + 1;
        c["fileId"] = c["fileid"];
        c["ucarid"] = c["evvenorId"];
        c["sourceId"] = Str(c, target) ?? throw new Fail("65", "nothing to comment on");
        c["status"] = 0;
        c["isShow"] = true;
        c["timeStr"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        Comments.Add(c);
        return (string)c["id"];
    }

    static bool CommentFilter(JObject q, JObject c) => new[] { "fileId", "ucarid", "modeId", "commentId", "kind" }.All(k => Match(q, c, k));

    object CommentSearch(Req r)
    {
        var hits = Comments.Where(c => CommentFilter(r.Q(), c)).ToList();
        var page = Page(r, hits);
        page["AllCount"] = hits.Count;
        page["goods"] = hits.Count(c => (int?)c["grade"] >= 4);
        page["BadCount"] = hits.Count(c => (int?)c["grade"] <= 2);
        return page;
    }

    object CommentMove(Req r, string op)
    {
        var hits = Comments.Where(c => r.List("ids").Contains((string)c["id"])).ToList();
        foreach (var c in hits)
            if (op.EndsWith("delete")) Comments.Remove(c); else c["status"] = op == "audit" ? 1 : 0;
        return hits.Count > 0 ? "true" : "false";
    }

    // ----- nesting -----

    /// <summary>Lays the outlines' boxes in rows across the roll width; spends one nesting run.</summary>
    object Nest(Req r)
    {
        var a = r.Acc;
        InForce(a);
        if ((int)a.Balance["AlyTimes"] <= 0) throw new Fail("18", "no nesting runs left");
        var shapes = Shapes(Text(r.S("Data")));
        double width = (double)Num(r.O, "Width"), gap = (double)Num(r.O, "Gap"), x = 0, y = 0, row = 0, used = 0;
        if (shapes.Count == 0 || width <= 0) throw new Fail("66", "nothing to lay out");
        var placed = new List<List<(double X, double Y)>>();
        foreach (var s in shapes)
        {
            double minX = s.Min(p => p.X), minY = s.Min(p => p.Y), w = s.Max(p => p.X) - minX, h = s.Max(p => p.Y) - minY;
            if (w > width) throw new Fail("67", "an outline is wider than the roll");
            if (x + w > width) { x = 0; y += row + gap; row = 0; }
            placed.Add(s.Select(p => (p.X - minX + x, p.Y - minY + y)).ToList());
            x += w + gap; row = Math.Max(row, h); used += w * h;
        }
        a.Balance["AlyTimes"] = (int)a.Balance["AlyTimes"] - 1;
        var id = Guid.NewGuid().ToString();
        Tasks[id] = new JObject
        {
            ["Customer"] = a.CustomerId.ToString(),
            ["Progress"] = new JObject { ["Rate"] = 100, ["Message"] = "done", ["Success"] = true, ["Over"] = true },
            ["Result"] = new JObject { ["Len"] = y + row, ["Area"] = used, ["Data"] = Plot(placed) }
        };
        return id;
    }

    JObject NestTask(Req r) =>
        Tasks.TryGetValue(r.S("taskId", "Id") ?? "", out var t) && (string)t["Customer"] == r.Acc.CustomerId.ToString() ? t : throw new Fail("60", "no such task");

    /// <summary>Outlines of plot text: a segment starting "P1" opens one, "x,y" lines add points.</summary>
    static List<List<(double X, double Y)>> Shapes(string text)
    {
        var shapes = new List<List<(double X, double Y)>>();
        foreach (var seg in (text ?? "").Split(new[] { "PP1", "PP2" }, StringSplitOptions.None).Select(t => t.Trim()))
            if (seg.StartsWith("P1")) shapes.Add(new List<(double, double)>());
            else if (shapes.Count > 0)
                foreach (var p in seg.Split('\r', '\n').Select(l => l.Split(',')).Where(p => p.Length >= 2))
                    if (double.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var px) && double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var py))
                        shapes.Last().Add((px, py));
        return shapes.Where(s => s.Count > 0).ToList();
    }

    /// <summary>Plot text in the form the canvas reads (PltHelper3.GetGraphs).</summary>
    static string Plot(IEnumerable<List<(double X, double Y)>> shapes)
    {
        var sb = new StringBuilder("PPP00000001,NAME nest\r\n");
        foreach (var s in shapes)
            sb.Append("PP1P1)\r\nPP2 ").Append(string.Concat(s.Select(p => FormattableString.Invariant($"{p.X:0.##},{p.Y:0.##}\r\n")))).Append("PP2\r\n");
        return sb.ToString();
    }
}
