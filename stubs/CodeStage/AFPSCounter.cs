// Stand-in for CodeStage Advanced FPS Counter: the counter component (it counts nothing here).
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public class AFPSCounter : MonoBehaviour
    {
    }
}
