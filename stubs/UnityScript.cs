// Small replacement for UnityScript.Lang, which no registry here serves: the helpers that compiled UnityScript calls.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array)
        {
            return array.Length;
        }
    }

    public static class UnityBuiltins
    {
        public static float parseFloat(int value)
        {
            return value;
        }
    }
}
