/*
 * Declares a component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class SpriteRespawnPoint : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
