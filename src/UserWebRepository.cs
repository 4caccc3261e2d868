/*
 * Client for the user and login SOAP operations of the IApplicationWebservice contract. Each
 * public method builds its own SoapManager from the base class's WebServiceURL and XmlNamespace
 * and sends one SOAP 1.1 request with the caller's cancellation token. It then turns the response
 * into a result or an exception. Login calls map two fixed server message texts to localized
 * ValidationExceptions, while edit and registration calls check the returned exception first and
 * the validation messages second. LoadLogin and LoadLoginDetail copy response models into
 * LoginResult and User.
 */
using Skeleton.Mobile.Framework.Data.Localization;
using Skeleton.Mobile.Framework.Data.Models;
using Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models;
using Skeleton.Mobile.Framework.Data.Soap;
using Skeleton.Mobile.Framework.Data.Soap.Models;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories
{
    public class UserWebRepository : SkeletonWebRepository, IUserWebRepository
    {
        /// <summary>
        /// Both values go to SkeletonWebRepository and are read back as WebServiceURL and
        /// XmlNamespace by every request below.
        /// </summary>
        public UserWebRepository(string webServiceURL, string xmlNamespace) : base(webServiceURL, xmlNamespace) { }

        #region Login

        /// <summary>
        /// Password login sends LoginNew with the credentials, the app signature and the persistent
        /// flag, and returns the new login IDs. On failure the exception message is tested in
        /// order: the first fixed text throws the localized Login_InvalidUserName, the second
        /// throws Login_AccountIsBlocked, and anything else throws what CheckWebServiceResult
        /// returns.
        /// </summary>
        public virtual async Task<LoginResult> Login(string username, string password, string appSignature, bool isPersistent, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginNewOutput>("LoginNew", new LoginNewInput
            {
                Username = username,
                Password = password,
                Browser = appSignature,
                IsPersistent = isPersistent
            }, token);

            // Success depends only on a non-null Result. The IDs inside may still be null, and
            // LoadLogin then leaves them at their defaults.
            if (result?.Result != null)
            {
                return LoadLogin(result.Result);
            }
            else if (result.Exception.Message.Contains("Neplatné uživatelské jméno nebo heslo"))
            {
                // Contains is a substring match, so extra wording around the server text still
                // maps here.
                throw new ValidationException("Login_InvalidUserName".LocalizeDataResx());
            }
            else if (result.Exception.Message.Contains("Uživatelský účet je zablokovaný"))
            {
                throw new ValidationException("Login_AccountIsBlocked".LocalizeDataResx());
            }
            else
            {
                throw Validations.CheckWebServiceResult(result.Exception);
            }
        }

        /// <summary>
        /// Persistent re-login sends the same LoginNew operation with the stored persistent login
        /// ID instead of credentials and with IsPersistent forced to true.
        /// </summary>
        public virtual async Task<LoginResult> Login(Guid idLoginPersistent, string appSignature, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginNewOutput>("LoginNew", new LoginNewInput
            {
                Browser = appSignature,
                ID_PersistentLogin = idLoginPersistent,
                IsPersistent = true
            }, token);

            // The success test and message texts match the other two login methods, so any change
            // to the texts must be made in all three.
            if (result?.Result != null)
            {
                return LoadLogin(result.Result);
            }
            else if (result.Exception.Message.Contains("Neplatné uživatelské jméno nebo heslo"))
            {
                throw new ValidationException("Login_InvalidUserName".LocalizeDataResx());
            }
            else if (result.Exception.Message.Contains("Uživatelský účet je zablokovaný"))
            {
                throw new ValidationException("Login_AccountIsBlocked".LocalizeDataResx());
            }
            else
            {
                throw Validations.CheckWebServiceResult(result.Exception);
            }
        }

        /// <summary>
        /// External login sends LoginNewExternal with the external ID, the external application
        /// login ID and a Hash. It reads the reply into LoginNewOutput so that LoadLogin can be
        /// reused.
        /// </summary>
        public virtual async Task<LoginResult> LoginExternal(string externalId, string idExternalApplicationLogin, string appSignature, string hash, bool isPersistant, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginNewOutput>("LoginNewExternal", new LoginNewExternalInput
            {
                Browser = appSignature,
                ExternalID = externalId,
                Hash = hash,
                ID_ExternalApplicationLogin = idExternalApplicationLogin,
                IsPersistent = isPersistant
            }, token);

            if (result?.Result != null)
            {
                return LoadLogin(result.Result);
            }
            else if (result.Exception.Message.Contains("Neplatné uživatelské jméno nebo heslo"))
            {
                throw new ValidationException("Login_InvalidUserName".LocalizeDataResx());
            }
            else if (result.Exception.Message.Contains("Uživatelský účet je zablokovaný"))
            {
                throw new ValidationException("Login_AccountIsBlocked".LocalizeDataResx());
            }
            else
            {
                throw Validations.CheckWebServiceResult(result.Exception);
            }
        }

        /// <summary>
        /// Fetches details for user.IdLogin and fills the same User instance. Here the exception is
        /// checked first: if CheckWebServiceResult returns an exception, it is thrown; a missing
        /// Result then gives null, and a present one gives the updated user.
        /// </summary>
        public virtual async Task<User> LoginDetail(User user, bool dateLogoutInUTC, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginDetailOutput>("LoginDetail", new LoginDetailInput
            {
                ID = user.IdLogin,
                IsUtc = dateLogoutInUTC
            }, token);

            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                if (result?.Result != null)
                {
                    // User is a reference type, so the caller's object is changed in place. If
                    // ID_User is absent, the user is returned unchanged.
                    LoadLoginDetail(ref user, result.Result);
                    return user;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the new display name, user name, email and phone for the login. Errors are checked
        /// in two stages: a returned exception is thrown first, and only then are the
        /// ValidationMessages turned into an exception. The method completes only when both stages
        /// yield null.
        /// </summary>
        public virtual async Task EditUser(string displayName, string userName, string email, string phone, Guid idLogin, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<UserEditLoginOutput>("UserEditLogin", new UserEditLoginInput
            {
                DisplayName = displayName,
                UserName = userName,
                ID_Login = idLogin,
                Email = email,
                Phone = phone
            }, token);

            // The null-conditional chain gives null messages instead of throwing when Result is
            // missing.
            var validationMessages = result?.Result?.ValidationMessages;

            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                // A server exception takes precedence, so validation messages are read only when
                // there is none.
                ex = Validations.CheckWebServiceResult(validationMessages);

                if (ex != null)
                {
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reply is awaited but not examined, so an error reported inside it is not raised
        /// here.
        /// </summary>
        public virtual async Task Logout(Guid idLogin, CancellationToken token)
        {
            await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginLogoutInput>("LoginLogout", new LoginLogoutInput()
            {
                ID_Login = idLogin
            }, token);
        }

        /// <summary>
        /// Like Logout, the reply is awaited but not examined.
        /// </summary>
        public virtual async Task RefreshLogin(Guid idLogin, CancellationToken token)
        {
            await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<LoginRefreshInput>("LoginRefresh", new LoginRefreshInput()
            {
                ID_Login = idLogin
            }, token);
        }

        /// <summary>
        /// Sends the new and old passwords through UserEditPassword, using the same two-stage check
        /// as EditUser.
        /// </summary>
        public virtual async Task ChangePassword(string password, string passwordOld, Guid idLogin, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<UserEditPasswordOutput>("UserEditPassword", new UserEditPasswordInput
            {
                ID_Login = idLogin,
                Password = password,
                PasswordOld = passwordOld
            }, token);

            var validationMessages = result?.Result?.ValidationMessages;

            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                ex = Validations.CheckWebServiceResult(validationMessages);

                if (ex != null)
                {
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests a password reset by email, user name and Hash. No login ID is sent, and errors
        /// follow the same two-stage check.
        /// </summary>
        public virtual async Task ResetPassword(string email, string userName, string hash, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<UserEditPasswordRequestOutput>("UserEditPasswordRequest", new UserEditPasswordRequestInput()
            {
                Email = email,
                Hash = hash,
                UserName = userName
            }, token);

            var validationMessages = result?.Result?.ValidationMessages;

            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                ex = Validations.CheckWebServiceResult(validationMessages);

                if (ex != null)
                {
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Registers a password account and returns the new ID once both checks pass. ID is
        /// nullable, so a result without one gives null.
        /// </summary>
        public virtual async Task<int?> NewRegistration(string displayName, string userName, string email, string password, string phone, string hash, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<UserNewRegistrationOutput>("UserNewRegistration", new UserNewRegistrationInput()
            {
                DisplayName = displayName,
                UserName = userName,
                Email = email,
                Password = password,
                Phone = phone,
                Hash = hash
            }, token);

            var validationMessages = result?.Result?.ValidationMessages;
            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                ex = Validations.CheckWebServiceResult(validationMessages);

                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    return result.Result.ID;
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// External-account overload: it sends the external application login ID and external ID
        /// instead of a password, with the same checks and return value. The overloads differ only
        /// by parameter count, seven strings here against six.
        /// </summary>
        public virtual async Task<int?> NewRegistration(string displayName, string userName, string idLoginExternalApplication, string externalId, string email, string phone, string hash, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<UserNewRegistrationOutput>("UserNewRegistration", new UserNewRegistrationInput()
            {
                DisplayName = displayName,
                UserName = userName,
                Email = email,
                ExternalID = externalId,
                ID_LoginExternalApplication = idLoginExternalApplication,
                Phone = phone,
                Hash = hash

            }, token);

            var validationMessages = result?.Result?.ValidationMessages;
            var ex = Validations.CheckWebServiceResult(result.Exception);

            if (ex == null)
            {
                ex = Validations.CheckWebServiceResult(validationMessages);

                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    return result.Result.ID;
                }
            }
            else
            {
                throw ex;
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Copies each ID only when it has a value, so a missing ID_PersistentLogin leaves
        /// IdLoginPersistent at its default.
        /// </summary>
        LoginResult LoadLogin(LoginNewOutput result)
        {
            var login = new LoginResult();

            if (result.ID.HasValue)
            {
                login.IdLogin = result.ID.Value;
            }

            if (result.ID_PersistentLogin.HasValue)
            {
                login.IdLoginPersistent = result.ID_PersistentLogin.Value;
            }

            return login;
        }

        void LoadLoginDetail(ref User user, LoginDetailOutput result)
        {
            // With no ID_User, nothing is copied and the User keeps all its earlier values.
            if (result.ID_User.HasValue)
            {
                user.ID = result.ID_User.Value;
                user.Email = result.Email;
                user.Username = result.UserName;
                user.UserDisplayName = result.User;
                // A missing login date falls back to the device's local current time, while a
                // missing DateLogout stays null.
                user.Date = result.Date ?? DateTime.Now;
                user.DateLogout = result.DateLogout;

                // Count on a null list gives null, and null > 0 is false, so a null or empty Roles
                // list leaves any earlier user.Roles untouched.
                if (result.Roles?.Count > 0)
                {
                    // Capacity is preset to the received count, but blank IDs are skipped. For
                    // example, three received roles with one empty ID end as two entries.
                    user.Roles = new System.Collections.Generic.List<IDItem<string>>(result.Roles.Count);

                    foreach (var role in result.Roles)
                    {
                        if (!string.IsNullOrEmpty(role.ID))
                        {
                            user.Roles.Add(new IDItem<string>
                            {
                                ID = role.ID,
                                DisplayName = role.DisplayName
                            });
                        }
                    }
                }
            }
        }

        #endregion
    }
}
