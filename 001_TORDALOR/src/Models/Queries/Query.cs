using System.Collections.Generic;

namespace TORDALOR.Models.Queries
{
    /// <summary>
    /// A query body: filters combined with AND, the fields to include, and a limit (0 for all).
    /// </summary>
    public class Query
    {
        public int Limit { get; set; }
        public List<Filter> Filters { get; set; }
        public List<Projection> Projections { get; set; }
    }
}
