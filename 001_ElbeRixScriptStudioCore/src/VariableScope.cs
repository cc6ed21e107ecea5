/*
 * Single-scope values, numerically equal to the VariableScopes bits, so a value can be cast
 * across.
 */
using System;

namespace ElbeRix.ScriptStudio.Core
{
    public enum VariableScope
    {
        None = 0,
        Local = 1,
        HigherLevel = 2,
        Environment = 4,
        CommandLine = 8,
    }
}
