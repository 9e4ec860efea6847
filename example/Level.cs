// The host's part, which a scene and the engine's editor do in Unity: level 0 with the game's
// objects and the values a scene gives their fields, the status line and the restart click.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    public static GameObject restartButton, restartPanel, youWin, pressE, findeNest;
    public static Slider healthBar, staminaBar, expirienceBar, eggBar;
    public static Text savesCount;
    public static Camera camera;
    public static GameUtils gameUtils;

    public static void Load()
    {
        if (Application.levels.Count == 0) Application.levels.Add(Build);
        Application.LoadLevel(0);
    }

    static void Build()
    {
        // Prefabs: kept inactive, so that only their copies run.
        var bullet = Prefab("Bullet");
        Sphere(bullet, 0.2f, true);
        bullet.AddComponent<Bullet>().destroyEffect = Effect("BulletHit", 0.5f);

        var minion = Prefab("Minion");
        Sphere(minion, 0.4f, false);
        minion.AddComponent<NavMeshAgent>();
        minion.AddComponent<Animator>();
        var egg = Prefab("Egg").AddComponent<Egg>();
        egg.growTime = 3;
        egg.minion = minion.AddComponent<Minion>();

        var bazooka = Enemy<Bazooka>("Bazooka", bullet);
        var riffle = Enemy<Riffle>("Riffle", bullet);
        riffle.source = riffle.gameObject.AddComponent<AudioSource>();
        var tank = Enemy<Tank>("Tank", bullet);
        tank.source = tank.gameObject.AddComponent<AudioSource>();
        tank.dieEffect = Effect("Explosion", 2);
        var copter = Enemy<Copter>("Copter", bullet);
        copter.dieEffect = Effect("Crash", 2);

        // What the screen shows.
        savesCount = new GameObject("SavesCount").AddComponent<Text>();
        var bars = new GameObject("Bars");
        healthBar = bars.AddComponent<Slider>();
        staminaBar = bars.AddComponent<Slider>();
        expirienceBar = bars.AddComponent<Slider>();
        eggBar = bars.AddComponent<Slider>();
        restartButton = Make("RestartButton", Vector3.zero);
        restartPanel = Make("RestartPanel", Vector3.zero);
        youWin = Make("YouWin", Vector3.zero);
        pressE = Make("PressE", Vector3.zero);
        findeNest = new GameObject("FindeNest");

        var manager = Make("GameManager", Vector3.zero);
        var gameManager = manager.AddComponent<GameManager>();
        gameManager.savesCount = savesCount;
        gameManager.needToSave = 2;
        gameManager.youWin = youWin;
        gameManager.restart = restartPanel;
        gameUtils = manager.AddComponent<GameUtils>();
        manager.AddComponent<FPSCounter>();
        manager.SetActive(true);

        var player = Make("Player", Vector3.zero);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        var animator = player.AddComponent<Animator>();
        animator.AddState("attackHand", 0.3f, new PlayerAttackState());
        animator.AddState("dodge", 0.4f, new DodgeState());
        animator.AddState("egg", 1, new MakeEggState());
        var body = Make("Body", Vector3.zero, player.transform);
        var fist = Make("Fist", new Vector3(0, 0, 1), body.transform);
        var fistCollider = Sphere(fist, 0.8f, true);
        fistCollider.enabled = false;
        fist.AddComponent<Fist>().source = fist.AddComponent<AudioSource>();
        var fire = Make("Fire", new Vector3(0, 0, 2.5f), body.transform);
        fire.tag = "Fire";
        var fireCollider = Sphere(fire, 2, true);
        fireCollider.enabled = false;
        Set(player.AddComponent<PlayerMonster>(), ("healthBar", healthBar), ("staminaBar", staminaBar),
            ("expirienceBar", expirienceBar), ("eggBar", eggBar), ("restartButton", restartButton),
            ("fireCollider", fireCollider), ("monsterRenderer", player.AddComponent<Renderer>()),
            ("fireObject", player.AddComponent<ParticleSystem>()), ("rotTransform", body.transform),
            ("fistColloder", fistCollider), ("pressE", pressE), ("findeNest", findeNest), ("eggPrefab", egg));
        player.SetActive(true);

        var view = Make("Camera", new Vector3(0, 20, -10));
        camera = view.AddComponent<Camera>();
        var zoomer = view.AddComponent<CamaraZoooooomer>();
        zoomer.camera = camera;
        zoomer.waitTime = 1;
        zoomer.zoooooomCurve = new AnimationCurve(new Keyframe(0, 5), new Keyframe(2, 8));
        view.SetActive(true);

        foreach (var zone in new[] { "Nest", "Drop" })
        {
            var obj = new GameObject(zone) { tag = zone };
            obj.transform.position = new Vector3(0, 0, zone == "Nest" ? 4 : -6);
            Sphere(obj, zone == "Nest" ? 1.5f : 3, true);
        }

        var troops = new GameObject("TroopsSpawnPoint").AddComponent<TroopsSpawnPoint>();
        troops.transform.position = new Vector3(25, 0, 0);
        troops.spawnInterval = 5;
        troops.spawnPoint = troops.transform;
        troops.troops = new[] { bazooka.gameObject, riffle.gameObject };
        var tanks = new GameObject("TankSpawnPoint").AddComponent<TankSpawnPoint>();
        tanks.transform.position = new Vector3(-25, 0, 0);
        tanks.spawnInterval = 10;
        tanks.spawnPoint = tanks.transform;
        tanks.tank = tank;
        var copters = new GameObject("SpawnPoint").AddComponent<SpawnPoint>();
        copters.transform.position = new Vector3(0, 0, 30);
        copters.spawnInterval = 20;
        copters.spawnPoint = copters.transform;
        copters.enemies = new EnemyBase[] { copter };
    }

    /// <summary>
    /// An enemy prefab: its own transform is the muzzle and the bottom, the fire it burns with is
    /// on it, and its effects remove themselves.
    /// </summary>
    static T Enemy<T>(string name, GameObject bullet) where T : EnemyBase, new()
    {
        var obj = Prefab(name);
        obj.tag = "Enemy";
        Sphere(obj, 0.6f, false);
        obj.AddComponent<NavMeshAgent>();
        obj.AddComponent<Animator>();
        var fire = obj.AddComponent<ParticleSystem>();
        var enemy = obj.AddComponent<T>();
        Set(enemy, ("takeDamageEffect", Effect("Hit", 0.5f)), ("bullet", bullet.GetComponent<Bullet>()),
            ("dulo", obj.transform), ("shotParticle", Effect("Shot", 0.2f).GetComponent<ParticleSystem>()),
            ("bottomPoint", obj.transform), ("bloodParticle", Effect("Blood", 10)),
            ("knockBackStrengthInitial", 0.1f), ("knockBackFalloff", 0.5f), ("fireSystem", fire),
            ("fireTime", 3f), ("fireDamage", 5f));
        return enemy;
    }

    static GameObject Effect(string name, float lifeTime)
    {
        var obj = Prefab(name);
        obj.AddComponent<ParticleSystem>();
        obj.AddComponent<AutoDestroy>().lifeTime = lifeTime;
        return obj;
    }

    static GameObject Prefab(string name)
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// A root object is made inactive, to be woken when it is set up; a child is woken with it.
    /// </summary>
    static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        if (parent == null) obj.SetActive(false);
        return obj;
    }

    static Collider Sphere(GameObject obj, float radius, bool isTrigger)
    {
        var collider = obj.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return collider;
    }

    /// <summary>
    /// Sets fields by name, private ones of base classes too, as the engine does from a scene.
    /// </summary>
    static void Set(object target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var type = target.GetType();
            while (type.GetField(name, declared) == null) type = type.BaseType;
            type.GetField(name, declared).SetValue(target, value);
        }
    }

    /// <summary>
    /// Holds the inputs from the next frame on: a name alone is a button, name=value an axis.
    /// </summary>
    public static void Hold(string[] inputs)
    {
        Input.held.Clear();
        Input.axes.Clear();
        foreach (var input in inputs)
        {
            var pair = input.Split('=');
            if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else Input.held.Add(input);
        }
    }

    /// <summary>
    /// The restart button and the restart panel call GameUtils.RestartLevel.
    /// </summary>
    public static void Click()
    {
        if (restartButton.activeSelf || restartPanel.activeSelf) gameUtils.RestartLevel();
        else Debug.Log("nothing to click: neither the restart button nor the restart panel is shown");
    }

    public static string Status()
    {
        var position = PlayerMonster.Instance.transform.position;
        var nearest = Object.FindObjectsOfType<EnemyBase>().OrderBy(e => Vector3.Distance(e.transform.position, position))
            .Select(e => string.Format(CultureInfo.InvariantCulture, "{0} at ({1:f1} {2:f1})", e.GetType().Name, e.transform.position.x, e.transform.position.z))
            .FirstOrDefault();
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:f2} player=({1:f2} {2:f2} {3:f2}) health={4:f2} stamina={5:f2} experience={6:f2} egg={7:f2} saves={8}"
            + " youWin={9} restart={10} pressE={11} findeNest={12} [{13}] camera={14:f2}"
            + " bazookas={15} riffles={16} tanks={17} copters={18} bullets={19} eggs={20} minions={21} nearest enemy: {22}",
            Time.time, position.x, position.y, position.z, healthBar.value, staminaBar.value, expirienceBar.value,
            eggBar.value, savesCount.text, youWin.activeSelf, restartButton.activeSelf || restartPanel.activeSelf, pressE.activeSelf,
            findeNest.activeSelf, string.Join(" ", GUI.labels), camera.orthographicSize,
            Object.FindObjectsOfType<Bazooka>().Length, Object.FindObjectsOfType<Riffle>().Length,
            Object.FindObjectsOfType<Tank>().Length, Object.FindObjectsOfType<Copter>().Length,
            Object.FindObjectsOfType<Bullet>().Length, Object.FindObjectsOfType<Egg>().Length,
            Object.FindObjectsOfType<Minion>().Length, nearest ?? "none");
    }
}
