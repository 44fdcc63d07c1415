/*
 * Fetches contact, about, delivery-time and delivery-condition information from the server.
 * Contact info goes through the shared IRequestProvider as a POST with the query from BuildQuery.
 * Each of the other three opens its own HttpClient, sends a GET to an endpoint with NL appended,
 * and returns the body as a plain string. Those three return an empty string on a failure status,
 * while transport errors and timeouts reach the caller.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using TORDALOR.Constants;
using TORDALOR.DataServices.Base;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Models;
using TORDALOR.Models.Base;
using TORDALOR.Models.Queries;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TORDALOR.DataServices
{
    public class SettingsService : ISettingsService
    {
        private readonly IRequestProvider _requestProvider;

        public SettingsService(IRequestProvider requestProvider)
        {
            _requestProvider = requestProvider;
        }

        public async Task<ResponseModel<ContactInfo>> GetContactInfo()
        {

            return await _requestProvider.PostAsync<Query, ResponseModel<ContactInfo>>(ApplicationConstants.RootUri + ApplicationConstants.AboutContactInfoRequest, BuildQuery());

        }

        /// <summary>
        /// Builds a fresh Query on each call, with Limit 0 and Include projections that name the Id
        /// and Value fields.
        /// </summary>
        private static Query BuildQuery()
        {
            Query query = new Query()
            {
                Limit = 0,
                Projections = new List<Projection>(){
                                        new Projection
                                        {
                                            Name = "Id",
                                            Type = "String",
                                            Operator = "Include"
                                        },
                                        new Projection
                                        {
                                            Name = "Value",
                                            Type = "String",
                                            Operator = "Include"
                                        }
                                    }
            };


            return query;
        }

        public async Task<string> GetAboutInfo()
        {
            var client = new HttpClient
            {
                Timeout = ApplicationConstants.WebApiTimeout
            };

            // Clearing first leaves form-urlencoded as the only Accept value. The client is new,
            // so the clear has nothing to remove yet.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));


            // The NL suffix is joined directly onto the endpoint string, with no separator added
            // here; the two methods below do the same.
            HttpResponseMessage httpResponseMessage = await client.GetAsync(ApplicationConstants.RootUri + ApplicationConstants.AboutRequest + "NL");
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                // An empty string marks a failed status, and callers cannot tell it apart from an
                // empty body.
                return string.Empty;
            }
            string htmlResponse = await httpResponseMessage.Content.ReadAsStringAsync();
                        
            // The body is returned unparsed, whatever its format.
            return htmlResponse;
        }

        public async Task<string> GetDeliveryTimesInfo()
        {
            var client = new HttpClient
            {
                Timeout = ApplicationConstants.WebApiTimeout
            };

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));


            // Same steps as GetAboutInfo, using the delivery-times endpoint.
            HttpResponseMessage httpResponseMessage = await client.GetAsync(ApplicationConstants.RootUri + ApplicationConstants.AboutDeliverytimesRequest + "NL");
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                return string.Empty;
            }
            string htmlResponse = await httpResponseMessage.Content.ReadAsStringAsync();

            return htmlResponse;
        }

        public async Task<string> GetDeliveryConditionInfo()
        {
            var client = new HttpClient
            {
                Timeout = ApplicationConstants.WebApiTimeout
            };

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));


            // Same steps again, using the delivery-conditions endpoint.
            HttpResponseMessage httpResponseMessage = await client.GetAsync(ApplicationConstants.RootUri + ApplicationConstants.AboutDeliveryConditionsRequest + "NL");
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                return string.Empty;
            }
            string htmlResponse = await httpResponseMessage.Content.ReadAsStringAsync();

            return htmlResponse;
        }
    }
}
