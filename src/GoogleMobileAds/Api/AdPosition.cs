namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner so that it is centered at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the banner so that it is centered at the bottom of the
        /// screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions the banner so that it is at the top of the screen and to
        /// the left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the banner so that it is at the top of the screen and to
        /// the right.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions the banner so that it is at the bottom of the screen and to
        /// the left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the banner so that it is at the bottom of the screen and to
        /// the right.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Positions the banner so that it is in the center of the screen.
        /// </summary>
        Center,
    };
}
