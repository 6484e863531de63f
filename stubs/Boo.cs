// Stand-in for Boo's runtime library (Boo.Lang.Runtime), which no registry serves:
// only the member that the converted scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's + with a string on either side: both sides joined as text.
        public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
    }
}
