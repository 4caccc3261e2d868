/*
 * Response for the list lookup. ListAllResult holds the returned rows, and each ListAllOutput
 * exposes its ID, active flag, display name, resource key and note through the IListAll contract,
 * so callers need not depend on this XML shape.
 */
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    public class ListAllResult
    {
        /// <summary>
        /// The explicit element name maps each repeated ListAllOutput element straight into the
        /// ListAllOutputs array, with no wrapper element.
        /// </summary>
        [XmlElement("ListAllOutput", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public ListAllOutput[] ListAllOutputs { get; set; }
    }

    [XmlRoot(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
    public class ListAllOutput : IListAll
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public bool IsActive { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DisplayName { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ResourceKey { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Note { get; set; }
    }
}
