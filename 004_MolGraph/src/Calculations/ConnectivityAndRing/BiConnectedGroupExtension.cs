/*
 * Converts a BiConnectedGroup value to its underlying integer with a plain cast.
 */
namespace RENDALOR.MolGraph.AtomQualifiers.Connectivity {
    public static class CyclicBCComponentExtension {
        public static int ToInt(this BiConnectedGroup value) {
            return (int) value;
        }
    }
}
