/*
 * Request that ends a login session, identified by ID_Login and written under the loginLogoutInput
 * root.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    [XmlRoot("loginLogoutInput")]
    public class LoginLogoutInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
    }
}
