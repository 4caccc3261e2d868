using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request that saves the profile fields of the login's user.
    /// </summary>
    [XmlRoot("userEditLoginInput")]
    public class UserEditLoginInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DisplayName { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Email { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Phone { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string UserName { get; set; }
    }

    /// <summary>
    /// Reply of a profile edit; validation messages tell why it was rejected.
    /// </summary>
    [XmlRoot("UserEditLoginResult")]
    public class UserEditLoginOutput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string[] ValidationMessages { get; set; }
    }
}
