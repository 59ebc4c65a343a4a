// Stand-in for a namespace that a script names in `using` but takes nothing from; a namespace needs
// one type to exist in a referenced assembly.
namespace SimpleJSON { internal static class Marker { } }
