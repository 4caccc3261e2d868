/*
 * Request and response for fetching a document's content. DocumentDetailInput names the document
 * by ID and login, with optional Effect, Width and Height, and DocumentDetailResult carries the
 * returned bytes.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    [XmlRoot("documentDetailOutput")]
    public class DocumentDetailResult
    {
        /// <summary>
        /// XmlSerializer reads a byte array from base64 text inside the element.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public byte[] Content { get; set; }
    }

    [XmlRoot("documentDetailInput")]
    public class DocumentDetailInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Effect { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int? Height { get; set; }
        /// <summary>
        /// ID is a plain int, so an unset value is still written, as 0.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int? Width { get; set; }
    }
}
