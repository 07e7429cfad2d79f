namespace UnityEngine.Purchasing.Security {
    public class AppleTangle {
        // Generated beside GooglePlayTangle; no Apple key is kept in this tree.
        public static readonly bool IsPopulated = false;
        public static byte[] Data() {
            // Callers must handle a null result when IsPopulated is false.
            return null;
        }
    }
}
