/*
 * Declares an internal class Simulation that has no members.
 */
namespace NetAnalysis.Common
{
    class Simulation
    {
    }
}
