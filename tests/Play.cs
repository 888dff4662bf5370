using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game with the example's scenes and drives the stand-in's keys and frames.
/// </summary>
public static class Play
{
    /// <summary>A new PlayerPrefs file unless one is given, then the level and its first frame.</summary>
    public static void Start(string prefsFile = null)
    {
        PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName();
        Scenes.Start();
        Engine.Frame();
    }

    public static GameObject Player => GameObject.Find("Player");
    public static Rigidbody2D Body => Get<Rigidbody2D>();
    public static Mask Worn => Get<MaskController>().GetCurrentMask();
    public static bool Flag(string name) => Get<Animator>().GetBool(name);

    public static T Get<T>() => Player.GetComponent<T>();

    public static Mask Owned(string mask) => Get<MaskInventory>().GetOwnedById(mask + " Mask");

    public static void Frames(int count) => Engine.RunFrames(count);

    public static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
    }

    public static void Click()
    {
        Input.ClickMouse();
        Engine.Frame();
    }

    public static void Button(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    public static string Sprite(string image) => GameObject.Find(image).GetComponent<Image>().sprite.name;

    /// <summary>Puts the player there; the next frame's physics finds what it touches.</summary>
    public static void MoveTo(float x, float y, int frames = 1)
    {
        Player.transform.position = new Vector3(x, y, 0f);
        Frames(frames);
    }

    public static void Collect(params string[] masks)
    {
        foreach (string mask in masks)
        {
            Vector3 pickup = GameObject.Find(mask + " Mask Pickup").transform.position;
            MoveTo(pickup.x, pickup.y);
        }
    }
}
