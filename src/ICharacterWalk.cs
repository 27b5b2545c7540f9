using UnityEngine.Events;

/// <summary>
/// A character that walks: raised when a walk begins and when it ends (footsteps listen to them).
/// </summary>
public interface ICharacterWalk
{
    UnityEvent OnWalkBegin { get; }

    UnityEvent OnWalkEnd { get; }
}
