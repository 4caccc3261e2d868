using System;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories
{
    /// <summary>
    /// Entries of the lists of the web service.
    /// </summary>
    public interface IListWebRepository
    {
        Task<IListAll[]> DownloadListAll(string idTable, Guid idLogin, CancellationToken token, string hash = null, int limit = 0, string displayName = null);
    }
}
