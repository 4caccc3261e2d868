using System.Resources;

namespace Skeleton.Mobile.Framework.Data.Localization
{
    public static class LocalizationExtensions
    {
        static readonly ResourceManager DataResx = new ResourceManager("Skeleton.Mobile.Framework.Data.Localization.DataResx", typeof(LocalizationExtensions).Assembly);

        /// <summary>
        /// Returns the text of the resource key from the library's DataResx resources.
        /// </summary>
        public static string LocalizeDataResx(this string key)
        {
            return DataResx.GetString(key);
        }
    }
}
