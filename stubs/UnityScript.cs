// Stand-in for Unity's UnityScript runtime: the one builtin that GameController calls.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value)
        {
            return value;
        }
    }
}
