using System.Collections.Generic;

namespace TORDALOR.Models.Queries
{
    /// <summary>
    /// A chosen facet value, e.g. Name "Kleur" with Values ["Wit"].
    /// </summary>
    public class Refinement
    {
        public string Name { get; set; }
        public List<string> Values { get; set; }
    }
}
