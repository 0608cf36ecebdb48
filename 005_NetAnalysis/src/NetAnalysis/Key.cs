/*
 * Enumeration with two members, usesmdb and usesedb.
 */
namespace NetAnalysis
{
     public enum Key
     {
         usesmdb,
         usesedb
     }
}
