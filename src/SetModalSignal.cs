/*
 * Zenject signal that carries a ModalStruct to set a modal's content.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.UI;

public class SetModalSignal : Signal<SetModalSignal, ModalStruct>
{
}
