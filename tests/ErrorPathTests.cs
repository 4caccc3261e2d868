using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Managers;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories;
using Skeleton.Mobile.Framework.Data.Soap;
using Xunit;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.Tests
{
    /// <summary>
    /// The error paths and rules that the jobs rest on.
    /// </summary>
    public class ErrorPathTests : ServiceTests
    {
        public ErrorPathTests(ServiceFixture service) : base(service) { }

        [Fact]
        public async Task SignInFaultsBecomeTheResxTexts()
        {
            // Four different failures are checked: a wrong password, a random persistent id that
            // the service never issued, and a blocked account signing in by password and by
            // external login.
            var wrongPassword = await Assert.ThrowsAsync<ValidationException>(() => Users.Login("jnovak", "wrong", "tests", false, Token));
            var unknownPersistent = await Assert.ThrowsAsync<ValidationException>(() => Users.Login(Guid.NewGuid(), "tests", Token));
            var blocked = await Assert.ThrowsAsync<ValidationException>(() => Users.Login("kdvorak", "Blok789", "tests", false, Token));
            var blockedExternal = await Assert.ThrowsAsync<ValidationException>(() => Users.LoginExternal("fb-1003", "FACEBOOK", "tests", null, false, Token));

            // A wrong password and an unknown persistent login give the same text, so a caller
            // cannot tell these two cases apart from the message.
            Assert.Equal("Invalid user name or password.", wrongPassword.Message);
            Assert.Equal("Invalid user name or password.", unknownPersistent.Message);
            Assert.Equal("The user account is blocked.", blocked.Message);
            Assert.Equal("The user account is blocked.", blockedExternal.Message);
        }

        [Fact]
        public async Task ValidationMessagesAreThrown()
        {
            // The test registers a user of its own so that the failed edits below never touch the
            // seeded accounts that other tests read.
            var user = await SignIn(await RegisterNewUser("Mine123"), "Mine123");

            // The requested user name belongs to a seeded account, and the expected message quotes
            // that name back.
            var takenName = await Assert.ThrowsAsync<ValidationException>(() => Users.EditUser("Someone", "psvoboda", "x@example.com", null, user.IdLogin, Token));
            var wrongOldPassword = await Assert.ThrowsAsync<ValidationException>(() => Users.ChangePassword("New123", "NotMine", user.IdLogin, Token));
            var unknownAccount = await Assert.ThrowsAsync<ValidationException>(() => Users.ResetPassword("nobody@example.com", "nobody", null, Token));
            var takenRegistration = await Assert.ThrowsAsync<ValidationException>(() => Users.NewRegistration("Jan", "jnovak", "j@example.com", "x", null, null, Token));

            Assert.Equal("The user name psvoboda is taken.", takenName.Message);
            Assert.Equal("The old password is wrong.", wrongOldPassword.Message);
            Assert.Equal("No account has this e-mail and user name.", unknownAccount.Message);
            Assert.Equal("The user name jnovak is taken.", takenRegistration.Message);
            // After the rejected edit the display name is still the one RegisterNewUser gave,
            // which shows that a failed EditUser leaves the profile as it was.
            Assert.Equal("New User", (await Users.LoginDetail(user, true, Token)).UserDisplayName);
        }

        [Fact]
        public async Task ServiceFaultIsThrownWithItsText()
        {
            // Assert.ThrowsAsync<Exception> requires exactly Exception and not a subclass, so this
            // also proves that a plain service fault is not turned into a ValidationException.
            var fault = await Assert.ThrowsAsync<Exception>(() => new DocumentsWebRepository<User>(Url, ServiceFixture.XmlNamespace).GetDocument(99, null, null, null, Token));

            Assert.Equal("Document 99 does not exist.", fault.Message);
        }

        [Fact]
        public async Task CheckedLoginFailsWithoutALiveUser()
        {
            var documents = new DocumentsWebRepository<User>(Url, ServiceFixture.XmlNamespace);
            // The static state may still hold a user from another test, so it is cleared here so
            // that the check below sees nobody signed in.
            LoginAssistant<User>.CurrentUser = null;
            LoginAssistant<User>.UserWebRepository = null;

            // CheckAndRefreshLogin returns its failure as a value instead of throwing, and the
            // assertions then inspect that value.
            var notSignedIn = await LoginAssistant<User>.CheckAndRefreshLogin(Token);

            Assert.IsType<ValidationException>(notSignedIn);
            Assert.Equal("No user is signed in.", notSignedIn.Message);

            var user = await SignIn("psvoboda", "Tajne456");
            LoginAssistant<User>.CurrentUser = user;
            LoginAssistant<User>.UserWebRepository = Users;
            // The login is ended on the service while LoginAssistant still holds the user, so the
            // next check finds a dead login and returns a non-null failure.
            await Users.Logout(user.IdLogin, Token);

            Assert.NotNull(await LoginAssistant<User>.CheckAndRefreshLogin(Token));
            await Assert.ThrowsAnyAsync<Exception>(() => documents.GetDocument(1, null, null, null, user.IdLogin, Token));
        }

        [Fact]
        public async Task DownloadListAllKeepsToItsLimitAndFilter()
        {
            var lists = new ListWebRepository(Url, ServiceFixture.XmlNamespace);

            // Guid.Empty stands for no login here. A limit of 2 gives the first two countries.
            // Filtering by "Republic" matches two entries. With both set, the limit of 1 cuts the
            // filtered pair down to its first entry.
            var limited = await lists.DownloadListAll("Country", Guid.Empty, Token, limit: 2);
            var filtered = await lists.DownloadListAll("Country", Guid.Empty, Token, displayName: "Republic");
            var both = await lists.DownloadListAll("Country", Guid.Empty, Token, limit: 1, displayName: "Republic");

            Assert.Equal(new[] { "CZ", "SK" }, limited.Select(e => e.ID));
            Assert.Equal(new[] { "CZ", "SK" }, filtered.Select(e => e.ID));
            Assert.Equal(new[] { "CZ" }, both.Select(e => e.ID));
        }

        [Fact]
        public async Task TransportFailureAndCancellationAreThrown()
        {
            // FreePort releases the port it found, so nothing listens at this address and the
            // connection attempt fails with HttpRequestException.
            var nowhere = new UserWebRepository($"http://{IPAddress.Loopback}:{ServiceFixture.FreePort()}/ApplicationWebservice.svc/", ServiceFixture.XmlNamespace);

            await Assert.ThrowsAsync<HttpRequestException>(() => nowhere.Login("jnovak", "Heslo123", "tests", false, Token));
            // The token is already cancelled. ThrowsAnyAsync also accepts derived types such as
            // TaskCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Users.Login("jnovak", "Heslo123", "tests", false, new CancellationToken(true)));
        }
    }
}
