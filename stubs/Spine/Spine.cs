// Stand-in for the Spine runtime for Unity: the scripts only import its namespace.
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
    }
}
