/*
 * Builds the game's two scenes, level and resting, in code and registers them with the engine.
 * Start creates the five mask assets once, and both scene builders reuse them for pickups,
 * durability bars and backpack slots. Private serialized fields are filled through Set by name.
 * Each builder only creates objects and adds components; the engine wakes them after the whole
 * scene has been built. The level has the player, floor, wall, pickups, spikes, fish, HUD,
 * backpack and pause menu. The resting scene has only a resting GameState, the floor, the HUD, the
 * backpack and a cursor display.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level and resting scenes, built in code as Unity's scene files would hold them. Private
/// serialized fields are set by reflection, as scene loading does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers used as bit positions in masks: the enemy mask is 1 &lt;&lt; 6 = 64 and the
    /// wall mask is 1 &lt;&lt; 7 = 128.
    /// </summary>
    public const int EnemyLayer = 6;
    public const int WallLayer = 7;

    // Mask assets, shared by both scenes.
    private static MaskDefinition[] masks;

    /// <summary>Starts the world empty, registers both scenes and loads the level.</summary>
    public static void Start()
    {
        // Clears the engine's objects, scenes, input and time first, so calling Start again begins
        // from an empty world.
        Engine.Reset();
        masks = new[]
        {
            Mask("Sad", ScriptableObject.CreateInstance<SadMaskAbility>()),
            Mask("Sadness", ScriptableObject.CreateInstance<SadnessMaskAbility>()),
            Mask("Shame", ScriptableObject.CreateInstance<ShameMaskAbility>()),
            Mask("Silence", ScriptableObject.CreateInstance<SilenceMaskAbility>()),
            Mask("Happiness", ScriptableObject.CreateInstance<HappinessMaskAbility>())
        };
        // Only the Happiness ability gets a wall mask. It is the layer of the Wall box built in
        // BuildLevel, which is what it can climb.
        Set(masks[4].ability, "wallLayers", (LayerMask)(1 << WallLayer));
        Engine.RegisterScene("level", BuildLevel);
        Engine.RegisterScene("resting", BuildResting);
        Engine.LoadScene("level");
    }

    /// <summary>
    /// GetField on the runtime type does not return private fields that are declared on a base
    /// class, so the field must be declared on the target's own type. A name that is not found
    /// gives null, and SetValue then throws.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    private static MaskDefinition Mask(string name, MaskAbility ability)
    {
        MaskDefinition definition = ScriptableObject.CreateInstance<MaskDefinition>();
        // The name and maskID are the same text, for example "Sad Mask". Pickup object names and
        // durability bar names are built from maskID.
        definition.name = definition.maskID = name + " Mask";
        definition.icon = new Sprite(name + " icon");
        definition.ability = ability;
        return definition;
    }

    private static void BuildLevel()
    {
        new GameObject("GameState").AddComponent<GameState>();
        Floor();
        Player();
        // The wall is centred at x 9.5 and is 1 wide and 8 tall, so it spans x 9 to 10 and y 0 to
        // 8, at the right end of the floor.
        Box("Wall", new Vector2(9.5f, 4f), new Vector2(1f, 8f), false).layer = WallLayer;
        // Indexed in parallel with masks, so it needs one entry for each of the five masks. The
        // fifth, the Happiness pickup, sits at x 6, past both fish.
        float[] pickupX = { -2f, -3.5f, -5f, -6.5f, 6f };
        for (int i = 0; i < masks.Length; i++)
            Set(Box(masks[i].maskID + " Pickup", new Vector2(pickupX[i], 0.5f), Vector2.one, true).AddComponent<MaskPickup>(), "maskDefinition", masks[i]);
        // The respawn point at x -8.5 sits to the right of the spikes, which cover x -11 to -10
        // and y 0 to 0.5.
        Box("SpikeRespawnPoint", new Vector2(-8.5f, 0.5f), Vector2.one, true).AddComponent<SpikeRespawnPoint>();
        Box("Spikes", new Vector2(-10.5f, 0.25f), new Vector2(1f, 0.5f), true).AddComponent<Spikes>();
        // The first within a plain mask's reach of the attack point, the second within the Sad mask's.
        float[] fishX = { 1.8f, 3.3f };
        for (int i = 0; i < fishX.Length; i++)
        {
            GameObject fish = Box("Fish " + (i + 1), new Vector2(fishX[i], 0.5f), Vector2.one, true);
            // Puts the fish on the layer that the player's attack enemyLayers mask selects.
            fish.layer = EnemyLayer;
            fish.AddComponent<Fish>();
        }
        Hud();
        Backpack();
        PauseMenu();
    }

    private static void BuildResting()
    {
        // No Player is built here, so the resting scene has one only if it survives the load from
        // the level.
        Set(new GameObject("GameState").AddComponent<GameState>(), "isResting", true);
        Floor();
        Hud();
        Backpack();
        // After the backpack, whose Start locks the cursor.
        new GameObject("DisplayCursor").AddComponent<DisplayCursor>();
    }

    private static GameObject Box(string name, Vector2 position, Vector2 size, bool trigger)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>From x -20 to 9, its top at y 0, with a trigger a little taller that a standing player touches.</summary>
    private static void Floor()
    {
        // Centred at x -5.5 with width 29, it spans x -20 to 9; centred at y -0.5 with height 1,
        // its top is at y 0.
        GameObject floor = Box("Floor", new Vector2(-5.5f, -0.5f), new Vector2(29f, 1f), false);
        floor.tag = "Floor";
        BoxCollider2D top = floor.AddComponent<BoxCollider2D>();
        // The trigger is 1.2 tall and offset by 0.1, so it spans y -1 to 0.2. A player whose
        // bottom is at y 0 therefore overlaps it by 0.2.
        top.size = new Vector2(29f, 1.2f);
        top.offset = new Vector2(0f, 0.1f);
        top.isTrigger = true;
    }

    private static void Player()
    {
        // Centred at y 0.5 with size 1, so its bottom rests exactly on the floor top at y 0.
        GameObject player = Box("Player", new Vector2(0f, 0.5f), Vector2.one, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<PlayerMovementRe>().animator = animator;
        player.AddComponent<PlayerHP>();
        player.AddComponent<MaskInventory>();
        player.AddComponent<MaskEffect>();
        player.AddComponent<MaskController>();
        player.AddComponent<MaskAbilityDriver>();
        PlayerAttack attack = player.AddComponent<PlayerAttack>();
        attack.attackPoint = Child(player, "AttackPoint").transform;
        // The attack point sits 0.5 to the right of the player's centre. With the player at x 0,
        // the fish at 1.8 and 3.3 are 1.3 and 2.8 away from it.
        attack.attackPoint.localPosition = new Vector3(0.5f, 0f, 0f);
        attack.enemyLayers = 1 << EnemyLayer;
        player.AddComponent<LevelRestFlow>();
        player.AddComponent<AlternativeMaskEffect>();
    }

    private static void Hud()
    {
        GameObject hud = new GameObject("HUD");
        Bar<HealthBarUI>(Child(hud, "HealthBar"), "health");
        foreach (MaskDefinition mask in masks)
            Set(Bar<DurabilityBarUI>(Child(hud, mask.maskID + " Durability"), "durability"), "maskDefinition", mask);
    }

    private static T Bar<T>(GameObject bar, string spriteName) where T : MonoBehaviour, new()
    {
        bar.AddComponent<Image>();
        T ui = bar.AddComponent<T>();
        // Eleven steps: index i is named after i times 10 percent, so steps[0] is "health 0%" and
        // steps[10] is "health 100%".
        Sprite[] steps = new Sprite[11];
        for (int i = 0; i < steps.Length; i++)
            steps[i] = new Sprite($"{spriteName} {i * 10}%");
        Set(ui, "sprites", steps);
        return ui;
    }

    private static void Backpack()
    {
        GameObject panel = new GameObject("BackpackPanel");
        // The backpack panel is passed to Inventory as its pauseMenu array.
        new GameObject("Backpack").AddComponent<Inventory>().pauseMenu = new[] { panel };

        // Six slots for owned masks, then three carried slots that are buttons as well as images.
        BackpackUI.OwnedSlot[] owned = new BackpackUI.OwnedSlot[6];
        for (int i = 0; i < owned.Length; i++)
            owned[i] = new BackpackUI.OwnedSlot { iconImage = Child(panel, "Owned " + (i + 1)).AddComponent<Image>() };
        BackpackUI.LoadoutSlot[] carried = new BackpackUI.LoadoutSlot[3];
        for (int i = 0; i < carried.Length; i++)
        {
            GameObject slot = Child(panel, "Carried " + (i + 1));
            carried[i] = new BackpackUI.LoadoutSlot { iconImage = slot.AddComponent<Image>(), button = slot.AddComponent<Button>() };
        }

        BackpackUI ui = panel.AddComponent<BackpackUI>();
        Set(ui, "ownedSlots", owned);
        Set(ui, "loadoutSlots", carried);
        Set(ui, "equippedIcon", Child(panel, "Equipped").AddComponent<Image>());
        Set(ui, "unequipButton", Child(panel, "Unequip").AddComponent<Button>());
        Set(ui, "emptySlotSprite", new Sprite("empty slot"));
    }

    private static void PauseMenu()
    {
        GameObject panel = new GameObject("PausePanel");
        new GameObject("Menu").AddComponent<Menu>().pauseMenu = new[] { panel };

        GameObject resume = Child(panel, "Resume");
        ResumeGame resumeGame = resume.AddComponent<ResumeGame>();
        resumeGame.pauseMenu = new[] { panel };
        // The Resume button calls the ResumeGame on the same object, and that ResumeGame holds the
        // same pause panel.
        resume.AddComponent<Button>().onClick.AddListener(resumeGame.Resume);

        GameObject quit = Child(panel, "Quit");
        quit.AddComponent<Button>().onClick.AddListener(quit.AddComponent<QuitGame>().Quit);
    }
}
