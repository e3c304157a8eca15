// Stand-in for the Standard Assets camera blur effect: there is no camera here, so only the
// enabled switch the game turns on and off exists.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.MonoBehaviour
    {
    }
}
