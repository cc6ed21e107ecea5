/*
 * Internal enum with two members, v20 and v35, visible only within this assembly.
 */
namespace ElbeRix.ProcessDesignStudio.GenericTasks
{
    enum DotNetFrameworkVersion
    {
        v20,
        v35
    }
}
