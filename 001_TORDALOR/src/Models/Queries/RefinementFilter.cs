/*
 * Search text, the article group it is limited to, and the chosen refinements, carried inside a
 * SearchQuery.
 */
using System.Collections.ObjectModel;

namespace TORDALOR.Models.Queries
{
    public class RefinementFilter
    {
        public string Query { get; set; }
        public string Group { get; set; }
        public ObservableCollection<Refinement> Refinements { get; set; }
    }
}
