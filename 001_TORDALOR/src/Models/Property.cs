using System.Collections.Generic;

namespace TORDALOR.Models
{
    /// <summary>
    /// A facet of a search: a property name with the values found and how many articles have each.
    /// </summary>
    public class Property
    {
        public string Id { get; set; }
        public List<PropertyValue> Values { get; set; }
    }

    public class PropertyValue
    {
        public string Val { get; set; }
        public int Count { get; set; }
    }
}
