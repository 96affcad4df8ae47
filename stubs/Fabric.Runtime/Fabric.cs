// Stand-in for Fabric's crash reporting: Initialize prints `[fabric] initialized`.
namespace Fabric.Runtime
{
    public static class Fabric
    {
        public static void Initialize() => System.Console.WriteLine("[fabric] initialized");
    }
}
