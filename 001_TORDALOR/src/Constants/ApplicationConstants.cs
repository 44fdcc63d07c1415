/*
 * Shared constant values for the app: the version string, the app name, the web request timeout,
 * base addresses, request paths and query fragments, navigation parameter keys and message names.
 * Most members are compile-time constants. RootUri and VersionUri are static fields that are not
 * readonly, so they can be reassigned while the app runs. The request paths hold no scheme or
 * host. Several of them end in an open query parameter, so an identifier or value has to be
 * appended to them.
 */
using System;

namespace TORDALOR.Constants
{
    public class ApplicationConstants
    {
        public const string VersionNumber = "1.0.1.20";

        #region App info

        public const string AppName = "TORDALOR";
        /// <summary>
        /// Half a minute, which is 30 seconds.
        /// </summary>
        public static readonly TimeSpan WebApiTimeout = TimeSpan.FromMinutes(.5);
        /// <summary>
        /// This is a mutable static field rather than a const, so code can change the base address
        /// at runtime, and every later read sees the new value.
        /// </summary>
        public static string RootUri = "https://api.example";
        public const string RegisterUrl = "http://register.example/";

        #endregion

        #region Datanames

        public const string SchilderDataName = "Schilder";
        public const string StukadoorDataName = "Stukadoor";
        public const string FinessDataName = "Finess";

        #endregion
        #region WebApi

        /// <summary>
        /// The guest user name and password are kept together as a pair of credentials.
        /// </summary>
        public const string WebApiGuestAuthenticationUsername = "guest";
        public const string WebApiGuestAuthenticationPassword = "GUEST_PASSWORD_PLACEHOLDER";

        #endregion
        
        #region Url's

        /// <summary>
        /// This address is absolute, unlike the request paths below, which start with "/" and carry
        /// no host.
        /// </summary>
        public static string VersionUri = "https://version.example/version.txt";
        /// <summary>
        /// Each path in this region is relative and begins with a slash, so it must be joined to a
        /// base address before it can be requested.
        /// </summary>
        public const string CategoriesRequest = "/api/modules/tordalor/category/query";
        public const string ArticlesRequest = "/api/modules/tordalor/article/query";
        public const string FilterRequest = "/api/modules/tordalor/article/getArticleProperties";
        public const string FilterResultRequest = "/api/modules/tordalor/article/getFilteredArticlesResults";
        public const string AuthenticationRequest = "/api/modules/user-management/authentication/usernameAndPassword";
        public const string FavouritesRequest = "/api/modules/favorite/query";
        public const string CreateFavouriteRequest = "/api/modules/favorite/create";
        public const string DeleteFavouriteRequest = "/api/modules/favorite/delete";
        /// <summary>
        /// This starts with "&amp;", so it only forms a valid query when it is appended after a
        /// string that already contains "?", such as ArticleImageRequest plus an identifier.
        /// </summary>
        public const string ImageResolution = "&imageScale=";
        /// <summary>
        /// The identifier value is appended directly after "identifier=", and the same holds for
        /// the other image request paths.
        /// </summary>
        public const string ArticleImageRequest = "/api/modules/tordalor/article/getImage?identifier=";
        public const string CategoryImageRequest = "/api/modules/tordalor/category/getImage?identifier=";
        public const string ShopsRequest = "/api/modules/store/query";
        public const string PostShoppingCart = "/api/modules/shopping-cart/ShoppingCart/postShoppingCart";
        public const string PromotionsRequest = "/api/modules/promotion/query";
        public const string PromotionImageRequest = "/api/modules/promotion/getImage?promotionId=";
        public const string AboutContactInfoRequest = "/api/about/query";
        /// <summary>
        /// These three translation paths differ only in resourceKey, and each ends in
        /// "translation=", which waits for an appended language value.
        /// </summary>
        public const string AboutRequest = "/api/modules/localization/translation/getTranslation?resourceKey=About&translation=";
        public const string AboutDeliverytimesRequest = "/api/modules/localization/translation/getTranslation?resourceKey=DeliveryTimes&translation=";
        public const string AboutDeliveryConditionsRequest = "/api/modules/localization/translation/getTranslation?resourceKey=DeliveryConditions&translation=";
        /// <summary>
        /// Like ImageResolution, this begins with "&amp;" and must follow an existing query string.
        /// </summary>
        public const string ImageDimensions = "&dimension=";

        #endregion

        #region Parameters

        /// <summary>
        /// These are keys for passing values between pages, not the values themselves.
        /// </summary>
        public const string ArticleParameter = "Article";
        public const string CurrentSearchStringParameter = "CurrentSearchString";
        public const string RefinementsParameter = "Refinements";
        public const string CategoryParameter = "Category";
        public const string UriParameter = "Uri";
        public const string FileParameter = "File";
        public const string TotalSurfaceParameter = "TotalSurface";
        public const string ShopParameter = "Shop";

        #endregion

        #region Messages

        /// <summary>
        /// These are names for app-wide messages, and TotalChangedParameter is kept in this group
        /// as well.
        /// </summary>
        public const string ShowSearchMessage = "ShowSearch";
        /// <summary>
        /// This has the same string value as RefinementsParameter.
        /// </summary>
        public const string RefinementsMessage = "Refinements";
        public const string OpenAlertMessage = "OpenAlert";
        public const string TotalChangedParameter = "Total";
        public const string QuickMenuMessage = "QuickMenuOpen";

        #endregion
    }
}
