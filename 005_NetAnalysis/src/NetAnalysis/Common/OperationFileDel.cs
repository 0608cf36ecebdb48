/*
 * Delegate type for parameterless callbacks that return nothing.
 */
namespace NetAnalysis.Common
{
    public delegate void OperationWork();
}
