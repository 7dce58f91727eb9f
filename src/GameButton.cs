/*
 * Makes a menu entry open its game movie or, when the game is not owned, show the buy box. Start
 * picks the input path. Entries with sprites use a MouseEventSystem, and others use their UI
 * Button. Entries named game1 or intro always open. Other entries open only when
 * MainInterface.ownsGame is set; otherwise they are grayed out and lead to MainInterface's buy
 * box. Opening builds a movie configuration from the object's name and dispatches a navigation
 * start toward the movie.
 */
using EduUtils.Events;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Interface;
using EduUtils.Interface.Events;
using EduUtils.Interface.Navigation;
using Scripts.Interface;

public class GameButton : MonoBehaviour
{
    MouseEventSystem mouseEventSystem;
    public bool isIntroOffline;

    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        if (spriteRenderers.Length > 0)
        {
            if (MainInterface.ownsGame || name == "game1" || name == "intro")
            {
                mouseEventSystem = gameObject.GetOrAddComponent<MouseEventSystem>();
                // Mouse move capture is switched on globally on the shared processor, not just for
                // this button.
                MouseEventProccessor.Instance.captureMouseMouveEvents = true;
                mouseEventSystem.MouseEvent += HandleMouseEvent;
            }
            else
            {
                foreach (var rend in spriteRenderers)
                {
                    // Each sprite gets its own grayscale component, marking the locked entry.
                    rend.gameObject.AddComponent<_2dxFX_GrayScale>();
                }

                mouseEventSystem = gameObject.GetOrAddComponent<MouseEventSystem>();
                MouseEventProccessor.Instance.captureMouseMouveEvents = true;
                mouseEventSystem.MouseEvent += showBuyBox;
            }
        }
        else
        {
            if (MainInterface.ownsGame || name == "game1" || name == "intro")
            {
                GetComponent<Button>().onClick.AddListener(OpenGame);
            }
            else
            {
                // A plain UI button has no clicked object to pass, so the buy box receives null as
                // its target.
                GetComponent<Button>().onClick.AddListener(() => {showBuyBox(null, MouseEventType.CLICK);});
            }
        }
    }


    void showBuyBox(
        UnityEngine.GameObject target,
        MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            FindObjectOfType<MainInterface>().showBuyBox(target, type);
        }
    }
    void HandleMouseEvent(
        GameObject target,
        MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            OpenGame();
        }
    }

    void OpenGame()
    {
        if (name != "intro")
        {
			// Clicks during a load are dropped, so only one movie start is dispatched.
			if (Navigator.getInstance().isLoading) { return; }
            // The number after "game" names both the movie and the game: "game3" gives "c1i3.mp4"
            // and "cap1game3", and "game03" also gives 3. A name with no number after "game" makes
            // int.Parse throw.
            var movieName = "c1i" + int.Parse(gameObject.name.Replace("game", "")) + ".mp4";
            var gameId = "cap1game" + int.Parse(gameObject.name.Replace("game", ""));

            MovieConfig.Create(movieName, gameId, "Interface", true, true, false, false, false, MovieConfig.MovieType.NORMAL);

            NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START,
                                            NavigationEventParams.NavigationTargetType.MOVIE
                                            , ""));
        }
        else
        {
            MovieConfig.Create("intro.mp4", "Interface", "Interface", true, true, false, false, false, MovieConfig.MovieType.NORMAL);

            NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START,
                                NavigationEventParams.NavigationTargetType.MOVIE
                                , ""));
        }
    }
}
