// Stand-in for the studio library's namespaces GarmeTo and GarmeTo.Utils: the scripts import them and
// call none of their members.
namespace GarmeTo
{
    internal static class Library { }
}

namespace GarmeTo.Utils
{
    internal static class Library { }
}
