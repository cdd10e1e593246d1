// Stand-in for Boo's runtime (Boo.Lang), which no registry serves: the string joining that the
// scripts call, and one type so that the DynamicDispatching import resolves.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
    }
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
    public delegate object Dispatcher(object target, object[] args);
}
