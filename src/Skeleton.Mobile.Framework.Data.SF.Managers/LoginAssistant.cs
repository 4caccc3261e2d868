using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.Localization;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories;
using Skeleton.Mobile.Framework.Data.Soap;

namespace Skeleton.Mobile.Framework.Data.SF.Managers
{
    /// <summary>
    /// Holds the signed-in user and the repository that keeps its login alive.
    /// </summary>
    public static class LoginAssistant<TUser> where TUser : User
    {
        /// <summary>
        /// The signed-in user, set by the app after sign-in; null when nobody is signed in.
        /// </summary>
        public static TUser CurrentUser { get; set; }

        public static IUserWebRepository UserWebRepository { get; set; }

        /// <summary>
        /// Refreshes the login of the current user and reloads its details onto it; returns the
        /// error of either call, a ValidationException when nobody is signed in, or null.
        /// </summary>
        public static async Task<Exception> CheckAndRefreshLogin(CancellationToken token)
        {
            var user = CurrentUser;
            if (user == null)
                return new ValidationException("Login_NotLoggedIn".LocalizeDataResx());

            try
            {
                await UserWebRepository.RefreshLogin(user.IdLogin, token);
                await UserWebRepository.LoginDetail(user, false, token);
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
