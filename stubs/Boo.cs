// Stand-in for the few runtime helpers of Boo.Lang and UnityScript.Lang that the scripts
// decompiled from UnityScript call.
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
    }
}
