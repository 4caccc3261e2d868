/*
 * Request payload for an action check. XmlSerializer writes it under the root element
 * actionVerifyInput, with the action, table, optional record ID and login ID each placed in one
 * shared data-contract namespace.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    [XmlRoot("actionVerifyInput")]
    public class ActionVerifyInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int? ID;
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_Action;
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login;
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_Table;
    }
}
