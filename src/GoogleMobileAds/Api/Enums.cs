namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position where an ad is shown. This can be used to set the
    /// position where a banner ad will be placed as it is being loaded or where a
    /// native ad will be rendered.
    /// </summary>
    /// <seealso cref="GoogleMobileAds.Api.BannerView"/>
    /// <seealso cref="GoogleMobileAds.Api.NativeExpressAdView"/>
    /// <seealso cref="GoogleMobileAds.Api.AdLoader"/>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values 0 to 6 keep each position's number fixed when members are reordered.
        /// </summary>
        Top = 0,       /// Positions ads at the top center of the screen.
        Bottom = 1,    /// Positions ads at the bottom center of the screen.
        TopLeft = 2,   /// Positions ads at the top left of the screen.
        TopRight = 3,  /// Positions ads at the top right of the screen.
        BottomLeft = 4,   /// Positions ads at the bottom left of the screen.
        BottomRight = 5,  /// Positions ads at the bottom right of the screen.
        Center = 6,       /// Positions ads in the center of the screen.
    };

    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset gender is Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// The type of template the native ad should render using.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate is the only native ad type, value 0.
        /// </summary>
        CustomTemplate = 0
    }
}
