/*
 * Starts the cloud API stand-in (stubs/CloudServer) in-process on the port tests/App.config names
 * as ApiHost, once for all Business tests; they share the client's static session, so they run
 * in one collection. SignIn authorises this device for the account (a test's own setting) and
 * logs in through LoginBll as the program does.
 */
using System;
using Business;
using Business.Bll;
using Xunit;
using Cloud = CloudServer.CloudServer;

namespace Tests.Business
{
    public class CloudFixture : IDisposable
    {
        public Cloud Server { get; } = new Cloud();

        public CloudFixture() => Server.Start(new Uri(System.Configuration.ConfigurationManager.AppSettings["ApiHost"]).Port);

        public void Dispose() => Server.Stop();

        public void SignIn(string user = "demo", string password = "demo123")
        {
            Server.AuthoriseDevice(user, global::Business.AppContext.Identifier);
            var error = "";
            Assert.True(LoginBll.Instance.LoginWithUserNameAndPassword(user, password, ref error), error);
        }
    }

    [CollectionDefinition("cloud")]
    public class CloudCollection : ICollectionFixture<CloudFixture> { }
}
