// Stand-in for the XamEffects package: the start-up call the app makes before using the effects.
namespace XamEffects
{
    public static class Effects
    {
        // Nothing to register here: the attached properties work on their own.
        public static void Init()
        {
        }
    }
}
