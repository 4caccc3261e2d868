using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories
{
    /// <summary>
    /// Documents of the web service, with or without a login.
    /// </summary>
    public interface IDocumentWebRepository
    {
        Task<Document> GetDocument(int documentId, int? width, int? height, string effect, Guid idLogin, CancellationToken token);
        Task<Document> GetDocument(int documentId, int? width, int? height, string effect, CancellationToken token);
    }
}
