/*
 * Stand-in for the product's cloud API, for tests and local runs: the seed from the data folder
 * and the one routing table (path -> handler; auth = needs the sign-in token).
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CloudServer;

public partial class CloudServer
{
    JObject tenant, seed;
    List<JObject> coupons, cars, parts, cutters;
    /// <summary>Shared user versions (kind "evvenor") and photos (kind "photo"); comments; nesting tasks.</summary>
    public readonly List<JObject> Shares = new List<JObject>(), Comments = new List<JObject>();
    public readonly Dictionary<string, JObject> Tasks = new Dictionary<string, JObject>();

    /// <summary>Status flow of shares: 0 saved, 1 audited, 2 published, 3 online; -1 removed.</summary>
    static readonly Dictionary<string, (int from, int to)> Moves = new Dictionary<string, (int, int)>
    {
        ["audit"] = (0, 1), ["auditcancel"] = (1, 0), ["publish"] = (1, 2), ["publishcancel"] = (2, 1), ["online"] = (2, 3), ["offline"] = (3, 2),
        ["delete"] = (0, -1), ["auditdelete"] = (1, -1), ["publishdelete"] = (2, -1), ["remove"] = (-1, -1)
    };

    void Seed()
    {
        seed = (JObject)Json("tenant.json");
        tenant = (JObject)seed["Tenant"];
        coupons = seed["Coupons"].Cast<JObject>().ToList();
        var c = (JObject)Json("catalogue.json");
        cars = c["Cars"].Cast<JObject>().ToList();
        parts = c["Parts"].Cast<JObject>().ToList();
        cutters = c["Cutters"].Cast<JObject>().ToList();
        foreach (JObject a in Json("accounts.json"))
        {
            var acc = a.ToObject<Account>();
            acc.Transactions.Clear();
            acc.Balance["Area"] = 0m; // the area left is what the seeded transactions add up to
            foreach (JObject t in (JArray)a["Transactions"])
                Trans(acc, (int)t["Type"], (decimal)t["AreaChange"], (int)t["Style"], (string)t["descript"], (DateTime)t["CreationTime"]);
            Accounts.Add(acc);
        }
    }

    void MapRoutes()
    {
        const string U = "/api/user/", S = "/api/sale/", B = "/api/basic/", C = "/api/car/", A = "/api/aly/task/";
        // sign-in, codes, registration
        Add(false, Login, U + "account/login", U + "account/LoginV2");
        Add(false, DeviceCode, U + "account/udrequestemail");
        Add(false, SendCode, "/api/plugin/captcha/sms", "/api/plugin/captcha/email");
        Add(false, r => FindAccount(r.S("mobile", "email")) != null, U + "account/isexist");
        Add(false, Register, U + "account/regist");
        Add(false, ResetPassword, U + "account/findpwd");
        Add(true, r => { Pushes.Add(Kept(r)); return "sent"; }, "/api/plugin/wechat/push");
        // regions, tenant, settings, app
        Add(false, r => seed["Countries"], B + "country/data");
        Add(false, r => Areas(null, 1), B + "area/getprovince");
        Add(false, r => Areas(r.S("parent"), 0), B + "area/getcity", B + "area/getcounty");
        Add(false, r => tenant, B + "tenant/info");
        Add(false, r => new JObject { ["Configure"] = Cfg(r), ["Links"] = seed["Links"] }, "/api/Business/SettingLoad");
        Add(false, Cfg, "/api/Business/ConfigureInfo");
        Add(true, SaveCfg, "/api/Business/ConfigureSave");
        Add(false, r => seed["App"], B + "app/detail");
        Add(false, r => new JObject { ["Culture"] = "en", ["BrandCode"] = seed["App"]["code"], ["Version"] = seed["App"]["version"], ["Tenant"] = tenant["TenantId"] }, "/ac/Handler/appBaseInfoHandler");
        Add(true, r => seed["Modules"], B + "common/resource");
        Add(true, r => new JObject { ["Name"] = r.Acc.Customer["name"], ["CompanyId"] = r.Acc.CustomerId.ToString() }, B + "common/customer");
        Add(true, r => { Logs.Add(Kept(r)); return true; }, B + "log/save");
        Add(true, r => { Uploads[r.S("name") ?? throw new Fail("40", "no name")] = Convert.FromBase64String(r.S("data")); return r.S("name"); }, "/asset/upload");
        // customer, balance, transactions, coupons
        Add(true, CustomerDetail, U + "customer/detail");
        Add(true, Resource, U + "customer/download");
        Add(true, r => BalanceView(r.Acc), "/api/financial/balance/detail");
        Add(true, r => Page(r, r.Acc.Transactions.Where(t => InRange(r.Q(), t)).OrderByDescending(t => (DateTime)t["CreationTime"])), "/api/financial/transaction/view");
        Add(false, r => (int)Usable(r.S("no"), null)["Area"], "/api/business/coupon/check");
        Add(true, r => Coupon(r.S("no")) is JObject c && Eq(Str(c, "UsedBy"), r.Acc.CustomerId.ToString()), "/api/business/coupon/customerused");
        Add(true, r => UseCoupon(r.Acc, Usable(r.S("No"), r.S("Secret") ?? "")), S + "recharge/coupon");
        // car catalogue, parts, cutters
        Add(false, Filter, C + "file/filter");
        Add(false, CarList, C + "file/filemodesv2", C + "open/categorymodeasset");
        Add(false, r => new JArray(cars.Where(c => r.List("").Contains((string)c["fileid"])).Select(c => Node(c["fileid"], c["Name"], Md5(Pattern(c))))), C + "file/asset");
        Add(true, r => Download(r, cars.Where(c => r.List("").Contains(Md5(Pattern(c))))), C + "file/assetbydevice");
        Add(true, r => Download(r, cars.Where(c => r.List("").Contains((string)c["fileid"]))), C + "file/downloadv2", C + "file/downloadv3");
        // Registers the searched hash with the account; it authorises nothing.
        Add(true, r => { Pushes.Add(Kept(r)); return true; }, C + "file/adddevice");
        Add(false, r => Page(r, parts.Where(p => Key(r.Q(), p, "name", "code") && Match(r.Q(), p, "category") && Match(r.Q(), p, "culture"))), C + "part/paging");
        Add(false, Cutters, C + "cutter/query");
        // print
        Add(true, r => { Quota(r.Acc, Num(r.O, "area")); return true; }, S + "print/check");
        Add(true, r => (string)Print(r)["no"], S + "print/submit");
        Add(true, r => { var p = Print(r); return new JObject { ["No"] = p["no"], ["Instruct"] = p["instruct"] }; }, S + "print/submitv3");
        Add(true, Report, S + "print/report");
        Add(true, r => Info(Guid.NewGuid().ToString(), Cutter(r)["Title"], Text(r.S("data"))), S + "print/refactor");
        Add(true, r => Page(r, r.Acc.Prints.Where(p => Filter(r.Q(), p)).Select(View)), S + "print/view");
        Add(true, r => View(Rec(r.Acc.Prints, r.S("PrintLogId"))), S + "print/detail");
        Add(true, r => Nodes(r.Acc.Prints, r.List("codeArray")), S + "print/asset");
        Add(true, r => Files(r.Acc.Prints, r.List("ids")), S + "print/download");
        // saved user data
        Add(true, r => Page(r, r.Acc.Archives.Where(p => Filter(r.Q(), p)).Select(View)), S + "archive/view");
        Add(true, r => Archive(r, null), S + "archive/add");
        Add(true, r => Archive(r, Rec(r.Acc.Archives, r.S("id"))), S + "archive/modify");
        Add(true, r => Nodes(r.Acc.Archives, r.List("codeArray")), S + "archive/asset");
        Add(true, r => Files(r.Acc.Archives, r.List("ids")), S + "archive/download");
        Add(true, RemoveArchives, S + "archive/remove");
        // shared user versions and photos
        Add(true, r => Share(r, "file"), S + "evvenor/file");
        Add(true, r => Share(r, "new"), S + "evvenor/savenew");
        Add(true, r => Share(r, "modify"), S + "evvenor/modify", S + "evvenor/archive");
        Add(true, r => new JArray(Visible(r, "evvenor").Select(View)), S + "evvenor/searchv2");
        Add(true, r => ShareFiles(r, Visible(r, "evvenor").Where(s => r.List("").Contains((string)s["md5"]))), S + "evvenor/downloadv2");
        Add(true, r => ShareFiles(r, Visible(r, "evvenor").Where(s => r.List("").Contains((string)s["id"]))), S + "evvenor/downloadv3");
        Add(true, Photo, S + "photo/add");
        Add(true, r => Page(r, Visible(r, "photo").Select(View)), S + "photo/search");
        Add(true, r => new JObject { ["data"] = new JArray(Visible(r, "photo").Where(s => r.List("Ids").Contains((string)s["id"])).Select(s => new JObject { ["id"] = s["id"], ["data"] = s["data"], ["md5"] = s["md5"] })) }, S + "photo/download2");
        foreach (var op in Moves.Keys)
        {
            if (op != "remove") Add(true, r => Move(r, "evvenor", op), S + "evvenor/" + op);
            Add(true, r => Move(r, "photo", op), S + "photo/" + op);
        }
        // comments
        foreach (var kind in new[] { "print", "file", "evvenor" }) Add(true, r => Comment(r, kind), S + "comment/" + kind);
        Add(true, r => Page(r, Comments.Where(c => CommentFilter(r.Q(), c))), S + "comment/filesearch");
        Add(true, CommentSearch, S + "comment/search");
        foreach (var op in new[] { "audit", "auditcancel", "auditdelete", "delete" }) Add(true, r => CommentMove(r, op), S + "comment/" + op);
        // nesting
        Add(true, Nest, A + "submit");
        Add(true, r => NestTask(r)["Progress"], A + "progress");
        Add(true, r => NestTask(r)["Result"], A + "result");
        Add(true, r => NestTask(r)["Result"]["Data"], A + "download");
        Add(true, r => { NestTask(r)["Local"] = r.S("Data"); return true; }, A + "localresult");
    }
}
