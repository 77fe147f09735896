// Stand-in: SmokeTest imports this UIWidgets namespace.
namespace UIWidgets.Utilities;

internal static class Namespace { }
