using UnityEngine;
using UnityEngine.UI;

// The "menu" scene (build index 0): loading screen, main menu, Play and the game's web page.
public static class MenuScene
{
    public const string Url = "https://example.com/game";

    public static void Build()
    {
        Transform canvas = Kit.Obj("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        MenuManager menu = Kit.Add<MenuManager>("MenuManager");
        menu.loadingMenu = Kit.Obj("LoadingMenu", canvas);
        Kit.Label("LoadingText", menu.loadingMenu.transform, "Loading...");
        menu.mainMenu = Kit.Obj("MainMenu", canvas);
        Kit.Btn("Play", menu.mainMenu.transform, () => menu.LoadLevel("game"));
        Kit.Btn("MoreGames", menu.mainMenu.transform, () => menu.OpenGameURL(Url));
    }
}
