using UnityEngine;
using UnityEngine.UI;

// Survival, sleep, death and saving (jobs 4, 5, 15, 19): the bed above the water with its sleep button,
// text and faders; the revive, menu and replay buttons of the end screens; the autosave settings; a star
// point over the world with its map point. The stat bars, InventoryStats and the saving bar are Core's.
public partial class GameScene
{
    partial void Survival()
    {
        // Tiredness: the max-energy pool drains slowly (twice as fast while moving) until a sleep.
        pd.maxEnergyRegenPerSecond = -0.1f;
        pd.maxEnergyText = "I am exhausted";
        pd.warmColdText = "I am freezing";
        pd.warmWarmText = "I am too hot";

        gc.btnSleep = Kit.Tap("ButtonSleep", gc.playingPanel.transform, null, false).gameObject;
        Kit.Label("ButtonSleepText", gc.btnSleep.transform, "Sleep");
        gc.textSleeping = Kit.Label("TextSleeping", hud, "Sleeping...").gameObject;
        gc.textSleeping.SetActive(false);
        gc.faderBlack1 = Fader("FaderBlack1");
        gc.faderBlack2 = Fader("FaderBlack2");
        GameObject bed = Kit.At(Kit.Obj("Bed", world), 0, 1, -20);
        Kit.Box(bed, new Vector3(3, 2, 3));
        bed.AddComponent<Sleeping>();

        Kit.Btn("ButtonRevive", gc.ScreenLose.transform, gc.RecurrectPlayer, "Revive");
        foreach (GameObject screen in new[] { gc.ScreenWin, gc.ScreenLose })
        {
            Kit.Btn("ButtonMenu", screen.transform, gc.LoadMenu, "Menu");
            Kit.Btn("ButtonReplay", screen.transform, gc.PrepareToReplay, "Replay");
        }

        saver.isSaving = true;
        saver.saveEvery = 60;

        FlyingStarPoint star = Kit.Add<FlyingStarPoint>("StarPoint1", world);
        Kit.At(star.gameObject, 30, 5, 30);
        Kit.Obj("Star", star.transform);
        star.mapaPoint = Kit.Add<MapPointHolder>("MapPoint1", hud);
        star.ident = 1;
    }

    Image Fader(string name)
    {
        Image fader = Kit.Img(name, canvas);
        fader.color = new Color(0, 0, 0, 0);
        return fader;
    }
}
