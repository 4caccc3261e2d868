/*
 * Holds one public setting with the same six string fields as SettingsAllPublicOutput, so a reply
 * entry maps onto it field for field.
 */
namespace Skeleton.Mobile.Framework.Data.SF.Contracts.Models
{
    /// <summary>
    /// One public setting of the application.
    /// </summary>
    public class Settings
    {
        public string ID { get; set; }
        public string ID_Module { get; set; }
        public string ID_SettingsType { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }
}
