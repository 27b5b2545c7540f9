/*
 * Runs a subclass's ExecuteSystem through Execute, but only while active is true.
 */
using UnityEngine;
using Zenject;

[System.Serializable]
public abstract class BaseSystem
{
    protected abstract void ExecuteSystem();
    public bool active = true;
    public void Execute() {
        if (active) {
            ExecuteSystem();
        }
    }
}
