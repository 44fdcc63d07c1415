using System.Collections.Generic;

namespace TORDALOR.Models.Base
{
    /// <summary>
    /// What the category and article services give back: the items, or a message when the request
    /// failed.
    /// </summary>
    public class ServiceResponse<T>
    {
        public List<T> Data { get; set; }
        public bool Success => Data != null;
        public string Message { get; set; }
    }
}
