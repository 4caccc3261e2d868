using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request of a password reset for the account with the e-mail and user name.
    /// </summary>
    [XmlRoot("userEditPasswordRequestInput")]
    public class UserEditPasswordRequestInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Email { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string UserName { get; set; }
    }

    /// <summary>
    /// Reply of a password reset request; validation messages tell why it was rejected.
    /// </summary>
    [XmlRoot("UserEditPasswordRequestResult")]
    public class UserEditPasswordRequestOutput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string[] ValidationMessages { get; set; }
    }
}
