// Stand-in for DOTween (not its code): the game's files import these namespaces but call nothing in
// them, so each namespace holds only an empty internal class to make it exist.
namespace DG.Tweening
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Core
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceMarker { }
}
