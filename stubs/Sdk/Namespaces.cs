// Stand-in for namespaces that some scripts name in `using` but take nothing from; a namespace needs
// one type to exist in a referenced assembly.
namespace System.Runs { internal static class Marker { } }

namespace System.Runs.AnotherCastleDemo { internal static class Marker { } }

namespace SimpleJSON { internal static class Marker { } }
