// Stand-in for UnityEngine.Assertions.Assert: a failed check is logged as an error, as in a Unity player.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { IsTrue(condition, null); }
        public static void IsTrue(bool condition, string message) { if (!condition) Debug.LogError("Assertion failed. " + message); }
        public static void IsFalse(bool condition) { IsTrue(!condition, null); }
        public static void IsFalse(bool condition, string message) { IsTrue(!condition, message); }
        public static void IsNotNull(object value) { IsTrue(!IsNull(value), "Value was Null"); }
        public static void IsNotNull(object value, string message) { IsTrue(!IsNull(value), message); }
        public static void IsNull(object value, string message) { IsTrue(IsNull(value), message); }
        public static void AreEqual<T>(T expected, T actual) { IsTrue(Equals(expected, actual), "Values are not equal. Expected: " + expected + " Actual: " + actual); }
        public static void AreEqual<T>(T expected, T actual, string message) { IsTrue(Equals(expected, actual), message); }
        public static void AreNotEqual<T>(T expected, T actual) { IsTrue(!Equals(expected, actual), "Values are equal: " + actual); }

        static bool IsNull(object value) { return value is Object o ? o == null : value == null; }
    }
}
