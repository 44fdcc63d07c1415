/*
 * Submits the shopping cart as JSON to the PostShoppingCart endpoint with the logged-in user's
 * bearer token, and reports the outcome as a string.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Managers;
using TORDALOR.Models;
using Newtonsoft.Json;


namespace TORDALOR.DataServices
{
    public class ShoppingCartService : IShoppingCartService
    {
        public async Task<string> PostShoppingCart(PostShoppingCart data)
        {
            try
            {
                var client = new HttpClient
                {
                    Timeout = ApplicationConstants.WebApiTimeout
                };

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                // With no current user the header is still sent, as Bearer followed by an empty
                // token.
                client.DefaultRequestHeaders.Add("Authorization", $"Bearer {UserManager.CurrentUser?.AuthenticationToken}");

                var stringContent = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                HttpResponseMessage httpResponseMessage = await client.PostAsync(ApplicationConstants.RootUri + ApplicationConstants.PostShoppingCart, stringContent);
               
                // Only exactly 200 counts as success. Any other code, 201 included, returns its
                // enum name, such as Created, NotFound or Unauthorized.
                if (httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK) 
                {
                    return httpResponseMessage.StatusCode.ToString();
                }

                // On 200 the body is read as UTF-8 text and returned as is. Callers can then tell
                // the three outcomes apart: null, a status name, or the server's body.
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                   return reader.ReadToEnd();
                }
            }

            catch (System.Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                // A post that runs past the timeout is cancelled, also a transport error.
                return null;
            }
        }
    }
}
