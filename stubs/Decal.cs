// Stand-in for the decal plug-in: Utility.cs names its namespace and calls nothing in it.
namespace ch.sycoforge.Decal {
}
