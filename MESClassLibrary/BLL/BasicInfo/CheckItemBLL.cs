/*
 * Maintains device check items and serves them as a paged grid, a flat list, or one device's items
 * as tree nodes. A small lookup of a device by ID sits alongside.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class CheckItemBLL
    {
        public string SearchInfo(string page, string rows, string checkContent, string deviceID)
        {
            // Check content is matched partially and the device ID exactly. The LEFT JOIN keeps
            // items whose device row is missing.
            string where = "FROM tb_CheckItem c LEFT JOIN tb_Device d ON d.ID = c.DeviceID WHERE 1=1";
            if (!string.IsNullOrEmpty(checkContent)) where += " AND c.CheckContent LIKE CONCAT('%', @checkContent, '%')";
            if (!string.IsNullOrEmpty(deviceID)) where += " AND c.DeviceID = @deviceID";
            return DbHelper.QueryGrid("c.*, d.DeviceName", where, "c.CheckContent", new { checkContent, deviceID }, page, rows);
        }

        public bool AddInfo(tb_CheckItem md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_CheckItem md) { return DbHelper.Update(md, "ID"); }

        public bool DelInfo(tb_CheckItem md) { return DbHelper.Delete(md, "ID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ID, CheckContent FROM tb_CheckItem ORDER BY CheckContent");
        }

        /// <summary>
        /// 设备的点检项 (树节点)
        /// </summary>
        public string GetTreeData(string deviceID)
        {
            // Columns are renamed to id and text for the tree. An empty deviceID matches no row
            // rather than all.
            return DbHelper.QueryJson("SELECT ID AS id, CheckContent AS text FROM tb_CheckItem WHERE DeviceID = @deviceID ORDER BY CheckContent", new { deviceID });
        }
    }

    public class DeviceBLL
    {
        public string SearchInfoByID(string id)
        {
            // Returns every column of the device with that ID.
            return DbHelper.QueryJson("SELECT * FROM tb_Device WHERE ID = @id", new { id });
        }
    }
}
