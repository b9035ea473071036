/*
 * Manages molds, their change records and their pairings with products. ModelInfoBLL keeps mold
 * master data, lists and export. ModelUpdateBLL pages the change records of one mold.
 * ModelProductBLL links molds to products and joins both tables to show stock number, product name
 * and mold number. The exports filter inside the SQL, so one fixed statement serves both empty and
 * non-empty filters.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ModelInfoBLL
    {
        public string SearchInfoAll(string page, string rows, string modelNo)
        {
            string where = "FROM tb_ModelInfo WHERE 1=1";
            if (!string.IsNullOrEmpty(modelNo)) where += " AND ModelNo LIKE CONCAT('%', @modelNo, '%')";
            return DbHelper.QueryGrid("*", where, "ModelNo", new { modelNo }, page, rows);
        }

        public bool AddInfo(tb_ModelInfo md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_ModelInfo md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_ModelInfo md) { return DbHelper.Delete(md, "ID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ID, ModelNo, ModelName FROM tb_ModelInfo ORDER BY ModelNo");
        }

        /// <summary>
        /// 模具下拉框, 带默认空行
        /// </summary>
        public string GetComboboxDataForModelNo()
        {
            // The blank row comes first through UNION ALL, with empty strings in all three columns
            // to match the shape of the second query.
            return DbHelper.QueryJson("SELECT '' AS ID, '' AS ModelNo, '' AS ModelName UNION ALL (SELECT ID, ModelNo, ModelName FROM tb_ModelInfo ORDER BY ModelNo)");
        }

        public List<List<string>> SearchForExcel(string modelNo)
        {
            // A null or empty modelNo makes the WHERE true for every row, so all molds are
            // exported. The 14 captions follow the 14 columns in order.
            return DbHelper.QueryExcel(@"SELECT ModelNo, ModelName, PermanentAssetsNo, Tonnage, ServiceLife, Supplier, PartWeight, InjectionPeriod,
                LocatingRingSize, OutForm, ModelWeight, RunnerForm, ModelCavityNo, ModelSize FROM tb_ModelInfo
                WHERE @modelNo IS NULL OR @modelNo = '' OR ModelNo LIKE CONCAT('%', @modelNo, '%') ORDER BY ModelNo", new { modelNo },
                "模具编号", "模具名称", "固定资产编号", "吨位", "使用寿命", "供应商", "制件重量", "注塑周期", "定位圈尺寸", "出模形式", "模具重量",
                "流道形式", "模腔数", "模具尺寸");
        }
    }

    public class ModelUpdateBLL
    {
        public string SearchInfoAll(string page, string rows, string modelID)
        {
            // modelID is required: an empty value matches no change record rather than all of
            // them.
            return DbHelper.QueryGrid("*", "FROM tb_Model_Update WHERE ModelID = @modelID", "AddTime DESC", new { modelID }, page, rows);
        }

        public bool AddUpdateInfo(tb_Model_Update md) { return DbHelper.Insert(md); }

        public bool DeleteInfo(tb_Model_Update md) { return DbHelper.Delete(md, "ID"); }
    }

    public class ModelProductBLL
    {
        public string SearchInfoAll(string page, string rows, string modelID, string productID)
        {
            // The link table's product column is spelled ProuctID. The LEFT JOINs keep pairs whose
            // product or mold row is missing.
            string where = "FROM tb_Model_Product mp LEFT JOIN tb_Product p ON p.ProductID = mp.ProuctID LEFT JOIN tb_ModelInfo m ON m.ID = mp.ModelID WHERE 1=1";
            if (!string.IsNullOrEmpty(modelID)) where += " AND mp.ModelID = @modelID";
            if (!string.IsNullOrEmpty(productID)) where += " AND mp.ProuctID = @productID";
            // ProuctID is aliased to ProductID in the result rows.
            return DbHelper.QueryGrid("mp.ID, mp.ProuctID AS ProductID, mp.ModelID, p.StockNo, p.ProductName, m.ModelNo", where, "m.ModelNo",
                new { modelID, productID }, page, rows);
        }

        public bool AddInfo(tb_Model_Product md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Model_Product md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Model_Product md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 模具与产品对照导出, 按产品名称与模具编号过滤
        /// </summary>
        public List<List<string>> SearchForExcel(string productName, string modelNo)
        {
            // Inner joins here drop pairs whose product or mold is missing, unlike the grid. Each
            // filter is skipped inside the SQL when it is null or empty.
            return DbHelper.QueryExcel(@"SELECT m.ModelNo, m.ModelName, p.StockNo, p.PartNo, p.ProductName FROM tb_Model_Product mp
                JOIN tb_Product p ON p.ProductID = mp.ProuctID JOIN tb_ModelInfo m ON m.ID = mp.ModelID
                WHERE (@productName IS NULL OR @productName = '' OR p.ProductName LIKE CONCAT('%', @productName, '%'))
                AND (@modelNo IS NULL OR @modelNo = '' OR m.ModelNo LIKE CONCAT('%', @modelNo, '%')) ORDER BY m.ModelNo",
                new { productName, modelNo }, "模具编号", "模具名称", "存货编码", "零件号", "产品名称");
        }
    }
}
