// Stand-in for Zenject: ZenjectBinding, a scene component whose components its SceneContext binds (with the identifier, if any).
using UnityEngine;

namespace Zenject
{
    public class ZenjectBinding : MonoBehaviour
    {
        public Component[] Components = new Component[0];
        public string Identifier = "";
    }
}
