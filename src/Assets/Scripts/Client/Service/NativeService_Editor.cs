/*
 * Editor and fallback service that overrides nothing, so every call gets the base class defaults.
 */
namespace BelneLor
{
    public sealed class NativeService_Editor : AbstractNativeService
    {
    }
}
