/*
 * Loads public settings from the SOAP 1.1 SettingsAllPublic operation and converts them into
 * contract Settings models. GetSettings sends the login id and an optional setting id and raises
 * any service error. It then passes the output array to LoadSettings, which copies the fields
 * one-to-one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories.Models;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories
{
    public class SettingsWebRepository : SkeletonWebRepository
    {
        public SettingsWebRepository(string webServiceURL, string xmlNamespace)
            : base(webServiceURL, xmlNamespace)
        {
        }

        public virtual async Task<List<Contracts.Models.Settings>> GetSettings(Guid idLogin, CancellationToken token, string id = null)
        {
            var result = await new SoapManager(WebServiceURL, XmlNamespace, SoapManager.SoapVersion.Soap11, "IApplicationWebservice").SendRequest<SettingsAllPublicResult>(
                "SettingsAllPublic",
                new SettingsAllPublicInput()
                {
                    ID = id,
                    ID_Login = idLogin,
                },
                token);

            var exception = Validations.CheckWebServiceResult(result.Exception);
            if (exception != null)
                throw exception;

            // Null is returned when the reply has no result; a result whose output array is null
            // also yields null through LoadSettings, not an empty list.
            if (result?.Result != null)
                return LoadSettings(result?.Result?.SettingsAllPublicOutputs);

            return null;
        }

        private List<Contracts.Models.Settings> LoadSettings(SettingsAllPublicOutput[] result)
        {
            if (result == null)
                return null;

            // The list is sized to the output count up front. Each output becomes one Settings in
            // the same order, with Description, DisplayName, ID, ID_Module, ID_SettingsType and
            // Value copied unchanged.
            var settings = new List<Contracts.Models.Settings>(result.Length);
            foreach (var item in result)
            {
                settings.Add(new Contracts.Models.Settings()
                {
                    Description = item.Description,
                    DisplayName = item.DisplayName,
                    ID = item.ID,
                    ID_Module = item.ID_Module,
                    ID_SettingsType = item.ID_SettingsType,
                    Value = item.Value,
                });
            }

            return settings;
        }
    }
}
