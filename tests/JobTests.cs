using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Managers;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories;
using Skeleton.Mobile.Framework.Data.Soap;
using Xunit;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.Tests
{
    /// <summary>
    /// One test a job of the repositories, against the stand-in.
    /// </summary>
    public class JobTests : ServiceTests
    {
        public JobTests(ServiceFixture service) : base(service) { }

        [Fact]
        public async Task SignInByPassword()
        {
            var login = await Users.Login("jnovak", "Heslo123", "tests", false, Token);

            // A login made with the persistent flag false gets a session id but an empty
            // persistent id.
            Assert.NotEqual(Guid.Empty, login.IdLogin);
            Assert.Equal(Guid.Empty, login.IdLoginPersistent);
        }

        [Fact]
        public async Task SignInByPersistentLogin()
        {
            // With the persistent flag true, the login also returns IdLoginPersistent, which the
            // next call exchanges for a new session.
            var first = await Users.Login("psvoboda", "Tajne456", "tests", true, Token);

            var login = await Users.Login(first.IdLoginPersistent, "tests", Token);

            // Exchanging the persistent id creates a fresh session id for the same account, which
            // the user name read through LoginDetail confirms.
            Assert.NotEqual(first.IdLogin, login.IdLogin);
            Assert.Equal("psvoboda", (await Users.LoginDetail(new User { IdLogin = login.IdLogin }, true, Token)).Username);
        }

        [Fact]
        public async Task SignInByExternalAccount()
        {
            // The external id and provider together pick out a seeded account, so only LoginDetail
            // reveals which user signed in.
            var login = await Users.LoginExternal("fb-1001", "FACEBOOK", "tests", null, false, Token);

            Assert.Equal("jnovak", (await Users.LoginDetail(new User { IdLogin = login.IdLogin }, true, Token)).Username);
        }

        [Fact]
        public async Task LoginDetailFillsTheUser()
        {
            var login = await Users.Login("jnovak", "Heslo123", "tests", false, Token);
            // Only IdLogin is set, and LoginDetail must fill in every other field from the
            // service.
            var user = new User { IdLogin = login.IdLogin };

            var detail = await Users.LoginDetail(user, true, Token);

            // Assert.Same shows that LoginDetail returns the instance it was given and fills it in
            // place, so callers may keep their own reference.
            Assert.Same(user, detail);
            Assert.Equal(1, user.ID);
            Assert.Equal("jnovak", user.Username);
            Assert.Equal("Jan Novák", user.UserDisplayName);
            Assert.Equal("jan.novak@example.com", user.Email);
            // Roles come back in the service's order, written here as id:name pairs.
            Assert.Equal(new[] { "ADMIN:Administrator", "USER:User" }, user.Roles.Select(r => r.ID + ":" + r.DisplayName));
            // The logout time is expected to lie about twenty minutes after the login date, and
            // the 19.9 to 20.1 range allows for small rounding.
            Assert.InRange((user.DateLogout.Value - user.Date).TotalMinutes, 19.9, 20.1);
        }

        [Fact]
        public async Task EditUserSavesTheProfile()
        {
            var user = await SignIn(await RegisterNewUser("Start123"), "Start123");
            // The "N" format writes the Guid as 32 hex digits without hyphens, so the new name
            // cannot clash with a taken one.
            var newName = "edited-" + Guid.NewGuid().ToString("N");

            await Users.EditUser("Edited User", newName, "edited@example.com", "+420 600 999 999", user.IdLogin, Token);

            // The profile is read again from the service, which overwrites the fields of user, so
            // the assertion checks what the service stored.
            await Users.LoginDetail(user, true, Token);
            Assert.Equal(("Edited User", newName, "edited@example.com"), (user.UserDisplayName, user.Username, user.Email));
        }

        [Fact]
        public async Task LogoutEndsTheLogin()
        {
            var user = await SignIn("psvoboda", "Tajne456");

            await Users.Logout(user.IdLogin, Token);

            await Assert.ThrowsAnyAsync<Exception>(() => Users.LoginDetail(user, true, Token));
        }

        [Fact]
        public async Task RefreshLoginMovesTheLogoutTime()
        {
            var user = await SignIn("psvoboda", "Tajne456");
            var dateLogout = user.DateLogout;
            // The 50 ms pause lets the refreshed logout time be strictly later; without it, both
            // times could be equal and the comparison would fail.
            await Task.Delay(50);

            await Users.RefreshLogin(user.IdLogin, Token);

            await Users.LoginDetail(user, true, Token);
            Assert.True(user.DateLogout > dateLogout);
        }

        [Fact]
        public async Task ChangePasswordTakesTheNewOne()
        {
            var userName = await RegisterNewUser("Old123");
            var user = await SignIn(userName, "Old123");

            await Users.ChangePassword("New456", "Old123", user.IdLogin, Token);

            Assert.NotEqual(Guid.Empty, (await Users.Login(userName, "New456", "tests", false, Token)).IdLogin);
            // The old password must now be refused, and the service reports this as a validation
            // failure.
            await Assert.ThrowsAsync<ValidationException>(() => Users.Login(userName, "Old123", "tests", false, Token));
        }

        [Fact]
        public async Task ResetPasswordOfAKnownAccount()
        {
            // Record.ExceptionAsync returns null when the call does not throw, so success here
            // only means that no fault came back.
            var error = await Record.ExceptionAsync(() => Users.ResetPassword("petra.svobodova@example.com", "psvoboda", "hash", Token));

            Assert.Null(error);
        }

        [Fact]
        public async Task NewRegistrationWithAPassword()
        {
            var userName = "user-" + Guid.NewGuid().ToString("N");

            // The returned id must equal the ID that LoginDetail reports after signing in with the
            // new password.
            var id = await Users.NewRegistration("Registered User", userName, userName + "@example.com", "Pass123", "+420 600 000 001", "hash", Token);

            Assert.Equal(id, (await SignIn(userName, "Pass123")).ID);
        }

        [Fact]
        public async Task NewRegistrationWithAnExternalLogin()
        {
            var userName = "user-" + Guid.NewGuid().ToString("N");

            // This overload registers with a provider and an external id and takes no password, so
            // the account can only be reached through LoginExternal.
            var id = await Users.NewRegistration("External User", userName, "GOOGLE", "g-" + userName, userName + "@example.com", "+420 600 000 002", "hash", Token);

            var login = await Users.LoginExternal("g-" + userName, "GOOGLE", "tests", "hash", false, Token);
            Assert.Equal(id, (await Users.LoginDetail(new User { IdLogin = login.IdLogin }, true, Token)).ID);
        }

        [Fact]
        public async Task DownloadActionsAllowedToTheUser()
        {
            var user = await SignIn("psvoboda", "Tajne456");

            // Only the first two arguments are null, and the result lists just the one action that
            // this user is allowed for "Country".
            var actions = await new ActionWebRepository(Url, ServiceFixture.XmlNamespace).DownloadActions(null, null, "Country", user.IdLogin, Token);

            Assert.Equal(new[] { "Country_View:View the countries" }, actions.Select(a => a.ID + ":" + a.DisplayName));
        }

        [Fact]
        public async Task GetDocumentWithACheckedLogin()
        {
            var user = await SignIn("jnovak", "Heslo123");
            // GetDocument with a login checks and refreshes that login through LoginAssistant's
            // static user and repository, so both are set here.
            LoginAssistant<User>.CurrentUser = user;
            LoginAssistant<User>.UserWebRepository = Users;
            var dateLogout = user.DateLogout.Value.ToUniversalTime();
            await Task.Delay(50);

            var document = await new DocumentsWebRepository<User>(Url, ServiceFixture.XmlNamespace).GetDocument(1, null, null, null, user.IdLogin, Token);

            Assert.Equal("Hello from the application's document store.", Encoding.UTF8.GetString(document.Content));
            // The logout time held by the user moved forward, which shows that fetching the
            // document refreshed the login in place.
            Assert.True(user.DateLogout.Value.ToUniversalTime() > dateLogout);
        }

        [Fact]
        public async Task GetDocumentWithoutALogin()
        {
            // This overload takes no login. The three middle arguments are passed as given, and
            // the test only pins the 70-byte length of the content.
            var document = await new DocumentsWebRepository<User>(Url, ServiceFixture.XmlNamespace).GetDocument(2, 100, 100, "gray", Token);

            Assert.Equal(70, document.Content.Length);
        }

        [Fact]
        public async Task DownloadListAll()
        {
            var user = await SignIn("psvoboda", "Tajne456");

            var entries = await new ListWebRepository(Url, ServiceFixture.XmlNamespace).DownloadListAll("Country", user.IdLogin, Token);

            // All four entries come back in stored order, including the inactive last one, so
            // callers must filter on IsActive themselves.
            Assert.Equal(new[] { "CZ", "SK", "AT", "DE" }, entries.Select(e => e.ID));
            Assert.Equal(("Czech Republic", "Country_CZ", "Home", true), (entries[0].DisplayName, entries[0].ResourceKey, entries[0].Note, entries[0].IsActive));
            Assert.False(entries[3].IsActive);
        }

        [Fact]
        public async Task GetPublicSettings()
        {
            var user = await SignIn("psvoboda", "Tajne456");

            var settings = await new SettingsWebRepository(Url, ServiceFixture.XmlNamespace).GetSettings(user.IdLogin, Token);

            // The settings come in stored order, and Value is returned as text even though the
            // setting type is Int.
            Assert.Equal(new[] { "SupportEmail", "PageSize" }, settings.Select(s => s.ID));
            Assert.Equal(("Core", "Int", "Page size", "Entries on one page", "20"), (settings[1].ID_Module, settings[1].ID_SettingsType, settings[1].DisplayName, settings[1].Description, settings[1].Value));
        }
    }
}
