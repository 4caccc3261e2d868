/*
 * Request for a login's details, written as loginDetailInput. ID is the login Guid, and IsUtc
 * carries the caller's dateLogoutInUTC flag.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    [XmlRoot("loginDetailInput")]
    public class LoginDetailInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public bool IsUtc { get; set; }
    }
}
