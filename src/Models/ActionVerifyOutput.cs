/*
 * Response shapes for the action check: ActionVerifyResult wraps ActionVerifyOutput items, each
 * with an ID and a DisplayName.
 */
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    public class ActionVerifyResult
    {
        /// <summary>
        /// Putting XmlElement on the array reads each item as a sibling element named
        /// ActionVerifyOutput, with no wrapper element around them.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public ActionVerifyOutput[] ActionVerifyOutput;
    }

    [XmlRoot(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
    public class ActionVerifyOutput
    {
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DisplayName;
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID;
    }
}
