using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The vehicles (job 16): the boat at x 50 on the water, entered by the tap button its ButtonTrigger shows
// while the player is near, and the plane at x -50, boarded on touch and left by "ButtonExitFromVehicle".
public partial class GameScene
{
    partial void Vehicles()
    {
        Transform playing = gc.playingPanel.transform;

        GameObject boatGo = Kit.At(Kit.Obj("Boat", world), 50, 0, 0);
        Kit.Box(boatGo, new Vector3(2, 1, 4), false);
        Rigidbody hull = boatGo.AddComponent<Rigidbody>();
        hull.useGravity = false;
        hull.mass = 5;
        hull.drag = 1;
        hull.angularDrag = 3;
        VehicleBoat boatCar = boatGo.AddComponent<VehicleBoat>();
        boatCar.inVehiclePosition = Mount("BoatSeat", boatGo.transform, 0, 1, 0);
        EventTrigger enter = Kit.Tap("ButtonEnterBoat", playing, null, false);
        Kit.Label("ButtonEnterBoatText", enter.transform, "Enter the boat");
        boatCar.enterButton = enter.gameObject;
        boatCar.exitButton = Kit.Btn("ButtonExitBoat", playing, boatCar.Exit, "Exit", false).gameObject;
        // The zone sits above the water so only bodies standing in the boat or beside it count.
        ButtonTrigger zone = Kit.Add<ButtonTrigger>("BoatZone", boatGo.transform);
        zone.transform.localPosition = new Vector3(0, 1.5f, 0);
        Kit.Box(zone.gameObject, new Vector3(6, 2, 8));
        zone.mask = 1 << player.layer;
        zone.button = enter;
        zone.tapEvent.AddPersistentListener(boatCar.Enter);

        GameObject plane = Kit.At(Kit.Obj("Plane", world), -50, 3, 0);
        Kit.Box(plane, new Vector3(6, 2, 6));
        plane.AddComponent<Rigidbody>().useGravity = false;
        VehicleAirplane air = plane.AddComponent<VehicleAirplane>();
        air.speed = 20;
        air.speedRot = 14;
        air.wheel = Mount("Wheel", plane.transform, 0, -1, 0);
        air.playerPlace = Mount("PlaneSeat", plane.transform, 0, 0.5f, 0);
        // The plane finds its exit button in Awake, so it stays active and is shown by scale.
        GameObject exit = GameController.FindTransform(hud, "ButtonExitFromVehicle").gameObject;
        exit.SetActive(true);
        exit.transform.localScale = Vector3.zero;
        exit.GetComponent<Button>().onClick.AddPersistentListener(air.SetInCarFalse);
    }

    static Transform Mount(string name, Transform parent, float x, float y, float z)
    {
        Transform t = Kit.Obj(name, parent).transform;
        t.localPosition = new Vector3(x, y, z);
        return t;
    }
}
