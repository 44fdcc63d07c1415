/*
 * One sort key of a search: a field, its type and an operator.
 */
namespace TORDALOR.Models.Queries
{
    public class Sort
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Operator { get; set; }
    }
}
