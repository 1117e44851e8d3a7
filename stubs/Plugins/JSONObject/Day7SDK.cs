// Stand-in for the SDK's Day7SDK namespace: TimeManager.cs imports it for JSONObject, which is global
// here, so the namespace only has to exist.
namespace Day7SDK
{
    internal static class NamespaceMarker { }
}
