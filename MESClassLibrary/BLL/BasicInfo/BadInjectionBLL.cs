/*
 * Searches two defect tables of the same shape, either as a paged grid or as a spreadsheet export.
 * Both paths build their FROM and WHERE text through one shared helper, so a filter change affects
 * grid and export alike. Each public pair differs only in the table name it passes.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.BasicInfo
{
    /// <summary>
    /// 注塑不良 (tb_BadInjection) 与装配发现的注塑不良 (tb_ZPBadInjection), 由工位写入
    /// </summary>
    public class BadInjectionBLL
    {
        /// <summary>
        /// Starts from WHERE 1=1 so each optional filter can just append AND. An empty barcode or
        /// time bound adds no clause, and both time bounds are inclusive.
        /// </summary>
        private static string Where(string table, string barcode, string StartTime, string EndTime)
        {
            string where = "FROM " + table + " b LEFT JOIN tb_Station s ON s.StationID = b.StationID WHERE 1=1";
            if (!string.IsNullOrEmpty(barcode)) where += " AND b.BarCode LIKE CONCAT('%', @barcode, '%')";
            if (!string.IsNullOrEmpty(StartTime)) where += " AND b.CreateTime >= @StartTime";
            if (!string.IsNullOrEmpty(EndTime)) where += " AND b.CreateTime <= @EndTime";
            return where;
        }

        private static string Grid(string table, string page, string rows, string barcode, string StartTime, string EndTime)
        {
            // All three parameters are sent even when their clause was skipped, and no clause
            // refers to the unused ones. Rows come newest first.
            return DbHelper.QueryGrid("b.*, s.StationNo", Where(table, barcode, StartTime, EndTime), "b.CreateTime DESC", new { barcode, StartTime, EndTime }, page, rows);
        }

        private static List<List<string>> Excel(string table, string barcode, string StartTime, string EndTime)
        {
            // The five captions follow the five selected columns in order, so add or drop a column
            // and its caption together.
            return DbHelper.QueryExcel("SELECT b.BarCode, s.StationNo, b.BadType, b.Des, b.CreateTime " + Where(table, barcode, StartTime, EndTime)
                + " ORDER BY b.CreateTime DESC", new { barcode, StartTime, EndTime }, "条码", "工位", "不良类型", "描述", "时间");
        }

        public string SearchInfoAll(string page, string rows, string barcode, string StartTime, string EndTime)
        {
            return Grid("tb_BadInjection", page, rows, barcode, StartTime, EndTime);
        }

        public List<List<string>> SearchForExcel(string barcode, string StartTime, string EndTime)
        {
            return Excel("tb_BadInjection", barcode, StartTime, EndTime);
        }

        public string SearchZpInfoAll(string page, string rows, string barcode, string StartTime, string EndTime)
        {
            return Grid("tb_ZPBadInjection", page, rows, barcode, StartTime, EndTime);
        }

        public List<List<string>> SearchZpForExcel(string barcode, string StartTime, string EndTime)
        {
            return Excel("tb_ZPBadInjection", barcode, StartTime, EndTime);
        }
    }
}
