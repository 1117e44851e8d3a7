// Stand-in for the NorvaVik package: HisPage.cs imports the namespace but uses nothing from it, so it
// only has to exist.
namespace NorvaVik
{
    internal static class NamespaceMarker { }
}
