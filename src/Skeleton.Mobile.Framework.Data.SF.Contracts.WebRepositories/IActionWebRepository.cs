/*
 * Contract for downloading actions as id and display name pairs for a login; Program passes only
 * the table id and leaves id and idAction null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.Models;

namespace Skeleton.Mobile.Framework.Data.SF.Contracts.WebRepositories
{
    /// <summary>
    /// Permission checks of actions.
    /// </summary>
    public interface IActionWebRepository
    {
        Task<List<IDItem<string>>> DownloadActions(int? id, string idAction, string idTable, Guid idLogin, CancellationToken token);
    }
}
