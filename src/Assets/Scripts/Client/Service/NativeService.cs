/*
 * Declares an empty service type visible only within its own assembly.
 */
namespace Assets.Plugins.BelneLor.Scripts.Service
{
    internal class NativeService
    {
    }
}
