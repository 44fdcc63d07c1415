namespace TORDALOR.Models.Queries
{
    /// <summary>
    /// A condition on one field, e.g. Name "ArticleNumber", Type "string", Operator "EQ".
    /// </summary>
    public class Filter
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
    }
}
