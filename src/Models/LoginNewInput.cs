/*
 * Request to open a login session, written as loginNewInput. It holds either Username and Password
 * or an earlier ID_PersistentLogin, plus Browser and the IsPersistent flag.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    [XmlRoot("loginNewInput")]
    public class LoginNewInput
    {
        /// <summary>
        /// UserWebRepository fills Browser with the app signature, not a browser name.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Browser { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid? ID_PersistentLogin { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public bool? IsPersistent { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Password { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Username { get; set; }
    }
}
