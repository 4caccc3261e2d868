/*
 * Carries an external sign-in request. XmlRoot names its element loginNewExternalInput, and each
 * property becomes a child element in the Skeleton.Framework data contract namespace, which stays
 * even when the serializer's root namespace is replaced.
 */
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request body of a sign-in through an external application account.
    /// </summary>
    [XmlRoot("loginNewExternalInput")]
    public class LoginNewExternalInput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Browser { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ExternalID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_ExternalApplicationLogin { get; set; }
        /// <summary>
        /// Nullable, so the request can leave the flag unset.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public bool? IsPersistent { get; set; }
    }
}
