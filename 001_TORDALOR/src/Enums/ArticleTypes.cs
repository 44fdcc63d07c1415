namespace TORDALOR.Enums
{
    /// <summary>
    /// The server's Article.ArticleType codes; covering paints are the ones the paint calculator
    /// offers.
    /// </summary>
    public enum ArticleTypes
    {
        Covering = 1
    }
}
