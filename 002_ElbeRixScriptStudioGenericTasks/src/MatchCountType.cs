/*
 * Three choices for how many matches count: none, the first one, or all of them.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum MatchCountType
    {
        None,
        First,
        All
    }
}
