// Stand-in for the AWS SDK for Unity's Amazon.UnityInitializer: the component the SDK needs on a
// game object in the scene. The stand-in SDK needs no set-up, so it has no members.
using UnityEngine;

namespace Amazon
{
    public class UnityInitializer : MonoBehaviour
    {
    }
}
