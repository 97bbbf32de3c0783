using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Norronor.Core.Utils
{
    public static class ExcelHelper
    {
        /// <summary>
        /// The extension decides the format: ".xls" gets a legacy HSSF workbook and anything else
        /// gets XSSF (.xlsx). Row 0 holds the bold column names and data starts at row 1. DateTime
        /// cells are written in timeFormat when one is given. Errors are thrown.
        /// </summary>
        public static void SaveDataTableToExcel(DataTable excelTable, string filePath, string filename, List<string> remarks, string timeFormat, string excelEmptyDataFormat = null)
        {
            IWorkbook workbook;
            if (filePath.EndsWith(".xls"))
            {
                workbook = new HSSFWorkbook();
            }
            else
            {
                workbook = new XSSFWorkbook();
            }
            ISheet sheet = workbook.CreateSheet(filename);
            IRow row = sheet.CreateRow(0);
            ICellStyle cellStyle = workbook.CreateCellStyle();
            IFont font = workbook.CreateFont();
            font.Boldweight = 32767;
            cellStyle.SetFont(font);
            for (int i = 0; i < excelTable.Columns.Count; i++)
            {
                ICell cell = row.CreateCell(i);
                cell.SetCellValue(excelTable.Columns[i].ColumnName);
                cell.CellStyle = cellStyle;
                font.IsBold = true;
            }
            for (int j = 0; j < excelTable.Rows.Count; j++)
            {
                IRow row2 = sheet.CreateRow(j + 1);
                for (int k = 0; k < excelTable.Columns.Count; k++)
                {
                    ICell cell2 = row2.CreateCell(k);
                    // NaN and DBNull cells get the placeholder, or stay empty without one. The
                    // placeholder is written as a number when it parses as one, otherwise as text.
                    if (excelTable.Rows[j][k].Equals(double.NaN) || excelTable.Rows[j][k].Equals(DBNull.Value))
                    {
                        if (excelEmptyDataFormat == null) continue;
                        double value;
                        if (double.TryParse(excelEmptyDataFormat, out value))
                        {
                            cell2.SetCellValue(value);
                        }
                        else
                        {
                            cell2.SetCellValue(excelEmptyDataFormat);
                        }
                    }
                    else if (timeFormat != null && excelTable.Rows[j][k] is DateTime)
                    {
                        cell2.SetCellValue(((DateTime)excelTable.Rows[j][k]).ToString(timeFormat));
                    }
                    else
                    {
                        double value2;
                        // Values that parse as doubles are stored as numeric cells so Excel
                        // can calculate with them. Everything else is stored as its string
                        // form.
                        if (double.TryParse(excelTable.Rows[j][k].ToString(), out value2))
                        {
                            cell2.SetCellValue(value2);
                        }
                        else
                        {
                            cell2.SetCellValue(excelTable.Rows[j][k].ToString());
                        }
                    }
                }
            }
            for (int l = 0; l <= excelTable.Columns.Count - 1; l++)
            {
                // Width is in 1/256 of a character, so 3840 is about 15 characters per column.
                sheet.SetColumnWidth(l, 3840);
            }
            if (remarks != null)
            {
                // Each note goes in column 0, leaving three empty rows after the data. With 10
                // data rows (rows 1-10), the first note lands on row 14.
                List<string> list = remarks;
                for (int m = 0; m < list.Count; m++)
                {
                    int rownum = excelTable.Rows.Count + 4 + m;
                    IRow row3 = sheet.CreateRow(rownum);
                    ICell cell3 = row3.CreateCell(0);
                    cell3.SetCellValue(list[m]);
                }
            }
            // The workbook is written to memory first. The file is only created once
            // serialization has succeeded, so an error while writing the workbook leaves any
            // existing file alone.
            MemoryStream memoryStream = new MemoryStream();
            workbook.Write(memoryStream);
            byte[] array = memoryStream.ToArray();
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(array, 0, array.Length);
                fileStream.Flush();
            }
        }
    }
}
