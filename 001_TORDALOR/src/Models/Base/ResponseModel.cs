using System.Collections.Generic;

namespace TORDALOR.Models.Base
{
    /// <summary>
    /// The envelope of every query answer of the web service: {"Model": [...]}.
    /// </summary>
    public class ResponseModel<T>
    {
        public List<T> Model { get; set; } = new List<T>();
    }
}
