/*
 * Logs a user in by posting the username and password as form fields to the authentication
 * endpoint. On a success status the JSON body becomes an AuthenticationResponse, which goes with
 * the username to UserManager.SetLoggedInUser before true is returned. A failure status or an
 * HttpRequestException gives false. Any other exception, such as a body that fails to deserialize,
 * reaches the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;

namespace TORDALOR.DataServices
{
    public class AuthenticationService : IAuthenticationService
    {
        public async Task<bool> Authenticate(string username, string password)
        {
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Username", username),
                new KeyValuePair<string, string>("Password", password)
            };

            return await Authenticate(postData);
        }

        private async Task<bool> Authenticate(IEnumerable<KeyValuePair<string, string>> requestData)
        {
            try
            {
                // Reuses the sequence when it is already a list, so it can be enumerated once for
                // the form body and again for the username lookup.
                IList<KeyValuePair<string, string>> data = requestData as IList<KeyValuePair<string, string>> ?? 
                    requestData.ToList();
                var formContent = new FormUrlEncodedContent(data);

                var httpClient = new HttpClient
                {
                    Timeout = ApplicationConstants.WebApiTimeout
                };

                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

                HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(ApplicationConstants.RootUri + ApplicationConstants.AuthenticationRequest, formContent);
                if (!httpResponseMessage.IsSuccessStatusCode) return false;
                string htmlResponse = await httpResponseMessage.Content.ReadAsStringAsync();
                var authenticationResponse = JsonConvert.DeserializeObject<AuthenticationResponse>(htmlResponse);

                // The username is read back from the posted pairs by key. FirstOrDefault gives
                // null if no pair is named Username.
                UserManager.SetLoggedInUser(data.Where(x => x.Key == "Username").Select(x => x.Value).FirstOrDefault(), authenticationResponse);
                return true;
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }
    }
}
