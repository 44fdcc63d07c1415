/*
 * Names a field for a query to include, with its type and operator.
 */
namespace TORDALOR.Models.Queries
{
    public class Projection
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Operator { get; set; }
    }
}
