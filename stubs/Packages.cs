// Stand-in for the DinoFracture and Cinemachine packages, only as the game's scripts name them.
// Not the packages' code.
namespace DinoFracture
{
    /// <summary>Fracture: the piece breaks away, so the object is gone.</summary>
    public class FractureGeometry : UnityEngine.MonoBehaviour
    {
        public void Fracture() => Destroy(gameObject);
    }
}

namespace Cinemachine
{
    /// <summary>The game only names the namespace.</summary>
    public class CinemachineBrain : UnityEngine.MonoBehaviour { }
}
