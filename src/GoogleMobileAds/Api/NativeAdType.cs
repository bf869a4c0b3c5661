namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration for Native Ad type.
    /// </summary>
   public enum NativeAdType
   {
       /// <summary>
       /// Designates a Native Ad format that is displayed by the publisher and contains
       /// ad assets (AppInstall or Content). Custom Template Ads can be displayed generically
       /// using GoogleMobileAds.Api.NativeExpress.
       /// </summary>
       CustomTemplate = 0
   }


    /// <summary>
    /// An enumeration for gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Represents a value of unknown, or not chosen.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Represents the male value.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Represents the female value.
        /// </summary>
        Female = 2
    }

    /// <summary>
    /// Represents the position of the view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents the value of support this attribute
        /// represents the top of your screen position.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Represents the value of support this attribute
        /// represents the bottom of your screen position.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Represents the value of being in the top left corner of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Represents the value of being in the top right corner of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Represents the value of being in the bottom left corner of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Represents the value of being in the bottom right corner of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Represents the value of being horizontally centered on the screen.
        /// </summary>
        Center = 6
    }
}
