/*
 * Response of a new login. ID is the session login Guid and ID_PersistentLogin is the persistent
 * one; LoadLogin copies each only when present.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{

    [XmlRoot("LoginNewResult")]
    public class LoginNewOutput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid? ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid? ID_PersistentLogin { get; set; }
    }
}
