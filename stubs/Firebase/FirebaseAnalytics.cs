// Stand-in for Firebase Analytics: events are accepted and dropped.
namespace Firebase.Analytics
{
    public class Parameter
    {
        /// <summary>
        /// Name and value are discarded, unlike the real Parameter.
        /// </summary>
        public Parameter(string parameterName, string parameterValue)
        {
        }
    }

    public static class FirebaseAnalytics
    {
        public static string ParameterCurrency { get { return "currency"; } }
        public static string ParameterPrice { get { return "price"; } }
        public static string ParameterQuantity { get { return "quantity"; } }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
        }
    }
}
