// Stand-in for the VoxelBusters native plug-ins: only a using line names the namespace, so it holds one
// internal empty class to exist.
namespace VoxelBusters.NativePlugins
{
    class NativePluginsNamespace
    {
    }
}
