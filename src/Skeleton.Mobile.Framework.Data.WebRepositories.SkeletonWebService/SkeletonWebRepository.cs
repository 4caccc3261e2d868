namespace Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService
{
    /// <summary>
    /// Base of the web repositories: the address and XML namespace of the web service they call.
    /// </summary>
    public abstract class SkeletonWebRepository
    {
        protected SkeletonWebRepository(string webServiceURL, string xmlNamespace)
        {
            WebServiceURL = webServiceURL;
            XmlNamespace = xmlNamespace;
        }

        public string WebServiceURL { get; }
        public string XmlNamespace { get; }
    }
}
