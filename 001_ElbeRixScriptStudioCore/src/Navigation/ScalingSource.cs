/*
 * Internal three-state marker. None is 0 and therefore the default value.
 */
namespace ElbeRix.ScriptStudio.Core.Navigation
{
    internal enum ScalingSource
    {
        None,
        ControlOnDesignSurface,
        ControlOnNavigationSurface
    }
}
