/*
 * Downloads all rows of a named table from the SOAP 1.1 ListAll operation and returns the
 * service's output array without mapping it. The optional hash, row limit and display-name filter
 * are passed through to the request.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories
{
    public class ListWebRepository : SkeletonWebRepository, IListWebRepository
    {
        public ListWebRepository(string webServiceURL, string xmlNamespace)
            : base(webServiceURL, xmlNamespace)
        {
        }

        public async Task<IListAll[]> DownloadListAll(string idTable, Guid idLogin, CancellationToken token, string hash = null, int limit = 0, string displayName = null)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<ListAllResult>("ListAll", new ListAllInput()
            {
                ID_Login = idLogin,
                ID_Table = idTable,
                Hash = hash,
                Top = limit <= 0 ? null : new int?(limit),
                DisplayName = displayName,
            }, token);

            // Service errors are thrown before the result is read, and when there is no result the
            // method returns null rather than an empty array.
            var exception = Validations.CheckWebServiceResult(result.Exception);
            if (exception != null)
                throw exception;

            if (result?.Result != null)
                return result.Result.ListAllOutputs;
            else
                return null;
        }
    }
}
