/*
 * Holds a user with its session's IdLogin. Program builds one with only IdLogin set and passes it
 * to LoginDetail; LoginAssistant keeps one as CurrentUser and refreshes the login through its
 * IdLogin.
 */
using System;
using System.Collections.Generic;
using Skeleton.Mobile.Framework.Data.Models;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.Models
{
    /// <summary>
    /// The signed-in user and the login it holds.
    /// </summary>
    public class User
    {
        public int ID { get; set; }
        public Guid IdLogin { get; set; }
        public string Username { get; set; }
        public string UserDisplayName { get; set; }
        public string Email { get; set; }
        public DateTime Date { get; set; }
        public DateTime? DateLogout { get; set; }
        public List<IDItem<string>> Roles { get; set; }
    }
}
