// The host example: does Unity's part for the game's scripts. It builds the menu scene (build
// index 0) and the game scene (1) as the inspector would wire them, with one blank object for each
// name and no art, runs the frame loop of the engine stand-in (stubs/), and passes the player's
// input, one command a line: click METHOD [N], walk NAME, aim NAME, fire SECONDS, wait SECONDS, show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using DinoFracture;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps its state in statics. Start must run before Run, because Run and Show look objects up by
/// name in the scene that is loaded.
/// </summary>
public static class Host
{
    /// <summary>
    /// The name that the crosshair is moved onto before each frame. While it is null the crosshair
    /// is left where it is.
    /// </summary>
    static string aimed;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends when input runs out or when Run reports that the game has quit. All of the
        // work happens in the condition.
        while ((line = Console.ReadLine()) != null && Run(line, Console.Out)) { }
    }

    public static void Start()
    {
        // Clears any earlier aim, so a second Start begins with no target.
        aimed = null;
        // The scene builders are passed as methods, not run here. One frame is stepped before any
        // command is read.
        Engine.Start(Menu, Game);
        Step();
    }

    /// <summary>Carries out one command; false once the game has quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        // Removing empty entries lets extra spaces through. A blank line does nothing and keeps
        // the game running.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // arg is null for a one-word command. fire and wait would then throw in float.Parse.
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                var ui = GameObject.Find("UIManager").GetComponent<UIManager>();
                // Calls a public UIManager method by name through reflection, with each further
                // word parsed as an int argument, so "click METHOD 2" calls METHOD(2). If no
                // method has that name, GetMethod gives null and the Invoke call throws.
                typeof(UIManager).GetMethod(arg).Invoke(ui, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                Step();
                break;
            case "walk":
                // An object name is tried before a tag. walk Cog finds the pickup named Cog, while
                // walk CogPickup falls through to the first object with that tag.
                var place = GameObject.Find(arg) ?? GameObject.FindGameObjectsWithTag(arg).FirstOrDefault();
                if (place == null) output.WriteLine("nothing named " + arg);
                else GameObject.Find("Player").transform.position = place.transform.position;
                Step();
                break;
            case "aim":
                // Takes effect on the next frame. aim with no name sets aimed to null, which stops
                // the crosshair from following.
                aimed = arg;
                break;
            case "fire":
                // Fire1 stays held for the whole wait, so ActiveWeapon sees the button down every
                // frame. It is released before one more frame, so ActiveWeapon then sees it up and
                // calls StopFiring.
                Input.held.Add("Fire1");
                Wait(float.Parse(arg));
                Input.held.Remove("Fire1");
                Step();
                break;
            case "wait":
                Wait(float.Parse(arg));
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("commands: click METHOD [N], walk NAME, aim NAME, fire SECONDS, wait SECONDS, show");
                break;
        }
        // Checked after every command, so a quit that happens in the middle of a wait still ends
        // Main's loop.
        return !Application.quitRequested;
    }

    public static void Wait(float seconds)
    {
        // Each frame advances t by Time.deltaTime. If deltaTime were 0.02, wait 1 would run 50
        // frames. A zero or negative time runs no frame, and the loop stops early once the game
        // has quit.
        for (float t = 0; t < seconds && !Application.quitRequested; t += Time.deltaTime) Step();
    }

    /// <summary>One frame; the crosshair follows the first hittable object of the aimed name.</summary>
    static void Step()
    {
        if (aimed != null)
        {
            // Picks the first non-trigger collider that has the aimed name itself or whose parent
            // has it. aim DoorTarget matches a door target by its own name, and aim TheDoor
            // matches one through its parent. Trigger pickups and event markers are never chosen.
            var target = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .FirstOrDefault(c => !c.isTrigger && (c.name == aimed || c.transform.parent != null && c.transform.parent.name == aimed));
            var cross = GameObject.Find("CrossHairTarget");
            // When nothing matches, or there is no crosshair as in the menu scene, the crosshair
            // stays put.
            if (target != null && cross != null) cross.transform.position = target.transform.position;
        }
        // The crosshair is moved before the frame, so shots fired in this frame head for the
        // target's current spot.
        Engine.Frame();
    }

    static void Show(TextWriter o)
    {
        o.WriteLine($"scene {Engine.sceneIndex}, {Time.time:0.00} s");
        var ui = GameObject.Find("UIManager").GetComponent<UIManager>();
        var canvases = new[] { ui.BG, ui.TitleScreen, ui.MainMenu, ui.MissionSelect, ui.LockerScreen, ui.WeaponSelect, ui.BuildingScreen, ui.LoadingScreen };
        // Lists only enabled canvases and active skins, which shows the current screen and skin.
        o.WriteLine($"menu: state {ui.GameState}; canvases on: {string.Join(" ", canvases.Where(c => c.enabled).Select(c => c.name))}; " +
            $"loading {ui.loadingSlider.value:0.##}, alpha {ui.canvasGroup.alpha:0.##}; skin {ui.skinNumber}: {string.Join(" ", ui.Skins.Where(s => s.activeSelf).Select(s => s.name))}");
        var player = GameObject.Find("Player");
        // The menu scene has no Player, so Show stops after the menu line there.
        if (player == null) return;
        var pm = player.GetComponent<PlayerManager>();
        var health = player.GetComponent<Health>();
        o.WriteLine($"player at {player.transform.position}: health {health.currentHealth}/{health.maxHealth}; model {string.Join(" ", pm.models.Where(m => m.activeSelf).Select(m => m.name))}; " +
            $"weapon {(pm.Pistol.activeSelf ? "Pistol" : pm.Rifle.activeSelf ? "Rifle" : "none")}; aiming at {aimed ?? "nothing"}");
        // Skip(1) drops HUD's own transform, which GetComponentsInChildren returns first, leaving
        // its descendants at any depth.
        o.WriteLine("screen: " + string.Join(", ", GameObject.Find("HUD").GetComponentsInChildren<Transform>().Skip(1).Select(t => Describe(t.gameObject))));
        foreach (var e in Object.FindObjectsOfType(typeof(AiAgent)).Cast<AiAgent>())
            o.WriteLine($"ground enemy {e.name} at {e.transform.position}: {e.stateMachine?.currentState}, health {e.GetComponent<Health>().currentHealth}");
        foreach (var f in Object.FindObjectsOfType(typeof(FlyingHealth)).Cast<FlyingHealth>())
            o.WriteLine($"flying enemy {f.name} at {f.transform.position}: health {f.currentHealth}");
        foreach (var f in Object.FindObjectsOfType(typeof(FlyingHealthBuilding)).Cast<FlyingHealthBuilding>())
            o.WriteLine($"building raider {f.name} at {f.transform.position}: health {f.currentHealth}");
        // This dashed name must match the container Game creates and the container under which
        // FlyingEnemy.DeathEffect places dropped pickups.
        o.WriteLine("pickups: " + string.Join(", ", GameObject.Find("---PickUps----------------------").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name)));
        var door = GameObject.Find("TheDoor").GetComponent<DoorEvent>();
        var building = GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>();
        o.WriteLine($"door: health {door.currentHealth}/{door.DoorHealthMax}, enemies out {door.spawnedEnemies}; " +
            $"building: health {building.currentHealth}/{building.BuildingHealthMax}, parts {building.completedParts}/{building.BuildingBar.maxValue}");
    }

    static string Describe(GameObject go)
    {
        var text = go.GetComponent<Text>();
        var slider = go.GetComponent<Slider>();
        // Appends the quoted text of a Text and the value/max of a Slider. For example, a door bar
        // at 30 of 300 prints "DoorHealthBar 30/300".
        return go.name + (text != null ? $" \"{text.text}\"" : "") + (slider != null ? $" {slider.value}/{slider.maxValue}" : "");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 at = default)
    {
        // The tag and active flag are set before parenting. The position is local, so at is
        // relative to the parent, or world-space when there is no parent.
        var go = new GameObject(name) { tag = tag, activeSelf = active };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = at;
        return go;
    }

    static GameObject Solid(GameObject go, float radius, bool trigger = false)
    {
        // Gives the object a sphere of the given radius. Trigger spheres are passed over by
        // Physics.Raycast and by the crosshair search in Step.
        var c = go.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Names run from name0 upward, so count 3 gives Skin0 to Skin2. The objects start inactive
    /// unless active is passed.
    /// </summary>
    static GameObject[] Objs(string name, int count, GameObject parent, bool active = false) =>
        Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();

    /// <summary>
    /// Returns the component, not the object, so callers use .gameObject when they need the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true, Vector3 at = default) where T : Component, new() =>
        Obj(name, parent, active, at: at).AddComponent<T>();

    static void Menu()
    {
        // The eight canvases are children of the UIManager object. The GameManager and the camera
        // sit at the root of the scene.
        var ui = Add<UIManager>("UIManager");
        var menu = ui.gameObject;
        ui.BG = Add<Canvas>("BG", menu);
        ui.TitleScreen = Add<Canvas>("TitleScreen", menu);
        ui.MainMenu = Add<Canvas>("MainMenu", menu);
        ui.MissionSelect = Add<Canvas>("MissionSelect", menu);
        ui.LockerScreen = Add<Canvas>("LockerScreen", menu);
        ui.WeaponSelect = Add<Canvas>("WeaponSelect", menu);
        ui.BuildingScreen = Add<Canvas>("BuildingScreen", menu);
        ui.LoadingScreen = Add<Canvas>("LoadingScreen", menu);
        // The CanvasGroup sits on the LoadingScreen object itself, so its alpha belongs to that
        // canvas.
        ui.canvasGroup = ui.LoadingScreen.gameObject.AddComponent<CanvasGroup>();
        ui.loadingSlider = Add<Slider>("LoadingSlider", ui.LoadingScreen.gameObject);
        ui.Skins = Objs("Skin", 3, menu);
        // Objs leaves every skin inactive, so the first is switched on to make one skin visible at
        // the start.
        ui.Skins[0].activeSelf = true;
        Add<GameManager>("GameManager");
        Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
    }

    static void Game()
    {
        Obj("Main Camera", tag: "MainCamera", at: new Vector3(0, 20, -30)).AddComponent<Camera>();
        var pickups = Obj("---PickUps----------------------");
        // One cog already lies in the scene at (0,0,-5). The cog prefab on the next line is a
        // separate object that enemies are given to drop.
        Solid(Obj("Cog", pickups, tag: "CogPickup", at: new Vector3(0, 0, -5)), 0.5f, true);
        var cog = Engine.Prefab(Solid(Obj("Cog", tag: "CogPickup"), 0.5f, true));
        var healthpack = Engine.Prefab(Solid(Obj("HealthPack"), 0.5f, true));
        // Only the health pack gets a Rigidbody and a HealthPickup; the cog prefab has neither.
        healthpack.AddComponent<Rigidbody>();
        healthpack.AddComponent<HealthPickup>();

        // The player's radius-1 sphere is not a trigger, so bullets and the crosshair search can
        // hit it.
        var player = Solid(Obj("Player"), 1f);
        player.AddComponent<Rigidbody>().isKinematic = true;
        var pm = player.AddComponent<PlayerManager>();
        var health = player.AddComponent<Health>();
        health.maxHealth = 100;
        // Wires the HitBox to this Health, so a bullet that strikes the player's sphere reaches
        // this Health along with the bullet's direction.
        player.AddComponent<HitBox>().health = health;
        // The held gun is aimed at this object, which Step moves onto the aimed target.
        player.AddComponent<ActiveWeapon>().crossHairTarget = Obj("CrossHairTarget").transform;
        pm.models = Objs("Model", 3, player, true);
        // Both guns start hidden. Each frame ActiveWeapon replaces the damage given here with its
        // own damage raised by the boost, so only the fire rate matters: 4 shots a second for the
        // pistol and 10 for the rifle.
        pm.Pistol = Gun<RaycastWeapon>("Pistol", player, false, 4f, 10f).gameObject;
        pm.Rifle = Gun<RaycastWeapon>("Rifle", player, false, 10f, 10f).gameObject;

        var hud = Obj("HUD");
        pm.cogAmountText = Add<Text>("Cogs", hud);
        pm.damageBoost = Add<Text>("DamageBoost", hud);
        // The two texts are listed by their objects, together with a WeaponHUD that starts hidden.
        pm.UIElements = new[] { pm.cogAmountText.gameObject, pm.damageBoost.gameObject, Obj("WeaponHUD", hud, false) };
        pm.MissionUIElements = Objs("Mission", 7, hud);
        pm.deathUI = Obj("DeathScreen", hud, false);

        // The ground-enemy prefab is built once and cloned into each enemy group below.
        var groundEnemy = GroundEnemy(cog, healthpack);
        Solid(Obj("PistolPickup", tag: "Pistol", at: new Vector3(5, 0, 0)), 1f, true);
        Solid(Obj("RiflePickup", tag: "Rifle", at: new Vector3(-5, 0, 0)), 1f, true);
        Solid(Obj("BuildingPlans", tag: "BuildingPlans", at: new Vector3(0, 0, 20)), 1f, true);
        // Starts inactive at (30,0,20) with one ground enemy cloned inside, so that enemy stays
        // inactive until the group is turned on.
        pm.Mission2Enemies = Obj("Mission2Enemies", active: false, at: new Vector3(30, 0, 20));
        Object.Instantiate(groundEnemy, pm.Mission2Enemies.transform);
        Obj("Lookout", at: new Vector3(30, 0, 30));
        pm.PrepareTheDoor = Obj("PrepareTheDoor", active: false);
        Solid(Obj("DoorEventPrep", pm.PrepareTheDoor, tag: "DoorEventPrep", at: new Vector3(0, 0, 40)), 1f, true);
        pm.PreEnemies = Obj("PreEnemies", active: false, at: new Vector3(-30, 0, 40));
        Object.Instantiate(groundEnemy, pm.PreEnemies.transform);
        pm.DoorStartTrigger = Solid(Obj("DoorStartTrigger", active: false, tag: "DoorEvent", at: new Vector3(0, 0, 50)), 1f, true);
        pm.PostDoorAttack = Obj("PostDoorAttack", active: false);
        Solid(Obj("BuildingEventStart", pm.PostDoorAttack, tag: "BuildingEventStart", at: new Vector3(0, 0, 80)), 1f, true);

        var door = Add<DoorEvent>("TheDoor", at: new Vector3(0, 0, 60));
        // Three hidden targets at x = -3, 0 and 3 (3*i-3 for i = 0, 1, 2), two units up, as
        // children of the door.
        door.targets = Enumerable.Range(0, 3).Select(i => Solid(Obj("DoorTarget", door.gameObject, false, at: new Vector3(3 * i - 3, 2, 0)), 0.5f)).ToArray();
        door.door1 = Add<FractureGeometry>("DoorLeft", door.gameObject).gameObject;
        door.door2 = Add<FractureGeometry>("DoorRight", door.gameObject).gameObject;
        door.maxTime = 3f;
        door.DoorHealthMax = 300f;
        door.impactParticle = Engine.Prefab(Obj("ImpactEffect"));
        var doorBar = Obj("DoorHealth", hud);
        // The order is intro, shoot-the-targets prompt, health-bar holder, destroyed message. Only
        // the bar holder starts active.
        door.UIElements = new[] { Obj("DoorIntro", hud, false), Obj("DoorShootTargets", hud, false), doorBar, Obj("DoorDestroyed", hud, false) };
        door.HealthBar = Add<Slider>("DoorHealthBar", doorBar);
        door.SpawnPointContainer = Spawns("DoorSpawns", "DoorSpawn", new Vector3(0, 0, 55));
        // Door flyers stop 6 units short of their destination, while the building raiders below
        // stop at 4.
        door.enemies = new[] { Flyer<FlyingEnemy, FlyingHealth, AiFlyingWeapon, EnemyWeapon>("FlyingEnemy", cog, healthpack, 6f) };
        door.maxEnemies = 3;
        door.maxSpawnDelay = 2f;
        door.DoorExplode = Add<AudioSource>("DoorExplode", door.gameObject);
        door.DoorRubble = Add<AudioSource>("DoorRubble", door.gameObject);

        var building = Add<BuildingEvent>("BuildingContainer", at: new Vector3(0, 0, 100));
        var container = building.gameObject;
        building.BuildingHealthMax = 100f;
        building.nukeParticle = Obj("NukeEffect", container, false);
        building.DustCloud = Add<ParticleSystem>("DustCloud", container);
        // The scaffold starts inactive and shares the building's DustCloud.
        var scaffold = Add<ScaffoldLerp>("Scaffold", container, false);
        scaffold.lerpTime = 2f;
        scaffold.moveDistance = -10f;
        scaffold.DustCloud = building.DustCloud;
        building.scaffoldObject = scaffold.gameObject;
        var bars = Obj("BuildingBars", hud);
        building.UIElements = new[] { Obj("BuildingIntro", hud, false), Obj("BuildingProtect", hud, false), bars };
        building.HealthBar = Add<Slider>("BuildingHealthBar", bars);
        building.BuildingBar = Add<Slider>("BuildingProgressBar", bars);
        building.gameComplete = Obj("GameComplete", hud, false);
        building.missionFailed = Obj("MissionFailed", hud, false);
        building.SpawnPointContainer = Spawns("BuildingSpawns", "BuildingSpawn", new Vector3(0, 0, 100));
        building.enemies = new[] { Flyer<FlyingEnemyBuilding, FlyingHealthBuilding, AiFlyingWeaponBuilding, BuildingWeapon>("FlyingEnemyBuilding", cog, healthpack, 4f) };
        building.maxEnemies = 4;
        building.maxSpawnDelay = 3f;
        building.scaffoldNoise = Add<AudioSource>("ScaffoldNoise", container);
        building.buildingExplode = Add<AudioSource>("BuildingExplode", container);
        // Three EnemyTargetPoint spheres stand around the building, 8 units out and one unit up.
        foreach (var at in new[] { new Vector3(-8, 1, 0), new Vector3(8, 1, 0), new Vector3(0, 1, 8) })
            Solid(Obj("TargetPoint", container, tag: "EnemyTargetPoint", at: at), 1f);

        // Per tier, the armory gets two lower, two middle and one top BuildingLerp part, each tier
        // with one BuildingLerpQuick detail. All of them start inactive because Parts relies on
        // the Objs default.
        var armory = Add<BuildArmory>("Armory", container);
        armory.buildspeed = 2f;
        armory.quickbuild = 0.5f;
        armory.LowerParticle = Add<ParticleSystem>("LowerParticle", armory.gameObject).gameObject;
        armory.MiddleParticle = Add<ParticleSystem>("MiddleParticle", armory.gameObject).gameObject;
        armory.TopParticle = Add<ParticleSystem>("TopParticle", armory.gameObject).gameObject;
        armory.LowerParts = Parts<BuildingLerp>("LowerPart", 2, armory.gameObject);
        armory.LowerPartsDetail = Parts<BuildingLerpQuick>("LowerDetail", 1, armory.gameObject);
        armory.MiddleParts = Parts<BuildingLerp>("MiddlePart", 2, armory.gameObject);
        armory.MiddlePartsDetail = Parts<BuildingLerpQuick>("MiddleDetail", 1, armory.gameObject);
        armory.TopParts = Parts<BuildingLerp>("TopPart", 1, armory.gameObject);
        armory.TopPartsDetail = Parts<BuildingLerpQuick>("TopDetail", 1, armory.gameObject);
    }

    static GameObject[] Parts<T>(string name, int count, GameObject parent) where T : Component, new()
    {
        var parts = Objs(name, count, parent);
        foreach (var part in parts) part.AddComponent<T>();
        return parts;
    }

    static GameObject Spawns(string name, string tag, Vector3 at)
    {
        // The container starts inactive at the given position. Its three points sit at x = -12, 0
        // and 12 relative to it, 8 up and 10 ahead, each carrying the given tag.
        var container = Obj(name, active: false, at: at);
        foreach (var x in new[] { -12f, 0f, 12f }) Obj(tag + "Point", container, tag: tag, at: new Vector3(x, 8, 10));
        return container;
    }

    static T Gun<T>(string name, GameObject parent, bool active, float fireRate, float damage) where T : RaycastWeapon, new()
    {
        var gun = Add<T>(name, parent, active, new Vector3(0, 0.5f, 0.5f));
        // Bullets start from the gun's own position.
        gun.raycastOrigin = gun.transform;
        gun.fireRate = fireRate;
        gun.damage = damage;
        return gun;
    }

    static UIHealthBar HealthBar(GameObject owner)
    {
        // Both the bar and its foreground get a RectTransform 100 wide, and the bar follows the
        // owner's transform.
        var bar = Add<UIHealthBar>("HealthBar", owner);
        bar.gameObject.AddComponent<Canvas>();
        bar.gameObject.AddComponent<RectTransform>().rect.width = 100;
        bar.target = owner.transform;
        bar.backgroundImage = Add<Image>("Background", bar.gameObject);
        bar.foregroundImage = Add<Image>("Foreground", bar.gameObject);
        bar.foregroundImage.gameObject.AddComponent<RectTransform>().rect.width = 100;
        return bar;
    }

    static GameObject GroundEnemy(GameObject cog, GameObject healthpack)
    {
        var enemy = Engine.Prefab(Obj("GroundEnemy"));
        enemy.AddComponent<NavMeshAgent>().speed = 3f;
        // Sight reaches 15 units and attacks start within 10.
        enemy.AddComponent<AiAgent>().config = new AiAgentConfig { maxSightDistance = 15f, AttackRange = 10f };
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Ragdoll>();
        var health = enemy.AddComponent<Health>();
        health.maxHealth = 50;
        // Hips holds the enemy's only collider, one unit up, and its HitBox passes damage to the
        // root's Health. Animator.GetBoneTransform finds bones by name, so this object also serves
        // as the hips bone.
        var hips = Solid(Obj("Hips", enemy, at: new Vector3(0, 1, 0)), 1f);
        hips.AddComponent<Rigidbody>();
        hips.AddComponent<HitBox>().health = health;
        // Fires 2 shots a second for 2 damage, and is handed over directly as currentWeapon.
        enemy.AddComponent<AiFlyingWeapon>().currentWeapon = Gun<EnemyWeapon>("Gun", enemy, true, 2f, 2f);
        var death = enemy.AddComponent<DeathEffect>();
        death.cogPickup = cog;
        death.healthpack = healthpack;
        death.minimapIcon = Obj("MinimapIcon", enemy);
        HealthBar(enemy);
        Add<SkinnedMeshRenderer>("Mesh", enemy);
        return enemy;
    }

    /// <summary>A flying enemy prefab; the door's and the building's kinds have the same fields.</summary>
    static GameObject Flyer<TEnemy, THealth, TDriver, TGun>(string name, GameObject cog, GameObject healthpack, float stoppingDistance)
        where TEnemy : MonoBehaviour, new() where THealth : MonoBehaviour, new() where TDriver : MonoBehaviour, new() where TGun : RaycastWeapon, new()
    {
        var root = Engine.Prefab(Obj(name));
        var agent = root.AddComponent<NavMeshAgent>();
        agent.speed = 6f;
        agent.stoppingDistance = stoppingDistance;
        // dynamic is needed because the type parameters are only constrained to MonoBehaviour. The
        // fields below are resolved by name at run time, so a field the type lacks throws
        // RuntimeBinderException there.
        dynamic enemy = root.AddComponent<TEnemy>();
        dynamic health = root.AddComponent<THealth>();
        health.maxHealth = 20f;
        root.AddComponent<TDriver>();
        root.AddComponent<SpawnParticle>().spawnParticles = new[] { Engine.Prefab(Obj("SpawnFlash")), Engine.Prefab(Obj("SpawnSmoke")) };
        enemy.maxDistance = 1f;
        enemy.maxTime = 0.5f;
        // Two models, each a solid sphere with a Barrel child holding a gun. Objs leaves them
        // inactive, and FlyingEnemy.Start shows one of them at random.
        enemy.models = Objs("Model", 2, root);
        foreach (GameObject model in enemy.models)
        {
            Solid(model, 1f);
            Gun<TGun>("Gun", Obj("Barrel", model), true, 2f, 3f);
        }
        enemy.minimapIcon = Obj("MinimapIcon", root);
        enemy.deathParticle = Obj("DeathEffect", root, false);
        enemy.cogPickup = cog;
        enemy.healthpack = healthpack;
        enemy.deathFX = root.AddComponent<AudioSource>();
        // With a single clip, FlyingEnemy.DeathEffect's random pick always lands on it.
        enemy.deathSplodes = new[] { new AudioClip { name = "Explosion" } };
        HealthBar(root);
        return root;
    }
}
