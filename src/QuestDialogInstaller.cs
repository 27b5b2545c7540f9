/*
 * Scene installer binding QuestSystem and DialogueSystem as single shared instances, by concrete
 * type and interfaces.
 */
using UnityEngine;
using Zenject;
using Dreamscapes.Quest;
using Dreamscapes.Dialogue;

public class QuestDialogInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<QuestSystem>().AsSingle();
        Container.BindInterfacesAndSelfTo<DialogueSystem>().AsSingle();
    }
}
