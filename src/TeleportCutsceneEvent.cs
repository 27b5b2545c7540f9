/*
 * Static event hub that tells listeners which direction to face once a teleport finishes.
 */
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.Events;

public class TeleportCutsceneEvent
{
    public delegate void OnTeleportPlayer(Direction targetDir);
    public static event OnTeleportPlayer OnTeleportPlayerCompleted;
    
    public static void TeleportPlayerComplete(Direction targetDir) {
        // When nothing is subscribed, the null-conditional call does nothing.
        OnTeleportPlayerCompleted?.Invoke(targetDir);
    }

}
