using System;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.Models
{
    /// <summary>
    /// Ids of a new login: the session and, when asked for, the persistent login.
    /// </summary>
    public class LoginResult
    {
        public Guid IdLogin { get; set; }
        public Guid IdLoginPersistent { get; set; }
    }
}
