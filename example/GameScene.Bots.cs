using System.Collections.Generic;
using UnityEngine;

// The creatures (job 17): a spawn point keeping a wolf alive at z 40, a shooter, a weak deer, a piranha
// (a fish bot) and a simple fish in the water by the boat, and the harm zone at x 10, z -40.
public partial class GameScene
{
    partial void Bots()
    {
        // What a killed bot shows above its body.
        gc.deathArrowPrefab = Engine.Prefab("DeathArrow");

        BotController wolf = Bot(Engine.Prefab("Wolf"), BotType.Default, BotAggressiveness.Aggressive, 10);
        wolf.Scores = 20;
        wolf.gameObject.AddComponent<SkillObject>().skill = Skills.Squirrel;
        BotSpawnPoint spawn = Kit.At(Kit.Obj("WolfSpawn", world), 0, 0, 40).AddComponent<BotSpawnPoint>();
        spawn.prefab = wolf.gameObject;

        BotController shooter = Bot(Kit.At(Kit.Obj("Shooter", world), -30, 0, 40), BotType.Default, BotAggressiveness.Aggressive, 10);
        shooter.canShoot = true;
        shooter.DistanceToAttack = 15;
        shooter.DistanceToFollow = 25;

        Bot(Kit.At(Kit.Obj("Deer", world), 30, 0, 40), BotType.Default, BotAggressiveness.Weak, 6);

        BotController piranha = Bot(Kit.At(Kit.Obj("Piranha", world), 50, -1, 15), BotType.Fish, BotAggressiveness.Aggressive, 4);
        piranha.canMoveInWater = true;
        piranha.Damage = 1;

        Kit.At(Kit.Obj("SimpleFish", world), 60, -1, 20).AddComponent<BotSimpleFish>();

        GameObject harm = Kit.At(Kit.Obj("HarmZone", world), 10, 1, -40);
        Kit.Box(harm, new Vector3(4, 4, 4));
        harm.AddComponent<PeriodicAttackZone>();
    }

    // A bot as its prefab holds it: body, loot trigger, rigidbody (moved by its script), three sounds, a
    // model with its Animator, loot of raw meat. Bots see the player within 12 units unless told otherwise.
    BotController Bot(GameObject go, BotType type, BotAggressiveness behaviour, int health)
    {
        go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        Kit.Box(go, new Vector3(3, 2, 3)).center = new Vector3(0, 1, 0);
        go.AddComponent<Rigidbody>().useGravity = false;
        GameObject model = Kit.Obj("Model", go.transform);
        model.transform.localPosition = new Vector3(0, 1, 0);
        model.AddComponent<Animator>();
        BotController bot = go.AddComponent<BotController>();
        bot.Type = type;
        bot.BehaviourType = behaviour;
        bot.HealthMax = health;
        bot.DistanceToFollow = 12;
        bot.WithAnimation = true;
        bot.AnimationObject = model;
        bot.AttackingPlace = model.transform;
        bot.soundAttack = go.AddComponent<AudioSource>();
        bot.soundGetHit = go.AddComponent<AudioSource>();
        bot.soundDeath = go.AddComponent<AudioSource>();
        LootItem loot = go.GetComponent<LootItem>();
        loot.xp = 10;
        loot.loot = new List<Loot> { new Loot { itemObj = rawMeat, name = rawMeat.itemName, minCount = 2, maxCount = 2, chance = 1 } };
        return bot;
    }
}
