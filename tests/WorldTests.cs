/*
 * Checks vehicles, bots, trigger zones and the streaming of near and far objects by moving the
 * player with goto and axis commands and reading scene objects. Because GameObject.Find sees only
 * active objects, a null result means a button or object is hidden. Some tests add their own
 * walls, borders and crates through Kit to set up line-of-sight, bot borders and zone occupancy. A
 * destroyed Unity object compares equal to null, which is how the removal of bots is checked.
 */
using System.Globalization;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// Jobs 16-18: vehicles, bots, zones and triggers, played through the host.
public class WorldTests
{
    static GameObject Find(string name) => GameObject.Find(name);
    static Transform Player => Find("FPSController").transform;
    static PlayerData Data => GameController.Instance.playerData;

    // A goto's frame may hold no fixed step, so the player stays a moment for the triggers to see them.
    static void Go(string where)
    {
        Host.Do("goto " + where);
        Host.Do("wait 0.05");
    }

    /// <summary>
    /// The invariant culture writes decimals with a dot on any locale, so the space-separated goto
    /// text parses the same everywhere.
    /// </summary>
    static void Go(Vector3 p) => Go(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", p.x, p.y, p.z));

    [Fact]
    public void BoatSeatsCarriesAndLetsThePlayerOut()
    {
        World.Play();
        Go("Boat");
        Host.Do("tap ButtonEnterBoat");
        Assert.Null(Find("ButtonEnterBoat"));
        Assert.Null(Find("ButtonAttack"));
        Assert.NotNull(Find("ButtonExitBoat"));
        Transform boat = Find("Boat").transform;
        Vector3 at = boat.position;
        Host.Do("axis Vertical 1");
        Host.Do("axis Horizontal 1");
        Host.Do("wait 2");
        Assert.True(Vector3.Distance(at, boat.position) > 1f);
        // The boat must have turned away from world forward, so it has to start facing it.
        Assert.True(Vector3.Distance(Vector3.forward, boat.forward) > 0.2f);
        // While seated, the player is pinned to the seat every frame the boat moves.
        Assert.True(Vector3.Distance(Find("BoatSeat").transform.position, Player.position) < 0.01f);

        Host.Do("axis Vertical 0");
        Host.Do("axis Horizontal 0");
        Host.Do("tap ButtonExitBoat");
        Assert.NotNull(Find("ButtonAttack"));
        Assert.NotNull(Find("ButtonEnterBoat"));
        Assert.Null(Find("ButtonExitBoat"));
        // Leaving the boat must re-enable both movement components that boarding turned off.
        Assert.True(Player.GetComponent<CharacterController>().enabled);
        Assert.True(Player.GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void PlaneBoardsOnTouchFliesAndLetsThePlayerWalkAway()
    {
        World.Play();
        // The plane boards on touch alone, with no button tap.
        Go("Plane");
        VehicleAirplane plane = Object.FindObjectOfType<VehicleAirplane>();
        Transform exit = Find("ButtonExitFromVehicle").transform;
        Assert.True(plane.inAirplane);
        // The exit button is shown and hidden by its scale, not by activation, which is why it can
        // be found before boarding.
        Assert.Equal(Vector3.one, exit.localScale);
        Vector3 at = plane.transform.position;
        Host.Do("axis Vertical 1");
        Host.Do("wait 1");
        Assert.True(Vector3.Distance(at, plane.transform.position) > 1f);
        // Forward input pitches the plane, so its forward vector gains a vertical part.
        Assert.True(Mathf.Abs(plane.transform.forward.y) > 0.05f);
        Assert.True(Vector3.Distance(plane.playerPlace.position, Player.position) < 0.01f);

        Host.Do("tap ButtonExitFromVehicle");
        Assert.False(plane.inAirplane);
        Assert.Equal(Vector3.zero, exit.localScale);
        at = Player.position;
        Host.Do("wait 0.5");
        // The Vertical axis is still held at 1 from earlier, so the freed player walks off more
        // than 2 units in half a second.
        Assert.True(Vector3.Distance(at, Player.position) > 2f);
        Assert.False(plane.inAirplane);
    }

    [Fact]
    public void WolfChasesHitsDiesForLootAndIsReplaced()
    {
        World.Play();
        BotController wolf = Find("WolfSpawn").GetComponentInChildren<BotController>();
        // The player starts 6 units behind the wolf and 1 unit up, close enough for it to chase.
        Go(wolf.transform.position + new Vector3(0, 1, -6));
        float health = Data.healthCurrent;
        Host.Do("wait 4");
        Assert.True(wolf.CurrentDistance < wolf.DistanceToAttack);
        Assert.True(Data.healthCurrent <= health - wolf.Damage);

        int scores = Data.scores, xp = Data.playerXP;
        // GetHit returns true only on the killing hit; the 4 leaves the wolf alive but brings up
        // the resource health bar.
        Assert.False(wolf.GetHit(4));
        Assert.True(GameController.Instance.healthBarForResources.bar.activeSelf);
        Assert.True(wolf.GetHit(6));
        Host.Do("wait 0.1");
        // A kill adds 20 to the score and the wolf's Experience to XP.
        Assert.Equal(scores + 20, Data.scores);
        Assert.Equal(xp + wolf.Experience, Data.playerXP);
        Assert.Equal(BotState.Death, wolf.State);
        // Going away and coming back lets the corpse's loot zone see a fresh entry.
        Go("0 1 20");
        Go(wolf.transform.position);
        Assert.NotNull(Find("ButtonLoot"));

        Go("0 1 -80");
        Host.Do("wait 0.5");
        // Far from the player, the corpse first sinks below ground and then is destroyed.
        Assert.True(wolf.transform.position.y < 0f);
        Host.Do("wait 1.5");
        Assert.True(wolf == null);
        BotController next = Find("WolfSpawn").GetComponentInChildren<BotController>();
        Assert.NotNull(next);
        // The replacement spawns at full health.
        Assert.Equal(next.HealthMax, next.HealthCurrent);

        // A corpse looted empty is gone and replaced too.
        Go("0 1 20");
        Assert.True(next.GetHit(next.HealthMax));
        Go(next.transform.position);
        Host.Do("tap ButtonLoot");
        Host.Do("wait 2");
        Assert.True(next == null);
        Assert.NotNull(Find("WolfSpawn").GetComponentInChildren<BotController>());
    }

    [Fact]
    public void ShooterFiresOnlyWithAClearLineOfSight()
    {
        World.Play();
        // The wall sits on layer 16 between the shooter and the player, and the first wait
        // requires it to block the shot.
        GameObject wall = Kit.At(new GameObject("Wall"), -30, 1, 30);
        Kit.Box(wall, new Vector3(8, 4, 1), false);
        wall.layer = 16;
        Go("-30 1 27");
        float health = Data.healthCurrent;
        Host.Do("wait 1.5");
        Assert.Equal(health, Data.healthCurrent, 0.1f);
        wall.SetActive(false);
        Host.Do("wait 0.5");
        // Once the wall is gone, more than 1.5 health is lost within half a second.
        Assert.True(Data.healthCurrent < health - 1.5f);
    }

    [Fact]
    public void WeakBotTurnsToFleeOnceHurtAndIsGoneSoonAfterLeavingItsBorder()
    {
        World.Play();
        BotController deer = Find("Deer").GetComponent<BotController>();
        GameObject border = Kit.At(new GameObject("DeerBorder"), 30, 1, 40);
        border.tag = "botBorder";
        // The box tagged botBorder marks the area the deer must stay in.
        Kit.Box(border, new Vector3(12, 4, 12));
        Go(deer.transform.position + new Vector3(0, 1, -6));
        Host.Do("wait 0.5");
        Assert.Equal(BotAggressiveness.Weak, deer.BehaviourType);
        deer.GetHit(1);
        Host.Do("wait 0.5");
        Assert.Equal(BotAggressiveness.Flee, deer.BehaviourType);
        Vector3 away = deer.transform.position - Player.position;
        // Zeroing y compares only the horizontal heading: a fleeing deer faces straight away from
        // the player.
        away.y = 0;
        Assert.True(Vector3.Distance(deer.transform.forward, away.normalized) < 0.05f);

        // Out of its border for three seconds, it is gone.
        deer.transform.position = new Vector3(30, 0, 60);
        Host.Do("wait 2.5");
        // Three seconds outside the border: still present at 2.5 seconds, gone by 3.5 seconds.
        Assert.True(deer != null);
        Host.Do("wait 1");
        Assert.True(deer == null);
    }

    [Fact]
    public void FishKeepToTheWater()
    {
        World.Play();
        Transform piranha = Find("Piranha").transform, fish = Find("SimpleFish").transform;
        Vector3 fishStart = fish.position;
        Go("50 1 8");
        Host.Do("wait 8");
        // The piranha stays between the surface at 0 and a metre below it while closing on the
        // player in the water.
        Assert.True(piranha.position.y <= 0f && piranha.position.y > -1f);
        Assert.True(Vector3.Distance(piranha.position, Player.position) < 5f);
        Host.Do("wait 4");
        Assert.True(Vector3.Distance(fishStart, fish.position) < 8.5f);
        // The simple fish keeps within 8.5 of its start and faces roughly world back, a yaw near
        // 180.
        Assert.InRange(fish.eulerAngles.y, 150f, 210f);
    }

    [Fact]
    public void HarmZoneHurtsEveryPeriodWhileInside()
    {
        World.Play();
        Go("HarmZone");
        float health = Data.healthCurrent;
        Host.Do("wait 1");
        // Inside the zone, the player loses about 4 in the first second; outside, nothing.
        Assert.Equal(health - 4f, Data.healthCurrent, 0.5f);
        Go("10 1 -30");
        health = Data.healthCurrent;
        Host.Do("wait 1");
        Assert.Equal(health, Data.healthCurrent, 0.5f);
    }

    [Fact]
    public void ZonesFollowThePlayer()
    {
        World.Play();
        Transform world = Find("World").transform;
        // Only the bush near the player is active at the start, and going 90 units away swaps
        // which one is shown.
        Assert.True(world.Find("BushNear").gameObject.activeSelf);
        Assert.False(world.Find("BushFar").gameObject.activeSelf);
        Go("0 1 -90");
        Assert.False(world.Find("BushNear").gameObject.activeSelf);
        Assert.True(world.Find("BushFar").gameObject.activeSelf);

        // The boat's ButtonTrigger: its tap button stays while any body on the player's layer is
        // inside; a bot swimming in does not show it.
        ButtonTrigger zone = Find("BoatZone").GetComponent<ButtonTrigger>();
        int entered = 0, left = 0;
        zone.enterTriggerEvent.AddListener(() => entered++);
        zone.exitTriggerEvent.AddListener(() => left++);
        Go("Boat");
        Assert.NotNull(Find("ButtonEnterBoat"));
        // Entry and exit events count zone-wide, not per body: enter fires on the first body in
        // and exit on the last body out.
        Assert.Equal((1, 0), (entered, left));
        GameObject crate = Kit.At(new GameObject("Crate"), 50, 1, 2);
        crate.layer = Player.gameObject.layer;
        crate.AddComponent<Rigidbody>();
        Kit.Box(crate, Vector3.one, false);
        // The short wait lets physics register the crate inside the zone before the player leaves.
        Host.Do("wait 0.05");
        Go("50 1 20");
        // The crate is on the player's layer, so the button stays after the player has gone.
        Assert.NotNull(Find("ButtonEnterBoat"));
        crate.transform.position = new Vector3(50, 1, 30);
        Host.Do("wait 0.1");
        Assert.Null(Find("ButtonEnterBoat"));
        // Moving the crate out empties the zone, which fires the single exit.
        Assert.Equal((1, 1), (entered, left));
        Find("Piranha").transform.position = new Vector3(50, 1.5f, 0);
        Host.Do("wait 0.1");
        // The piranha is on another layer, so swimming in does not bring the button back.
        Assert.Null(Find("ButtonEnterBoat"));

        Go("Campfire");
        // The campfire's zone sets nearFire on entry and clears it on exit.
        Assert.True(Data.nearFire);
        Go("0 1 0");
        Assert.False(Data.nearFire);
    }
}
