/*
 * Stand-in for the product's cloud API, for tests and local runs: the account side. Sign-in with
 * device authorisation (an unknown device needs the code sent to the account's e-mail or phone),
 * verification codes, registration, password reset, regions, settings, customer, balance (expiry),
 * coupons.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;

namespace CloudServer;

public partial class CloudServer
{
    object Login(Req r)
    {
        var a = FindAccount(r.S("userName")) ?? throw new Fail("20", "no such account");
        if (a.Password != r.S("Password")) throw new Fail("21", "wrong password");
        var device = r.S("Identifier", "Md5Identifier", "Device") ?? "";
        if (!a.Devices.Contains(device))
        {
            // The code e-mailed for the account lets this device in and authorises it.
            if (a.DeviceCode == null || r.S("checkCode") != a.DeviceCode) throw new Fail("30", (string)seed["Login"]["ClientInfo"]["NoAuthMsg"]);
            a.Devices.Add(device);
            a.DeviceCode = null;
        }
        var token = NewToken(a);
        Sessions[token] = a;
        var reply = (JObject)seed["Login"].DeepClone();
        reply["UserId"] = a.UserId.ToString();
        reply["usreName"] = a.UserName;
        reply["token"] = token;
        reply["MerchantId"] = tenant["TenantId"];
        reply["user"] = new JObject { ["Mobile"] = a.Mobile, ["Phone"] = a.Mobile, ["Email"] = a.Email, ["NickName"] = a.NickName, ["Sex"] = 0, ["AvatarImage"] = BaseUrl + "/asset/photo/avatar.png" };
        return reply;
    }

    object DeviceCode(Req r)
    {
        var a = FindAccount(r.S("UserName")) ?? throw new Fail("20", "no such account");
        if (a.Password != r.S("password")) throw new Fail("21", "wrong password");
        var to = string.IsNullOrEmpty(a.Email) ? a.Mobile : a.Email; // an account registered by phone gets it there
        Mail(to, a.DeviceCode = rnd.Next(100000, 999999).ToString());
        return to; // where the code went; the code itself only reaches the mailbox
    }

    object SendCode(Req r)
    {
        var to = r.S("To") ?? throw new Fail("40", "no address");
        Mail(to, rnd.Next(100000, 999999).ToString());
        return to;
    }

    /// <summary>"Sends" a code: kept for LastCode and shown on the console for runs by hand.</summary>
    void Mail(string to, string code)
    {
        SentCodes[to] = code;
        Console.WriteLine("code for " + to + ": " + code);
    }

    void TakeCode(string address, string code)
    {
        if (string.IsNullOrEmpty(address) || code == null || LastCode(address) != code) throw new Fail("41", "wrong verification code");
        SentCodes.Remove(address);
    }

    object Register(Req r)
    {
        if ((int)tenant["Regist"] == 1) throw new Fail("42", "registration is closed");
        string mobile = r.S("Mobile"), email = r.S("Email"), address = string.IsNullOrEmpty(email) ? mobile : email;
        if (FindAccount(mobile) != null || FindAccount(email) != null) throw new Fail("43", "account exists");
        if (string.IsNullOrEmpty(r.S("Password"))) throw new Fail("44", "no password");
        var coupon = string.IsNullOrEmpty(r.S("CouponCode")) ? null : Usable(r.S("CouponCode"), r.S("CouponSecret"));
        TakeCode(address, r.S("Code"));
        var a = new Account
        {
            UserName = address, Mobile = mobile, Email = email, Password = r.S("Password"), NickName = r.S("Name") ?? address,
            UserId = Guid.NewGuid(), CustomerId = Guid.NewGuid(),
            Customer = new JObject { ["name"] = r.S("CustomerName", "Name"), ["shopName"] = r.S("ShopName"), ["linkman"] = r.S("Linkman"), ["areaCode"] = r.S("AreaCode"), ["address"] = r.S("Address") },
            // A new account starts with nothing in force.
            Balance = new JObject { ["Name"] = "Basic", ["Area"] = 0m, ["Amount"] = 0, ["AlyTimes"] = 0, ["BeginAt"] = DateTime.Now, ["ExpireAt"] = DateTime.Now },
            // and with the tenant's settings.
            Configure = (JObject)seed["Configure"].DeepClone()
        };
        Accounts.Add(a);
        if (coupon != null) UseCoupon(a, coupon);
        return true;
    }

    object ResetPassword(Req r)
    {
        var address = string.IsNullOrEmpty(r.S("Email")) ? r.S("Mobile") : r.S("Email");
        var a = FindAccount(address) ?? throw new Fail("20", "no such account");
        if (string.IsNullOrEmpty(r.S("Password"))) throw new Fail("44", "no password");
        TakeCode(address, r.S("Code"));
        a.Password = r.S("Password");
        foreach (var k in Sessions.Where(s => s.Value == a).Select(s => s.Key).ToList()) Sessions.Remove(k);
        return true;
    }

    /// <summary>Provinces (level 1), or the children of an area.</summary>
    JArray Areas(string parent, int level) =>
        new JArray(seed["Areas"].Where(x => level == 1 ? (int)x["Level"] == 1 : Eq((string)x["Parent"], parent)));

    JObject Cfg(Req r) => r.Acc?.Configure ?? (JObject)seed["Configure"];

    /// <summary>Saves the signed-in customer's settings sent as JSON in the query's data field (or as the body).</summary>
    object SaveCfg(Req r)
    {
        var input = r.O.HasValues ? r.O : Parse(r.Query["data"]) as JObject ?? throw new Fail("40", "nothing to save");
        Cfg(r).Merge(input);
        return true;
    }

    object CustomerDetail(Req r)
    {
        var a = r.Acc;
        var c = (JObject)a.Customer.DeepClone();
        c["id"] = a.CustomerId.ToString();
        c["mobile"] = a.Mobile;
        c["email"] = a.Email;
        c["CoverImage"] = "/asset/photo/avatar.png";
        c["BaseDomain"] = BaseUrl;
        var b = BalanceView(a);
        foreach (var k in new[] { "IsExpire", "Balance", "Product", "AlyKind", "Recharge", "IsCampaign", "BeginAt", "ExpireAt" }) c[k] = b[k];
        c["Coin"] = b["AllCoins"];
        return c;
    }

    /// <summary>The first resource asked for (menu, material, video) as a download record.</summary>
    object Resource(Req r)
    {
        var kind = new[] { "menu", "material", "video" }.FirstOrDefault(k => r.S(k + "Download") is string v && v != "" && v != "false" && v != "0")
            ?? throw new Fail("40", "nothing asked for");
        var text = (string)seed["Resources"][kind];
        return new JObject { ["id"] = kind, ["name"] = kind + ".xml", ["md5"] = Md5(text), ["data"] = B64(text), ["bytes"] = Encoding.UTF8.GetByteCount(text).ToString() };
    }

    static bool Expired(Account a) => (DateTime)a.Balance["ExpireAt"] < DateTime.Now;

    /// <summary>Refuses spending once the balance has expired.</summary>
    static void InForce(Account a)
    {
        if (Expired(a)) throw new Fail("16", "the balance has expired");
    }

    JObject BalanceView(Account a)
    {
        var b = (JObject)a.Balance.DeepClone();
        b["IsExpire"] = Expired(a);
        b["AccountId"] = a.UserId.ToString();
        b["CustomerId"] = a.CustomerId.ToString();
        b["AllCoins"] = b["Balance"] = b["Amount"];
        b["AlyCoins"] = b["AlyTimes"];
        b["SumFreeCoins"] = 0;
        return b;
    }

    void Trans(Account a, int type, decimal area, int style, string text, DateTime? at = null)
    {
        var left = Num(a.Balance, "Area") + area;
        a.Balance["Area"] = left;
        a.Transactions.Add(new JObject
        {
            ["Exchange"] = No("T"), ["AccountId"] = a.UserId.ToString(), ["CustomerId"] = a.CustomerId.ToString(), ["Type"] = type, ["Style"] = style,
            ["AreaChange"] = area, ["Area"] = left, ["Amount"] = a.Balance["Amount"], ["descript"] = text, ["CreationTime"] = at ?? DateTime.Now
        });
    }

    static bool InRange(JObject q, JObject t) =>
        Key(q, t, "descript", "Exchange")
        && !(DateTime.TryParse(Str(q, "start"), out var s) && s.Year > 1 && (DateTime)t["CreationTime"] < s)
        && !(DateTime.TryParse(Str(q, "end"), out var e) && e.Year > 1 && (DateTime)t["CreationTime"] > e);

    JObject Coupon(string no) => coupons.FirstOrDefault(c => Eq((string)c["No"], no));

    /// <summary>An unused coupon; with a secret given, it must match.</summary>
    JObject Usable(string no, string secret)
    {
        var c = Coupon(no) ?? throw new Fail("50", "no such coupon");
        if (secret != null && (string)c["Secret"] != secret) throw new Fail("51", "wrong coupon secret");
        return c["UsedBy"] == null ? c : throw new Fail("52", "coupon already used");
    }

    /// <summary>A coupon adds area and extends the expiry by its days (from today once expired).</summary>
    string UseCoupon(Account a, JObject c)
    {
        c["UsedBy"] = a.CustomerId.ToString();
        a.Balance["ExpireAt"] = (Expired(a) ? DateTime.Now : (DateTime)a.Balance["ExpireAt"]).AddDays((int)c["Days"]);
        Trans(a, 1, (decimal)c["Area"], 1, "coupon " + c["No"]);
        return "+" + c["Area"] + " / " + c["Days"] + "d";
    }
}
