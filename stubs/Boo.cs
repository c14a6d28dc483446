// Small replacement for Boo.Lang and Boo.Lang.Runtime, which no registry here serves: the interface that
// UnityScript's callables implement, and the runtime's null-safe equality.
namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return object.Equals(lhs, rhs);
        }
    }
}
