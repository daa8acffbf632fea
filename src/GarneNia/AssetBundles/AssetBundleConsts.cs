namespace GarneNia.AssetBundles
{
    public static class AssetBundleConsts
    {
        public const string THUMBNAILS_ASSET_BUNDLE_NAME = "thumbnails";
        public const string AVATARS_ASSET_BUNDLE_NAME = "avatars";
        public const string BACKGROUNDS_ASSET_BUNDLE_NAME = "backgrounds";
        public const string AUDIO_ASSET_BUNDLE_NAME = "audio";
        public const string STORIES_ASSET_BUNDLE_NAME = "stories";
        public const string ACHIEVEMENTS_ASSET_BUNDLE_NAME = "achievements";
        public const string NOTIFICATIONS_ASSET_BUNDLE_NAME = "notifications";

        /// <summary>
        /// Lists each constant above once; a bundle added only as a constant is not in this default
        /// set until it is listed here too.
        /// </summary>
        public static readonly string[] DefaultAssetBundleNames = new string[]
        {
            THUMBNAILS_ASSET_BUNDLE_NAME,
            AVATARS_ASSET_BUNDLE_NAME,
            BACKGROUNDS_ASSET_BUNDLE_NAME,
            AUDIO_ASSET_BUNDLE_NAME,
            STORIES_ASSET_BUNDLE_NAME,
            ACHIEVEMENTS_ASSET_BUNDLE_NAME,
            NOTIFICATIONS_ASSET_BUNDLE_NAME
        };
    }
}
