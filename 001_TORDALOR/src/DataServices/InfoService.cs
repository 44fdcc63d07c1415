/*
 * Fetches the list of app versions as JSON and returns it deserialized.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;

namespace TORDALOR.DataServices
{
    public class InfoService : IInfoService
    {
        /// <summary>
        /// Reads the version list from VersionUri, a host outside RootUri.
        /// </summary>
        public async Task<List<AppVersion>> GetVersionInfo()
        {
            var httpClient = new HttpClient
            {
                Timeout = ApplicationConstants.WebApiTimeout
            };

            HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(ApplicationConstants.VersionUri);
            // Unlike the settings and authentication calls, a failure status here throws
            // HttpRequestException instead of yielding an empty result, so callers must catch it.
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                throw new HttpRequestException();
            }
            string htmlResponse = await httpResponseMessage.Content.ReadAsStringAsync();
            // A body of JSON null deserializes to null, not to an empty list.
            var appVersions = JsonConvert.DeserializeObject<List<AppVersion>>(htmlResponse);
            return appVersions;
        }
    }
}
