using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public static class RequestExtensions
    {
        public static string GetMobileIDPlatformName(this AbstractRequest request)
        {
#if UNITY_EDITOR
			return "EDITOR";
#elif UNITY_ANDROID
			return "ANDROID";
#elif UNITY_IOS
			return "IOS";
#else
			return "<invalid platform>";
#endif
        }
    }
}
