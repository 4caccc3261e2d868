using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request that changes the password of the login's user.
    /// </summary>
    [XmlRoot("userEditPasswordInput")]
    public class UserEditPasswordInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Password { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string PasswordOld { get; set; }
    }

    /// <summary>
    /// Reply of a password change; validation messages tell why it was rejected.
    /// </summary>
    [XmlRoot("UserEditPasswordResult")]
    public class UserEditPasswordOutput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string[] ValidationMessages { get; set; }
    }
}
