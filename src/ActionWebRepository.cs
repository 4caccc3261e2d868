/*
 * Asks a SOAP 1.1 web service to verify an action for a record and turns the reply into a list of
 * ID and display-name pairs. DownloadActions sends an ActionVerify request to the
 * IApplicationWebservice contract, using the URL and namespace held by the base repository. It
 * then hands any returned result to LoadActionVerify for mapping.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.Models;
using Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories
{
    public class ActionWebRepository : SkeletonWebRepository, IActionWebRepository
    {
        public ActionWebRepository(string webServiceURL, string xmlNamespace)
            : base(webServiceURL, xmlNamespace)
        {
        }

        public async Task<List<IDItem<string>>> DownloadActions(int? id, string idAction, string idTable, System.Guid idLogin, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice")
                .SendRequest<ActionVerifyResult>("ActionVerify", new ActionVerifyInput()
                {
                    ID = id,
                    ID_Action = idAction,
                    ID_Table = idTable,
                    ID_Login = idLogin
                }, token);
            // A returned result is mapped before any error is examined, so a reply that carries
            // both a result and an exception yields the list and the exception is not raised.
            if (result?.Result != null)
                return LoadActionVerify(result.Result);

            var exception = Validations.CheckWebServiceResult(result.Exception);
            if (exception != null)
                throw exception;

            // Reached only when there is no result and validation produced no exception, so
            // callers must handle null.
            return null;
        }

        private List<IDItem<string>> LoadActionVerify(ActionVerifyResult result)
        {
            var actions = new List<IDItem<string>>();
            // A missing output array gives an empty list rather than null; each output element
            // becomes one IDItem in the same order, with ID and DisplayName copied.
            if (result != null && result.ActionVerifyOutput != null)
            {
                for (var i = 0; i < result.ActionVerifyOutput.Length; i++)
                {
                    actions.Add(new IDItem<string>
                    {
                        ID = result.ActionVerifyOutput[i].ID,
                        DisplayName = result.ActionVerifyOutput[i].DisplayName,
                    });
                }
            }

            return actions;
        }
    }
}
