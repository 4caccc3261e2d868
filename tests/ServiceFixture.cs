using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ApplicationWebservice;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories;
using Xunit;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.Tests
{
    /// <summary>
    /// Runs the web service's stand-in in-process on a free loopback port, with its data.xml.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const string XmlNamespace = "http://tempuri.org/";
        readonly ApplicationWebserviceServer server;

        public ServiceFixture()
        {
            Url = $"http://{IPAddress.Loopback}:{FreePort()}/ApplicationWebservice.svc/";
            server = new ApplicationWebserviceServer(Url, Path.Combine(AppContext.BaseDirectory, "data.xml"));
            server.Start();
        }

        public string Url { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    /// <summary>
    /// Base of the tests: the repositories joined to the stand-in, as a caller joins them.
    /// </summary>
    [Collection("Service")]
    public abstract class ServiceTests
    {
        protected static readonly CancellationToken Token = CancellationToken.None;
        protected readonly string Url;
        protected readonly UserWebRepository Users;

        protected ServiceTests(ServiceFixture service)
        {
            Url = service.Url;
            Users = new UserWebRepository(Url, ServiceFixture.XmlNamespace);
        }

        /// <summary>
        /// Signs in with the password and returns the user filled by LoginDetail.
        /// </summary>
        protected async Task<User> SignIn(string userName, string password)
        {
            var login = await Users.Login(userName, password, "tests", false, Token);
            return await Users.LoginDetail(new User { IdLogin = login.IdLogin }, true, Token);
        }

        /// <summary>
        /// Registers a new user of its own, so that a test may change it, and returns its user name.
        /// </summary>
        protected async Task<string> RegisterNewUser(string password)
        {
            var userName = "user-" + Guid.NewGuid().ToString("N");
            await Users.NewRegistration("New User", userName, userName + "@example.com", password, "+420 600 000 000", null, Token);
            return userName;
        }
    }
}
