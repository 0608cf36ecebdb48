/*
 * Delegate type for callbacks that receive a dictionary of string key-value pairs.
 */
using System.Collections.Generic;
using ChartUtil;

namespace DataViewClient.UtilControl
{
    public delegate void ApplyFixedLettersPropertiesDel(Dictionary<string, string> kv);
}
