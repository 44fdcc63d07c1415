/*
 * Three POST overloads. Two return the raw HttpResponseMessage, taking an object or a string as
 * the body. The third takes a TRequest body and returns a TResult.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace TORDALOR.DataServices.Base
{
    public interface IRequestProvider
    {
        Task<HttpResponseMessage> PostAsync<TResult>(string uri, TResult data) where TResult : new();

        Task<HttpResponseMessage> PostAsync(string uri, string data);

        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data) where TResult : new();
    }
}
