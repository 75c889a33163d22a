// Auto layout (J24): the balance check before a layout. AutolayoutViewModel reads the balance reply
// through AccountInfoCache/AccountBll into BalanceEntity (both hold WPF members Mono cannot load)
// and refuses to nest while IsExpire is set; here the reply it reads, from the cloud stand-in.
using System;
using Business;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Business
{
    [Collection("cloud")]
    public class AutoLayoutBalanceTests
    {
        readonly CloudFixture f;
        public AutoLayoutBalanceTests(CloudFixture f) { this.f = f; f.SignIn(); }

        [Fact]
        public void J24_AutoLayout_BalanceReplyCarriesExpiry()
        {
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(-1));
            Assert.True((bool)Apis.GetAccountBalance.GetJson<JObject>(null).Data["IsExpire"]);
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            Assert.False((bool)Apis.GetAccountBalance.GetJson<JObject>(null).Data["IsExpire"]);
        }
    }
}
