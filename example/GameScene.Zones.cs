using UnityEngine;

// Zones (job 18): the Optimizer on the player shows the bushes within 30 units and hides the others. The
// ButtonTrigger is the boat's (Vehicles), the campfire the crafting part's, the harm zone the bots'.
public partial class GameScene
{
    partial void Zones()
    {
        Optimizer optimizer = Kit.Add<Optimizer>("Optimizer", player.transform);
        optimizer.hidedTag = "Bush";
        optimizer.dist = 900;
        optimizer.steps = 5;
        Kit.At(Kit.Obj("BushNear", world), 10, 0, 10).tag = "Bush";
        Kit.At(Kit.Obj("BushFar", world), 0, 0, -100).tag = "Bush";
    }
}
