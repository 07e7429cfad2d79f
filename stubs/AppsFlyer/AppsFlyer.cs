// Stand-in for the AppsFlyer SDK: events are dropped; starting reports an organic install to the registered conversion-data listener.
using System.Collections.Generic;

namespace AppsFlyerSDK
{
    public interface IAppsFlyerConversionData
    {
        void onConversionDataSuccess(string conversionData);
        void onConversionDataFail(string error);
        void onAppOpenAttribution(string attributionData);
        void onAppOpenAttributionFailure(string error);
    }

    public static class AppsFlyer
    {
        static IAppsFlyerConversionData _listener;

        /// <summary>
        /// devKey and appID are ignored here, whereas the real SDK uses them to set itself up.
        /// </summary>
        public static void initSDK(string devKey, string appID, UnityEngine.MonoBehaviour gameObject)
        {
            _listener = gameObject as IAppsFlyerConversionData;
        }

        public static void startSDK()
        {
            if (_listener != null)
                _listener.onConversionDataSuccess("{\"af_status\":\"Organic\"}");
        }

        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
        }
    }
}
