/*
 * Runs a console session of the game: it builds the scenes, then reads lines from standard input
 * and turns each one into simulated input, a button press, a number of frames or a printed report
 * of the current state. The loop ends when a quit is requested or input runs out. A press or click
 * is queued first and then played in one frame, so it lasts exactly that frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scenes and plays from commands typed one a line, until Quit or the end of
/// input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Animator bool parameters that show reports, listed only when they are set to true.
    /// </summary>
    private static readonly string[] AnimatorFlags =
        { "IsRunning", "IsJumping", "IsFalling", "IsSprinting", "IsAttacking", "IsHurt", "IsWallClimbing" };

    public static void Main()
    {
        // Makes the F2 and float formats in show print with a dot as the decimal separator on any
        // machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Console.WriteLine("Commands: press <key>, hold <key>, release <key>, click, button <name>, run <frames>, show");
        Scenes.Start();
        string line;
        // QuitRequested is checked before reading, so a Quit button press stops the loop without
        // waiting for one more line of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>press and click run one frame; hold and release take effect with the next frame.</summary>
    public static void Run(string line)
    {
        // Splits into at most two parts, so a button name that contains spaces, such as "Sad Mask
        // Pickup", stays whole in the argument.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0].ToLowerInvariant())
        {
            // If the when guard fails, for example with an unknown key name, matching falls
            // through to default and prints "cannot do".
            case "press" when Key(argument, out KeyCode key):
                Input.PressKey(key);
                Engine.Frame();
                break;
            case "hold" when Key(argument, out KeyCode key):
                Input.HoldKey(key);
                break;
            case "release" when Key(argument, out KeyCode key):
                Input.ReleaseKey(key);
                break;
            case "click":
                Input.ClickMouse();
                Engine.Frame();
                break;
            case "button":
                Button button = GameObject.Find(argument)?.GetComponent<Button>();
                if (button != null)
                    button.onClick.Invoke();
                else
                    Console.WriteLine($"no button '{argument}' on screen");
                break;
            // A negative or non-numeric count, such as "run -1" or "run x", falls to default
            // instead of running frames.
            case "run" when int.TryParse(argument, out int frames) && frames >= 0:
                Engine.RunFrames(frames);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine($"cannot do '{line.Trim()}'");
                break;
        }
    }

    /// <summary>A KeyCode name; a digit stands for its Alpha key.</summary>
    private static bool Key(string name, out KeyCode key)
    {
        if (name.Length == 1 && char.IsDigit(name[0]))
            name = "Alpha" + name;
        // Enum.TryParse also accepts numbers, so "12" would parse to the value 12 and pass
        // IsDefined; the digit test rejects it. A single digit has already become "Alpha" plus the
        // digit by this point, so it is not rejected.
        return Enum.TryParse(name, true, out key) && Enum.IsDefined(key) && !char.IsDigit(name[0]);
    }

    /// <summary>What a screen would show.</summary>
    private static void Show()
    {
        Console.WriteLine($"scene {Engine.SceneName}, time {Time.time:F2} s, time scale {Time.timeScale}, cursor {(Cursor.visible ? "shown" : "hidden")} {Cursor.lockState}");
        PlayerHP player = UnityEngine.Object.FindObjectOfType<PlayerHP>();
        if (player != null)
        {
            MaskShield shield = player.GetComponent<MaskShield>();
            // currentShield is read as a non-public instance field declared on the shield's own
            // type, and 0 is printed when the player has no MaskShield.
            object shieldValue = shield != null ? shield.GetType().GetField("currentShield", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(shield) : 0f;
            Console.WriteLine($"player at {player.transform.position}, velocity {player.GetComponent<Rigidbody2D>().velocity}, health {player.health:F1}/{player.MaxHealth}, shield {shieldValue}");
            MaskEffect effect = player.GetComponent<MaskEffect>();
            Console.WriteLine($"worn {player.GetComponent<MaskController>().GetCurrentMask()?.ID ?? "none"}, damage {effect.currentDamage}, range {effect.currentRange}");
            MaskInventory inventory = player.GetComponent<MaskInventory>();
            Console.WriteLine("owned: " + string.Join(", ", inventory.OwnedMasks.Select(m => $"{m.ID} {m.CurrentDurability}/{m.MaxDurability}")));
            Console.WriteLine("carried: " + string.Join(", ", inventory.Loadout.Select(m => m.ID)));
            Animator animator = player.GetComponent<Animator>();
            Console.WriteLine("animator: " + string.Join(" ", AnimatorFlags.Where(animator.GetBool)));
        }
        // Lists only enabled images with their sprite names, so bars and slots that are switched
        // off do not appear.
        Console.WriteLine("images: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled).Select(i => $"{i.name}={i.sprite?.name ?? "none"}")));
        // Only root objects are listed, so children such as AttackPoint or the slots of a panel
        // are left out.
        Console.WriteLine("objects: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.name)));
    }
}
