/*
 * Fetches a document's content from the SOAP 1.1 DocumentDetail operation, optionally sized by
 * width and height and altered by an effect string. Two GetDocument overloads build the same
 * request. The overload taking a login id first checks and refreshes the stored login for TUser
 * through LoginAssistant, then sends that id; the other sends no login id. Both raise any service
 * error before mapping the reply through LoadDocument, which keeps only the content.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories;
using Skeleton.Mobile.Framework.Data.SF.Managers;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories
{
    public class DocumentsWebRepository<TUser> : SkeletonWebRepository, IDocumentWebRepository where TUser : User
    {
        public DocumentsWebRepository(string webServiceURL, string xmlNamespace)
            : base(webServiceURL, xmlNamespace)
        {
        }

        public virtual async Task<Document> GetDocument(int documentId, int? width, int? height, string effect, Guid idLogin, CancellationToken token)
        {
            // A non-null error from the login refresh is thrown before any request is built, so no
            // DocumentDetail call is made after a failed refresh.
            var refreshError = await LoginAssistant<TUser>.CheckAndRefreshLogin(token);
            if (refreshError != null)
                throw refreshError;

            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").
                    SendRequest<DocumentDetailResult>("DocumentDetail", new DocumentDetailInput()
                    {
                        ID = documentId,
                        ID_Login = idLogin,
                        Width = width,
                        Height = height,
                        Effect = effect,
                    }, token);

            // Errors are checked before the result, so an error reported alongside a result is
            // thrown and the result is discarded.
            var exception = Validations.CheckWebServiceResult(result.Exception);
            if (exception != null)
                throw exception;

            if (result?.Result != null)
                return LoadDocument(result?.Result);

            return null;
        }

        /// <summary>
        /// Sends the same request without the login refresh and leaves ID_Login at its default in
        /// the input.
        /// </summary>
        public virtual async Task<Document> GetDocument(int documentId, int? width, int? height, string effect, CancellationToken token)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").
                    SendRequest<DocumentDetailResult>("DocumentDetail", new DocumentDetailInput()
                    {
                        ID = documentId,
                        Width = width,
                        Height = height,
                        Effect = effect,
                    }, token);

            var exception = Validations.CheckWebServiceResult(result.Exception);
            if (exception != null)
                throw exception;

            if (result?.Result != null)
                return LoadDocument(result?.Result);

            return null;
        }

        private Document LoadDocument(DocumentDetailResult result)
        {
            // Only Content is carried over, and a null result maps to null.
            if (result == null)
                return null;
            else
                return new Document()
                {
                    Content = result.Content,
                };
        }
    }
}
