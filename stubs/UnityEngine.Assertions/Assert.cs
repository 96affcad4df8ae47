// Stand-in for UnityEngine.Assertions: the scripts import the namespace and call nothing in it; a
// namespace with no type does not reach the compiled stand-ins, so this holder stays, empty.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
