using System.Collections.Generic;

namespace TORDALOR.Models.Queries
{
    /// <summary>
    /// A search body: text and refinements within a group, with sorting and projections.
    /// </summary>
    public class SearchQuery
    {
        public RefinementFilter RefinementFilter { get; set; }
        public List<Sort> Sorts { get; set; }
        public List<Projection> Projections { get; set; }
    }
}
