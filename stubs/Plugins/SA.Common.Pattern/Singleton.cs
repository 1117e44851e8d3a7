// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton: the live T, found or created on first use and
// kept across scene loads, as the game's own Singleton does.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : global::Singleton<T> where T : MonoBehaviour
    {
    }
}
