// Stand-in for UnityEngine.Assertions: the scripts import the namespace; only this holder is needed.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed"); }
    }
}
