/*
 * Maintains machine records: a paged search by partial machine number, insert, update and delete
 * keyed on MachineID, and a drop-down of every machine ordered by number.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class MachineBLL
    {
        public string SearchInfoAll(string page, string rows, string machineNo)
        {
            string where = "FROM tb_Machine WHERE 1=1";
            if (!string.IsNullOrEmpty(machineNo)) where += " AND MachineNo LIKE CONCAT('%', @machineNo, '%')";
            return DbHelper.QueryGrid("*", where, "MachineNo", new { machineNo }, page, rows);
        }

        public bool AddInfo(tb_Machine md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Machine md) { return DbHelper.Update(md, "MachineID"); }

        public bool DeleteInfo(tb_Machine md) { return DbHelper.Delete(md, "MachineID"); }

        public string GetComboboxData()
        {
            // No filter is applied; MachineID is the value and MachineNo the text.
            return DbHelper.QueryJson("SELECT MachineID, MachineNo FROM tb_Machine ORDER BY MachineNo");
        }
    }
}
