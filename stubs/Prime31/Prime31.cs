// Stand-in for the Prime31 plug-in namespaces. src only has `using Prime31;`
// (SamsungIAPEventListener.cs) and `using P31RestKit;` (EraSelection.cs) and uses nothing from
// them; a namespace exists in C# only if some type is declared in it, so each gets one internal
// placeholder type that nothing uses.
namespace Prime31
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace P31RestKit
{
    internal static class NamespacePlaceholder
    {
    }
}
