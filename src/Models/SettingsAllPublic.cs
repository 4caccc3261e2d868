/*
 * Shapes of the public settings call. SettingsAllPublicInput is serialized under its XmlRoot name
 * as the request, and SettingsAllPublicResult can take the reply's result element, collecting each
 * SettingsAllPublicOutput child into its array. Every field of a setting is a string, so values
 * come through as written.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models
{
    /// <summary>
    /// Request for the public settings, or only the one with the given ID.
    /// </summary>
    [XmlRoot("settingsAllPublicInput")]
    public class SettingsAllPublicInput
    {
        /// <summary>
        /// XmlSerializer writes no element for a null string, so a null ID leaves it out of the
        /// request.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }
    }

    /// <summary>
    /// Wrapper for public settings; each is read from a repeated "SettingsAllPublicOutput" element.
    /// </summary>
    public class SettingsAllPublicResult
    {
        /// <summary>
        /// Flat array: the items are repeated sibling elements directly inside the result element,
        /// with no wrapper element around them.
        /// </summary>
        [XmlElement("SettingsAllPublicOutput", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public SettingsAllPublicOutput[] SettingsAllPublicOutputs { get; set; }
    }

    /// <summary>
    /// One public setting.
    /// </summary>
    [XmlRoot(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
    public class SettingsAllPublicOutput
    {
        /// <summary>
        /// Inside the result array, this element's name and namespace come from the XmlElement on
        /// SettingsAllPublicOutputs; the XmlRoot above only counts when one is serialized on its
        /// own.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_Module { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_SettingsType { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DisplayName { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Description { get; set; }
        [XmlElement(Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Value { get; set; }
    }
}
