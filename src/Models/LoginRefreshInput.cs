using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request that keeps a session of the login alive.
    /// </summary>
    [XmlRoot("loginRefreshInput")]
    public class LoginRefreshInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
    }
}
