/*
 * Response for a login's details, read from a LoginDetailResult root. It holds the login and user
 * IDs, names and email, the login and logout dates, and a list of Role entries.
 * UserWebRepository.LoadLoginDetail copies it into a User only when ID_User is present.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{

    [XmlRoot("LoginDetailResult")]
    public class LoginDetailOutput
    {
        /// <summary>
        /// Value-type members are nullable, so a missing element leaves null rather than a default
        /// such as an empty Guid.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid? ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int? ID_User { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string User { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string UserName { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Email { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public DateTime? Date { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public DateTime? DateLogout { get; set; }
        /// <summary>
        /// XmlElement on the list reads each role as a repeated sibling element named Roles, with
        /// no wrapper.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public List<Role> Roles { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public DateTime? DateLogoutPersistent { get; set; }
    }

    /// <summary>
    /// LoadLoginDetail skips any role whose ID is null or empty.
    /// </summary>
    public class Role
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DisplayName { get; set; }
    }
}
