/*
 * Turns one code or id into a joined list of its children or ancestors in a code tree held in a
 * database table. Each public lookup reads the columns it needs with Read and, if given an id,
 * turns it into a code with CodeOfId. It then picks rows with SubRows or SupRows and joins one
 * column with Join. Every call queries the table afresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PlotChart;

namespace Util
{
    /// <summary>
    /// Lookups in a code tree kept in a table: each level adds levelLen characters to its
    /// parent's code, so "00010002" is the child of "0001". Sub lookups give the children one
    /// level down in code order, Sup lookups the ancestors from the top down; both are joined
    /// with split ("," unless the caller names one). strSqlCon, when given, is a condition on the
    /// table's rows. The table is read through DbFactory.dbOperate.
    /// </summary>
    public static class TreeOperate
    {
        private const string DefaultSplit = ",";

        public static string GetSubCodeSplitByCode(string strCode, int levelLen, string table, string codeCol, string strSqlCon)
        {
            return Join(SubRows(Read(table, strSqlCon, codeCol), strCode, levelLen, codeCol), codeCol, DefaultSplit);
        }

        public static string GetSubIdSplitByCode(string strCode, int levelLen, string table, string codeCol, string idCol, string strSqlCon)
        {
            return Join(SubRows(Read(table, strSqlCon, codeCol, idCol), strCode, levelLen, codeCol), idCol, DefaultSplit);
        }

        public static string GetSubNameSplitByCode(string strCode, string strSplit, int levelLen, string table, string codeCol, string nameCol, string strSqlCon)
        {
            return Join(SubRows(Read(table, strSqlCon, codeCol, nameCol), strCode, levelLen, codeCol), nameCol, strSplit);
        }

        public static string GetSubCodeSplitById(string strId, int levelLen, string table, string codeCol, string idCol, string strSqlCon)
        {
            DataRow[] rows = Read(table, strSqlCon, codeCol, idCol);
            return Join(SubRows(rows, CodeOfId(rows, strId, codeCol, idCol), levelLen, codeCol), codeCol, DefaultSplit);
        }

        public static string GetSubIdSplitById(string strId, int levelLen, string table, string codeCol, string idCol, string strSqlCon)
        {
            DataRow[] rows = Read(table, strSqlCon, codeCol, idCol);
            return Join(SubRows(rows, CodeOfId(rows, strId, codeCol, idCol), levelLen, codeCol), idCol, DefaultSplit);
        }

        public static string GetSubNameSplitById(string strId, string strSplit, int levelLen, string table, string codeCol, string idCol, string nameCol, string strSqlCon)
        {
            DataRow[] rows = Read(table, strSqlCon, codeCol, idCol, nameCol);
            return Join(SubRows(rows, CodeOfId(rows, strId, codeCol, idCol), levelLen, codeCol), nameCol, strSplit);
        }

        /// <summary>
        /// From the code's text alone: "000100020003" with levelLen 4 gives "0001,00010002".
        /// </summary>
        public static string GetSupCodeSplitByCode(string strCode, int levelLen)
        {
            // This needs no table: the prefixes of strCode are the ancestor codes, whether or not
            // rows exist for them.
            return string.Join(DefaultSplit, SupCodes(strCode, levelLen));
        }

        public static string GetSupIdSplitByCode(string strCode, int levelLen, string table, string codeCol, string idCol, string strSqlCon)
        {
            return Join(SupRows(Read(table, strSqlCon, codeCol, idCol), strCode, levelLen, codeCol), idCol, DefaultSplit);
        }

        public static string GetSupNameSplitByCode(string strCode, string strSplit, int levelLen, string table, string codeCol, string nameCol, string strSqlCon)
        {
            return Join(SupRows(Read(table, strSqlCon, codeCol, nameCol), strCode, levelLen, codeCol), nameCol, strSplit);
        }

        /// <summary>
        /// Unlike the other Id lookups, this one takes no condition and reads the whole table. It
        /// then works from the code's text alone, so an ancestor missing from the table still
        /// appears.
        /// </summary>
        public static string GetSupCodeSplitById(string strId, int levelLen, string table, string codeCol, string idCol)
        {
            return GetSupCodeSplitByCode(CodeOfId(Read(table, null, codeCol, idCol), strId, codeCol, idCol), levelLen);
        }

        public static string GetSupIdSplitById(string strId, int levelLen, string table, string codeCol, string idCol, string strSqlCon)
        {
            DataRow[] rows = Read(table, strSqlCon, codeCol, idCol);
            return Join(SupRows(rows, CodeOfId(rows, strId, codeCol, idCol), levelLen, codeCol), idCol, DefaultSplit);
        }

        public static string GetSupNameSplitById(string strId, string strSplit, int levelLen, string table, string codeCol, string idCol, string nameCol, string strSqlCon)
        {
            DataRow[] rows = Read(table, strSqlCon, codeCol, idCol, nameCol);
            return Join(SupRows(rows, CodeOfId(rows, strId, codeCol, idCol), levelLen, codeCol), nameCol, strSplit);
        }

        private static DataRow[] Read(string table, string strSqlCon, params string[] columns)
        {
            // The condition is appended after WHERE as it stands, so it must be valid SQL over the
            // table's columns. Only the listed columns come back, which is why each caller names
            // every column it later reads.
            string sql = "SELECT " + string.Join(",", columns) + " FROM " + table;
            if (!string.IsNullOrEmpty(strSqlCon))
            {
                sql += " WHERE " + strSqlCon;
            }
            // No parameters are passed. A null result means the read failed and becomes an
            // exception rather than an empty answer.
            DataTable dt = DbFactory.dbOperate.ExecuteDataTable(sql, null);
            if (null == dt)
            {
                throw new Exception("读取" + table + "失败！");
            }
            return dt.Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// "" when no row has the id.
        /// </summary>
        private static string CodeOfId(DataRow[] rows, string strId, string codeCol, string idCol)
        {
            // Both sides are trimmed before comparing, so padded ids still match. With duplicate
            // ids, the first row in table order wins.
            DataRow row = rows.FirstOrDefault(r => r[idCol].ToString().Trim() == strId.Trim());
            // An unknown id yields an empty code. SubRows reads that as the root, so the top-level
            // codes come back; SupCodes reads it as having no ancestors, so the result is empty.
            return null == row ? "" : row[codeCol].ToString().Trim();
        }

        private static IEnumerable<DataRow> SubRows(DataRow[] rows, string strCode, int levelLen, string codeCol)
        {
            strCode = strCode.Trim();
            // A child's trimmed code is exactly levelLen longer than the parent and starts with
            // it. For "0001" with levelLen 4, "00010002" qualifies, but "000100020003" and
            // "00020001" do not. The ordinal sort does not depend on culture.
            return rows.Where(r => r[codeCol].ToString().Trim().Length == strCode.Length + levelLen && r[codeCol].ToString().Trim().StartsWith(strCode, StringComparison.Ordinal))
                .OrderBy(r => r[codeCol].ToString().Trim(), StringComparer.Ordinal);
        }

        private static List<string> SupCodes(string strCode, int levelLen)
        {
            strCode = strCode.Trim();
            List<string> codes = new List<string>();
            // The loop stops short of the full length, so the code itself is left out. For
            // "000100020003" with levelLen 4, len takes 4 and 8, giving "0001" and "00010002".
            for (int len = levelLen; len < strCode.Length; len += levelLen)
            {
                codes.Add(strCode.Substring(0, len));
            }
            return codes;
        }

        private static IEnumerable<DataRow> SupRows(DataRow[] rows, string strCode, int levelLen, string codeCol)
        {
            List<string> codes = SupCodes(strCode, levelLen);
            // Ordering by code length lists ancestors from the top down. An ancestor excluded by
            // the condition is skipped, and a code stored in several rows appears once per row.
            return rows.Where(r => codes.Contains(r[codeCol].ToString().Trim())).OrderBy(r => r[codeCol].ToString().Trim().Length);
        }

        private static string Join(IEnumerable<DataRow> rows, string col, string split)
        {
            // Each value is trimmed. A database null prints as an empty entry, so there is still
            // one entry per row.
            return string.Join(split, rows.Select(r => r[col].ToString().Trim()));
        }
    }
}
