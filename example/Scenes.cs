// The host's scenes, in build order: each method creates the objects of one scene the way the
// scene would, with blank placeholder sprites and sound clips. Prefabs are built once and kept out
// of the running scene.
using System;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes {
    public const int GroundLayer = 8;
    static GameObject bulletPrefab, deathParticlesPrefab, popupTextPrefab;
    static GameObject[] confettiPrefabs;

    public static void Register() {
        if (SceneManager.scenes.Count > 0) return;
        BuildPrefabs();
        SceneManager.scenes.Add(("Main Menu", MainMenu));
        SceneManager.scenes.Add(("Shop", Shop));
        SceneManager.scenes.Add(("Credits", Credits));
        SceneManager.scenes.Add(("Level 1", Level1));
        SceneManager.scenes.Add(("Text Benchmark", TextBenchmark));
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static TextMeshProUGUI Text(string name, Transform parent) {
        TextMeshProUGUI text = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        text.text = name;
        return text;
    }

    static TextMeshProUGUI[] Texts(Transform parent, params string[] names) => names.Select(n => Text(n, parent)).ToArray();

    static Button Button(string name, Transform parent, Action click) {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.onClick.Add(click);
        return button;
    }

    static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };
    static Sprite Sprite(string name) => new Sprite { name = name };
    static void Draw(GameObject g, Sprite sprite) => g.AddComponent<SpriteRenderer>().sprite = sprite;

    static Collider2D Box(GameObject g, float width, float height, bool trigger = false) {
        Collider2D box = g.AddComponent<Collider2D>();
        (box.size, box.isTrigger) = (new Vector2(width, height), trigger);
        return box;
    }

    static LevelManager Level() => Obj("LevelManager").AddComponent<LevelManager>();

    static void Money(Transform canvas) {
        TextMeshProUGUI text = Text("Money", canvas);
        text.gameObject.AddComponent<Animator>();
        Obj("MoneyManager").AddComponent<MoneyManager>().moneyText = text;
    }

    static void BuildPrefabs() {
        bulletPrefab = Engine.Prefab("Bullet");
        Bullet bullet = bulletPrefab.AddComponent<Bullet>();
        bullet.enemyHitSounds = new[] { Clip("enemy hit 1"), Clip("enemy hit 2") };
        bullet.groundHitSounds = new[] { Clip("ground hit") };
        Box(bulletPrefab, 0.2f, 0.2f, true);
        bulletPrefab.AddComponent<Rigidbody2D>();
        Draw(bulletPrefab, Sprite("bullet"));

        foreach (Weapon weapon in Resources.LoadAll<Weapon>("Weapons")) {
            weapon.prefab = Engine.Prefab(weapon.weaponName);
            Gun gun = weapon.weaponName == "Shotgun" ? weapon.prefab.AddComponent<Shotgun>() : weapon.prefab.AddComponent<Gun>();
            (gun.id, gun.bulletPrefab) = (weapon.id, bulletPrefab);
            (gun.shotSound, gun.reloadSound) = (Clip(weapon.weaponName.ToLower() + " shot"), Clip("reload", 2));
            weapon.prefab.AddComponent<AudioSource>();
            Draw(weapon.prefab, weapon.sprite);
            Obj("Fire Point", weapon.prefab.transform, 0.8f);
        }

        deathParticlesPrefab = Engine.Prefab("Death Particles");
        popupTextPrefab = Engine.Prefab("Popup Text");
        Text("Damage", popupTextPrefab.transform);
        confettiPrefabs = new[] { "red confetti", "blue confetti" }.Select(name => {
            GameObject confetti = Engine.Prefab(name);
            confetti.AddComponent<Confetti>();
            confetti.AddComponent<Image>().sprite = Sprite(name);
            return confetti;
        }).ToArray();
    }

    static void MainMenu() {
        LevelManager level = Level();
        Obj("ShopManager").AddComponent<ShopManager>();
        GameObject music = Obj("MusicManager");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>().tracks = new[] { Clip("track 1", 95), Clip("track 2", 80) };
        Transform canvas = Obj("Canvas").transform;
        Button("Play", canvas, () => level.LoadLevelInt(3));
        Button("Shop", canvas, () => level.LoadLevelString("Shop"));
        Button("Credits", canvas, () => level.LoadLevelString("Credits"));
        Button("Exit", canvas, level.Exit);
    }

    static void Shop() {
        LevelManager level = Level();
        Obj("ShopManager").AddComponent<ShopManager>();
        Transform canvas = Obj("Canvas").transform;
        Money(canvas);
        Inventory inventory = Obj("Inventory").AddComponent<Inventory>();
        CategoryManager categories = Obj("Categories", canvas).AddComponent<CategoryManager>();
        Button("Weapons", categories.transform, categories.ToggleWeapons);
        Button("Equipment", categories.transform, categories.ToggleEquipment);
        Button("Stats", categories.transform, categories.ToggleStats);
        Button("Inventory", categories.transform, categories.ToggleInventory);

        categories.weaponShop = Obj("Weapon Shop", canvas);
        foreach (Weapon weapon in Resources.LoadAll<Weapon>("Weapons")) {
            GameObject display = Obj(weapon.weaponName, categories.weaponShop.transform);
            Transform picture = Obj("Picture", display.transform).AddComponent<Image>().transform;
            Transform buy = Button("Buy " + weapon.weaponName, picture, () => inventory.BuyWeapon(weapon.id)).transform;
            Texts(buy, "Buy", "Cost", "Bought")[2].gameObject.SetActive(false);
            Texts(Obj("Stats", display.transform).transform, "Name", "Damage", "Fire Rate", "Range", "Bullet Speed", "Mag Capacity");
            display.AddComponent<WeaponDisplay>().weapon = weapon;
        }

        categories.equipmentShop = Obj("Equipment Shop", canvas);
        foreach (Equipment equipment in Resources.LoadAll<Equipment>("Equipment")) {
            GameObject display = Obj(equipment.equipmentName, categories.equipmentShop.transform);
            Obj("Picture", display.transform).AddComponent<Image>();
            Texts(Obj("Stats", display.transform).transform, "Name", "Owned", "Description");
            Texts(Button("Buy " + equipment.equipmentName, display.transform, () => inventory.BuyEquipment(equipment.id)).transform, "Buy", "Units", "Cost");
            display.AddComponent<EquipmentDisplay>().equipment = equipment;
        }

        categories.ownedWeapons = Obj("Weapon List", canvas);
        inventory.ownedWeaponsTexts = Texts(categories.ownedWeapons.transform, "Slot 1", "Slot 2", "Slot 3", "Slot 4");
        categories.ownedEquipment = Obj("Equipment List", canvas);
        inventory.ownedEquipmentTexts = Texts(categories.ownedEquipment.transform, "Slot 1", "Slot 2", "Slot 3", "Slot 4");
        categories.subCategories = Obj("Subcategories", canvas);
        Button("Owned Weapons", categories.subCategories.transform, categories.ToggleOwnedWeapons);
        Button("Owned Equipment", categories.subCategories.transform, categories.ToggleOwnedEquipment);
        Button("Back", canvas, level.LoadLastLevel);
    }

    static void Credits() {
        LevelManager level = Level();
        Transform canvas = Obj("Canvas").transform;
        ConfettiSpawner spawner = Obj("ConfettiSpawner").AddComponent<ConfettiSpawner>();
        (spawner.confettiParent, spawner.confettiPrefabs) = (Obj("Confetti", canvas).transform, confettiPrefabs);
        Button("Back", canvas, () => level.LoadLevelString("Main Menu"));
    }

    static void Level1() {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<Camera>();
        CameraController follow = camera.AddComponent<CameraController>();
        Obj("ShopManager").AddComponent<ShopManager>();
        LevelManager level = Level();
        Transform canvas = Obj("Canvas").transform;
        Money(canvas);
        Obj("Inventory").AddComponent<Inventory>();
        GameManager game = Obj("GameManager").AddComponent<GameManager>();
        game.pauseScreen = Panel("Pause Screen", "Paused", canvas, level);
        game.levelEndScreen = Panel("Level End Screen", "Level Complete", canvas, level);
        game.deathScreen = Panel("Death Screen", "You Died", canvas, level);
        Obj("FloatingTextController").AddComponent<FloatingTextController>().popupTextPrefab = popupTextPrefab;
        Obj("Popup Texts Parent", canvas).tag = "Popup Texts Parent";
        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        ui.reloadingText = Text("Reloading...", canvas);
        ui.reloadingText.gameObject.SetActive(false);
        Obj("Junk").tag = "Junk";
        follow.player = Player();

        GameObject floor = Obj("Floor", null, 21, -0.5f);
        (floor.tag, floor.layer) = ("Ground", GroundLayer);
        Box(floor, 52, 1);
        RandomTile grass = new RandomTile { m_Sprites = new[] { Sprite("grass 1"), Sprite("grass 2"), Sprite("grass 3") } };
        WeightedRandomTile stone = new WeightedRandomTile {
            Sprites = new[] { new WeightedSprite { Sprite = Sprite("stone"), Weight = 1 }, new WeightedSprite { Sprite = Sprite("moss"), Weight = 3 } }
        };
        for (int cell = 0; cell < 26; cell++) {
            TileData data = new TileData();
            (cell < 13 ? (Tile)grass : stone).GetTileData(new Vector3Int(cell, -1, 0), new ITilemap(), ref data);
            Draw(Obj("Cell", floor.transform, cell * 2 - 25), data.sprite);
        }
        Box(Obj("Death Collider", null, -6, -0.3f), 2, 1, true).gameObject.tag = "Death Collider";

        Transform waypoints = Obj("Waypoints Parent").transform;
        waypoints.gameObject.tag = "Waypoints Parent";
        foreach (float x in new[] { 12f, 18f, 27f, 33f }) Obj("Waypoint", waypoints, x, 0.5f);
        Enemy(14, 1, 2);
        Enemy(29, 3, 4);

        GameObject chest = Obj("Chest", null, 8, 0.5f);
        Box(chest, 1, 1, true);
        chest.AddComponent<AudioSource>();
        Draw(Obj("Lid", chest.transform), Sprite("chest lid"));
        chest.AddComponent<Chest>().openSound = Clip("chest open");

        GameObject levelEnd = Obj("Level End", null, 45, 0.5f);
        levelEnd.tag = "LevelEnd";
        levelEnd.AddComponent<Animator>();
        Draw(levelEnd, Sprite("flag"));
    }

    static GameObject Panel(string name, string title, Transform canvas, LevelManager level) {
        GameObject screen = Obj(name, canvas);
        Text(title, screen.transform);
        Button("Restart", screen.transform, level.RestartLevel);
        Button("Menu", screen.transform, () => level.LoadLevelString("Main Menu"));
        screen.SetActive(false);
        return screen;
    }

    static Transform Player() {
        GameObject player = Obj("Player", null, 0, 0.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, 1);
        player.AddComponent<AudioSource>();
        Draw(Obj("Face", Obj("Body", player.transform).transform), Sprite("face"));
        for (int i = -1; i <= 1; i++) Obj("Ground Point", player.transform, 0.4f * i, -0.5f);
        GameObject holder = Obj("WeaponHolder", player.transform);
        holder.tag = "WeaponHolder";
        foreach (string part in new[] { "Left Hand", "Right Hand", "Weapons" }) Obj(part, holder.transform);
        holder.AddComponent<WeaponHolder>();
        Player script = player.AddComponent<Player>();
        (script.deathParticlesPrefab, script.groundLayer) = (deathParticlesPrefab, 1 << GroundLayer);
        (script.jumpSounds, script.deathSounds) = (new[] { Clip("jump 1"), Clip("jump 2") }, new[] { Clip("death") });
        return player.transform;
    }

    static void Enemy(float x, int waypoint1, int waypoint2) {
        GameObject enemy = Obj("Enemy", null, x, 0.5f);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 1, 1);
        Draw(enemy, Sprite("enemy"));
        enemy.AddComponent<Enemy>();
        EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
        (movement.waypoint1, movement.waypoint2, movement.speed) = (waypoint1, waypoint2, 2);
    }

    static void TextBenchmark() {
        Obj("Benchmark TMP").AddComponent<Benchmark03>();
        Benchmark03 legacy = Obj("Benchmark Legacy").AddComponent<Benchmark03>();
        legacy.SpawnType = 1;
        legacy.TheFont = new Font { name = "placeholder font", material = new Material { name = "font material" } };
    }
}
