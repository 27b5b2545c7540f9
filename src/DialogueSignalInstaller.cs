/*
 * Zenject installer that, when bindings are installed, declares four dialogue signal types on its
 * container, so those signals can be used through that container.
 */
using Zenject;

public class DialogueSignalInstaller : MonoInstaller<DialogueSignalInstaller>
{
    public override void InstallBindings()
    {
        InstallSignals();
    }

    private void InstallSignals()
    {
        Container.DeclareSignal<Fentaza.Dreamscapes.DialogueFinishedSignal>();
        Container.DeclareSignal<Fentaza.Dreamscapes.CloseDialogueSignal>();
        Container.DeclareSignal<Fentaza.Dreamscapes.FinishDialogueSignal>();
        Container.DeclareSignal<Fentaza.Dreamscapes.ChangeDialogueTextSignal>();
    }
}
