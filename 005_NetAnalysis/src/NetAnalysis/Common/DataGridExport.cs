/*
 * Writes table or grid data to a file the user picks in a save dialog. The DataTable overload
 * writes every row as comma-separated values, with no header line, whatever file type is chosen.
 * The DataGrid overload writes the column headers when the grid shows them, then one line per
 * item. It uses fixed-width columns for the text filter and commas for every other filter. Both
 * overloads flush and close the writer before returning a status string, and the DataGrid overload
 * returns an empty string when the dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Microsoft.Win32;
using System.IO;
using System.Windows.Controls;

namespace NetAnalysis.Common
{
    class DataGridExport
    {
        /// <summary>
        /// 将输入DataTable导出为文件
        /// </summary>
        /// <param name="dt"></param>
        public static string Export(DataTable dt)
        {
            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                DefaultExt = "txt",
                Filter = "文本文档 (*.txt)|*.txt| CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // null as no file chosen.
            if (fileDialog.ShowDialog() == true)
            {
                // OpenFile opens the chosen file and the writer wraps that stream; the Close call
                // after the loops releases it.
                StreamWriter sw = new StreamWriter(fileDialog.OpenFile());
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // The first field is written bare and each later one gets a leading comma,
                        // so a row holding 1, 2 and 3 becomes 1,2,3.
                        if (j == 0)
                        {
                            sw.Write(dt.Rows[i][j].ToString());
                        }
                        else
                        {
                            sw.Write("," + dt.Rows[i][j].ToString());
                        }
                    }
                    sw.WriteLine();
                }
                sw.Flush();
                sw.Close();
            }
            return "数据导出成功！";
        }

        /// <summary>
        /// 将DataGrid导出为文件
        /// </summary>
        /// <param name="dt"></param>
        public static string Export(DataGrid dt)
        {
            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                DefaultExt = "txt",
                Filter = "文本文档 (*.txt)|*.txt| CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (fileDialog.ShowDialog() == true)
            {
                StreamWriter sw = new StreamWriter(fileDialog.OpenFile());
                List<string> contentList = new List<string>();
                // Only the first filter, text, gets padded columns. Every other choice gets
                // comma-separated output.
                if (fileDialog.FilterIndex == 1)
                {
                    // A header line is written only when column headers are shown; with Row or
                    // None visibility the file starts directly with data.
                    if (dt.HeadersVisibility == DataGridHeadersVisibility.Column || dt.HeadersVisibility == DataGridHeadersVisibility.All)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                // Headers shorter than 30 characters are padded to a 30-column
                                // field. Longer headers are skipped, so the header line then has
                                // fewer fields than the data lines.
                                if (dt.Columns[j].Header.ToString().Trim().Length < 30)
                                {
                                    sw.Write(dt.Columns[j].Header.ToString().Trim());
                                    // Padding is counted in GB2312 bytes, not characters, so each
                                    // Chinese character takes two columns. A header of two Chinese
                                    // characters is 4 bytes and gets 26 spaces, while "ID" gets
                                    // 28. Once the byte count reaches 30, the loop adds no spaces.
                                    byte[] mybyte = System.Text.Encoding.GetEncoding("GB2312").GetBytes(dt.Columns[j].Header.ToString().Trim());
                                    int length = mybyte.Length;
                                    for (int k = 0; k < (30 - length); k++)
                                        sw.Write(@" ");
                                }
                                else
                                    continue;
                            }
                            else
                            {
                                if (dt.Columns[j].Header.ToString().Trim().Length < 30)
                                {
                                    // Every column after the first is preceded by five spaces as a
                                    // separator and then padded the same way, so each later field
                                    // spans 35 columns.
                                    sw.Write("     " + dt.Columns[j].Header.ToString().Trim());
                                    byte[] mybyte = System.Text.Encoding.GetEncoding("GB2312").GetBytes(dt.Columns[j].Header.ToString().Trim());
                                    int length = mybyte.Length;
                                    for (int k = 0; k < (30 - length); k++)
                                        sw.Write(@" ");
                                }
                                else
                                    continue;
                            }
                        }
                        sw.WriteLine();
                    }
                    for (int i = 0; i < dt.Items.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                // Only items backed by a DataRowView are written. Any other item,
                                // such as the new-row placeholder, is skipped column by column but
                                // still gets an empty line from the WriteLine after the column
                                // loop.
                                DataRowView dataRowview = dt.Items[i] as DataRowView;
                                if (dataRowview == null)
                                    continue;

                                // Grid column j is read as field j of the underlying row, so the
                                // grid's columns must be in the same order as the table's. Values
                                // of 30 or more characters are written in full with no padding,
                                // unlike long headers, which are dropped.
                                if (dataRowview.Row.ItemArray[j].ToString().Trim().Length < 30)
                                {
                                    sw.Write(dataRowview.Row.ItemArray[j].ToString().Trim());

                                    byte[] mybyte = System.Text.Encoding.GetEncoding("GB2312").GetBytes(dataRowview.Row.ItemArray[j].ToString().Trim());
                                    int length = mybyte.Length;
                                    for (int k = 0; k < (30 - length); k++)
                                        sw.Write(@" ");
                                }
                                else
                                    sw.Write(dataRowview.Row.ItemArray[j].ToString().Trim());
                            }
                            else
                            {
                                DataRowView dataRowview = dt.Items[i] as DataRowView;
                                if (dataRowview == null)
                                    continue;

                                if (dataRowview.Row.ItemArray[j].ToString().Trim().Length < 30)
                                {
                                    sw.Write("     " + dataRowview.Row.ItemArray[j].ToString().Trim());

                                    byte[] mybyte = System.Text.Encoding.GetEncoding("GB2312").GetBytes(dataRowview.Row.ItemArray[j].ToString().Trim());
                                    int length = mybyte.Length;
                                    for (int k = 0; k < (30 - length); k++)
                                        sw.Write(@" ");
                                }
                                else
                                    sw.Write("     " + dataRowview.Row.ItemArray[j].ToString().Trim());
                            }
                        }
                        sw.WriteLine();
                    }
                }
                else
                {
                    // This branch writes headers and values untrimmed and unpadded, separated only
                    // by commas.
                    if (dt.HeadersVisibility == DataGridHeadersVisibility.Column || dt.HeadersVisibility == DataGridHeadersVisibility.All)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                sw.Write(dt.Columns[j].Header.ToString());
                            }
                            else
                            {
                                sw.Write("," + dt.Columns[j].Header.ToString());
                            }
                        }
                        sw.WriteLine();
                    }
                    for (int i = 0; i < dt.Items.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                // A non-DataRowView item writes nothing here but still produces an
                                // empty line, as in the fixed-width branch.
                                DataRowView dataRowview = dt.Items[i] as DataRowView;
                                if (dataRowview == null)
                                    continue;
                                sw.Write(dataRowview.Row.ItemArray[j].ToString());
                            }
                            else
                            {
                                DataRowView dataRowview = dt.Items[i] as DataRowView;
                                if (dataRowview == null)
                                    continue;
                                sw.Write("," + dataRowview.Row.ItemArray[j].ToString());
                            }

                        }
                        sw.WriteLine();
                    }
                }
                sw.Flush();
                sw.Close();
                // The success message is returned only after the writer is closed. A cancelled
                // dialog returns an empty string instead, which lets a caller tell the two
                // outcomes apart.
                return "数据导出成功！";
            }
            else
            {
                return "";
            }
        }
    }
}
