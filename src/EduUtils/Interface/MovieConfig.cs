/*
 * Holds one video request as a shared current config. Create builds a fresh MovieConfig from its
 * arguments, stores it in Current and returns it. The Video scene's navigator reads Current when
 * it starts.
 */
namespace EduUtils.Interface
{
    /// <summary>
    /// What the Video scene plays next and where it goes from there.
    /// </summary>
    public class MovieConfig
    {
        public enum MovieType
        {
            NORMAL
        }

        /// <summary>
        /// Null until Create is first called; each call replaces the previous config, so only the
        /// latest request is kept.
        /// </summary>
        public static MovieConfig Current { get; private set; }

        public string movie;
        public string targetScene;
        public string prevScene;
        public bool showSkip;
        public bool showBack;
        public bool useLoadingScreen;
        public bool showContinue;
        public bool showRestart;
        public MovieType movieType;
        public bool useActionListForNavigation;

        /// <summary>
        /// Every field but useActionListForNavigation must be given; that one is false unless
        /// passed.
        /// </summary>
        public static MovieConfig Create(string movie, string targetScene, string prevScene, bool showSkip, bool showBack, bool useLoadingScreen, bool showContinue, bool showRestart, MovieType movieType, bool useActionListForNavigation = false)
        {
            Current = new MovieConfig
            {
                movie = movie,
                targetScene = targetScene,
                prevScene = prevScene,
                showSkip = showSkip,
                showBack = showBack,
                useLoadingScreen = useLoadingScreen,
                showContinue = showContinue,
                showRestart = showRestart,
                movieType = movieType,
                useActionListForNavigation = useActionListForNavigation
            };
            return Current;
        }
    }
}
