/*
 * Posts JSON to a web API and turns the replies into typed results. The non-generic overloads
 * route into the generic PostAsync, which builds a fresh HttpClient with the configured timeout
 * and the current user's bearer token. A caller asking for HttpResponseMessage gets the reply
 * untouched. For any other result type, a 200 reply's body is deserialized, and any other status
 * yields a new, empty TResult.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.IO;
using TORDALOR.Managers;
using TORDALOR.Constants;

namespace TORDALOR.DataServices.Base
{
    public class RequestProvider : IRequestProvider
    {
        /// <summary>
        /// Here TResult names the request payload; the response comes back raw because
        /// HttpResponseMessage is the result type.
        /// </summary>
        public async Task<HttpResponseMessage> PostAsync<TResult>(string uri, TResult data) where TResult : new()
        {
            return await PostAsync<TResult, HttpResponseMessage>(uri, data);
        }

        public async Task<HttpResponseMessage> PostAsync(string uri, string data)
        {
            return await PostAsync<string, HttpResponseMessage>(uri, data);
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data) where TResult : new()
        {
            var httpClient = new HttpClient()
            {
                Timeout = ApplicationConstants.WebApiTimeout
            };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
            // With no signed-in user the header is still sent, carrying no token.
            httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {UserManager.CurrentUser?.AuthenticationToken}");
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(uri, content);
            // Asked for the response itself, the caller gets it as it came, with its real status.
            if (response is TResult raw)
                return raw;
            return await ParseApiResponseAsync<TResult>(response);
        }

        private static async Task<TResult> ParseApiResponseAsync<TResult>(HttpResponseMessage response) where TResult : new()
        {
            // Other success codes, such as 201, also yield a default-constructed result here
            // rather than a parsed body.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                return new TResult();
            }
            using (var responseStream = await response.Content.ReadAsStreamAsync())
            using (var reader = new StreamReader(responseStream, Encoding.UTF8))
            {
                var json = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<TResult>(json);
            }
        }
    }
}
