/*
 * Turns a list of objects into an XLSX workbook with NPOI: one sheet named Sheet1, a header row
 * built from the properties of the given type, and one row per item below it. Export creates the
 * workbook, then calls WriteHeader and WriteContent with the same PropertyInfo array, so column j
 * stands for the same property in both steps.
 */
using MESWebSite.CommonClass;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Reflection;
using NPOI.SS.UserModel;
namespace MESWebSite.Tool
{
    public class ExcelTool
    {
        public XSSFWorkbook Export<T>(List<T> data, Type type) where T : class
        {
            //1、建立 excel工作簿
            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            IRow row1 = sheet.CreateRow(0);

            //2、写入列名
            PropertyInfo[] headers = type.GetProperties();
            WriteHeader(row1, headers);
            //3、写入数据
            WriteContent<T>(sheet, data, headers);

            return workbook;
        }

        public void WriteHeader(IRow row, PropertyInfo[] header)
        {
            for (int i = 0; i < header.Length; i++)
            {
                var cell = row.CreateCell(i);
                var property = header[i];
                // A property's ExportHeaderAttribute supplies its column caption; without one, the
                // property name is used.
                ExportHeaderAttribute attr = property.GetCustomAttribute<ExportHeaderAttribute>();
                if (attr == null)
                {
                    cell.SetCellValue(property.Name);
                }
                else
                {
                    cell.SetCellValue(attr.HeaderName);
                }
            }
        }

        public void WriteContent<T>(ISheet sheet, List<T> data, PropertyInfo[] header)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Row 0 holds the headers, so item i goes to row i + 1; with three items, rows 1
                // to 3 are filled.
                var row = sheet.CreateRow(i + 1);
                for (int j = 0; j < header.Length; j++)
                {
                    var cell = row.CreateCell(j);
                    var item = data[i];
                    // The property is looked up by name on the item's runtime type, so it works
                    // even when it differs from the header type, as long as the names match. A
                    // missing property leaves the cell blank, and every value is written as text,
                    // with null written as empty.
                    var data_property = item.GetType().GetProperty(header[j].Name);
                    if (data_property != null)
                    {
                        object value = data_property.GetValue(item);
                        cell.SetCellValue(value == null ? "" : value.ToString());
                    }
                }

            }
        }
    }
}
