/*
 * Contract of the account calls: each sign-in returns a LoginResult whose IdLogin the later calls
 * take, and LoginDetail turns that id into a full User. Calls that only report success return a
 * plain Task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories
{
    /// <summary>
    /// Sign-in, account and registration calls of the web service.
    /// </summary>
    public interface IUserWebRepository
    {
        Task<LoginResult> Login(string username, string password, string appSignature, bool isPersistent, CancellationToken token);
        /// <summary>
        /// Takes the IdLoginPersistent of an earlier LoginResult instead of a user name and
        /// password.
        /// </summary>
        Task<LoginResult> Login(Guid idLoginPersistent, string appSignature, CancellationToken token);
        Task<LoginResult> LoginExternal(string externalId, string idExternalApplicationLogin, string appSignature, string hash, bool isPersistant, CancellationToken token);
        Task<User> LoginDetail(User user, bool dateLogoutInUTC, CancellationToken token);
        Task EditUser(string displayName, string userName, string email, string phone, Guid idLogin, CancellationToken token);
        Task Logout(Guid idLogin, CancellationToken token);
        Task RefreshLogin(Guid idLogin, CancellationToken token);
        Task ChangePassword(string password, string passwordOld, Guid idLogin, CancellationToken token);
        Task ResetPassword(string email, string userName, string hash, CancellationToken token);
        Task<int?> NewRegistration(string displayName, string userName, string email, string password, string phone, string hash, CancellationToken token);
        /// <summary>
        /// Like the overload above, but it ties the account to an external application login
        /// instead of a password; both return the new user's id as an int?, which can be null.
        /// </summary>
        Task<int?> NewRegistration(string displayName, string userName, string idLoginExternalApplication, string externalId, string email, string phone, string hash, CancellationToken token);
    }
}
