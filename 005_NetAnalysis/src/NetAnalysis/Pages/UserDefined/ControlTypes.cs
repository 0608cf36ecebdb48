/*
 * Enumeration of four members: chart, singleimg, multiimgs and movie.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetAnalysis.Pages.UserDefined
{
    public enum ControlTypes
    {
        chart,
        singleimg,
        multiimgs,
        movie
    }
}
