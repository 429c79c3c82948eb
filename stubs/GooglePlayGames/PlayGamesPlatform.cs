// Stand-in for the sign-in plug-in (not the plug-in's code): activating it changes nothing, as the
// stand-in Social API is already the local sign-in.
namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate()
        {
        }
    }
}

namespace GooglePlayGames.BasicApi
{
}
