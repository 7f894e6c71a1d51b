using UnityEngine;
using UnityEngine.UI;

// HUD parts the core does not make (job 23): floating texts, the resource/bot health bar, a hint that
// hides by timer, the compass arrow, and in the world a rocking buoy, rocks of random mesh made by
// InitWorld, and the win screen's "next" button (SceneSwaper). The journal, cooldown and bars are Core's.
public partial class GameScene
{
    partial void Hud()
    {
        Transform playing = gc.playingPanel.transform;

        FloatedText floated = Kit.Add<FloatedText>("FloatedText", hud);
        GameObject floatedItem = Engine.Prefab("FloatedTextItem");
        floatedItem.AddComponent<Text>();
        floatedItem.AddComponent<FloatedTextItem>();
        floated.textPrefab = floatedItem;

        HealthBarResources resourceBar = Kit.Add<HealthBarResources>("ResourceHealth", playing);
        resourceBar.bar = Kit.Obj("ResourceHealthBar", resourceBar.transform, false);
        resourceBar.ind = Kit.Img("ResourceHealthFill", resourceBar.bar.transform);
        resourceBar.text = Kit.Label("ResourceHealthName", resourceBar.bar.transform);
        resourceBar.eliteImage = Kit.Img("ResourceHealthElite", resourceBar.transform, false).gameObject;
        gc.healthBarForResources = resourceBar;

        HideByTimer hint = Kit.Label("Hint", playing, "Walk to a pile and tap the loot button").gameObject.AddComponent<HideByTimer>();
        hint.timer = 5;

        CameraPointer compass = Kit.Img("CompassArrow", playing).gameObject.AddComponent<CameraPointer>();
        compass.pointer = gc.pointer.transform;
        compass.cameraPointer = Kit.Img("CompassCameraMark", playing).transform;

        Kit.At(Kit.Obj("Buoy", world), 5, 0, 5).AddComponent<SimpleRotate>();

        GameObject rock = Engine.Prefab("Rock");
        RandomMesh shape = rock.AddComponent<RandomMesh>();
        rock.AddComponent<MeshFilter>();
        shape.target = rock;
        shape.array = new[] { new Mesh { name = "Rock1" }, new Mesh { name = "Rock2" }, new Mesh { name = "Rock3" } };
        Kit.Add<InitWorld>("InitWorld", world).prefabs = new Object[] { rock };

        SceneSwaper swaper = Kit.Add<SceneSwaper>("SceneSwaper", world);
        Kit.Btn("ButtonNextScene", gc.ScreenWin.transform, swaper.NextScene, "Next");
    }
}
