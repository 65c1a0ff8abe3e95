// Stand-in for 2D Toolkit (tk2d): the namespace tk2dRuntime.TileMap (tile map runtime), which a script
// names in a using directive but uses nothing from. A namespace only reaches another assembly through
// a type in it, hence the internal marker.
namespace tk2dRuntime.TileMap
{
	internal static class NamespaceMarker
	{
	}
}
