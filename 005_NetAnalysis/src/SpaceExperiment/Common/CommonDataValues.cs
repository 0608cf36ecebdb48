/*
 * Ordered list of CommonDataValue items, adding nothing to Collection<T>.
 */
using System.Collections.ObjectModel;

namespace SpaceExperiment.Common
{
    class CommonDataValues : Collection<CommonDataValue>
    {
        public CommonDataValues()
        {}
    }
}
