/*
 * Maintains places within factories: a paged search by partial name and exact factory, changes
 * keyed on PlaceID, and a combo of all places ordered by name.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class PlaceBLL
    {
        public string SearchInfo(string page, string rows, string placeName, string factoryID)
        {
            string where = "FROM tb_Place WHERE 1=1";
            if (!string.IsNullOrEmpty(placeName)) where += " AND PlaceName LIKE CONCAT('%', @placeName, '%')";
            // Only FactoryID is filtered here; no factory name is joined in.
            if (!string.IsNullOrEmpty(factoryID)) where += " AND FactoryID = @factoryID";
            return DbHelper.QueryGrid("*", where, "PlaceName", new { placeName, factoryID }, page, rows);
        }

        public bool AddInfo(tb_Place md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Place md) { return DbHelper.Update(md, "PlaceID"); }

        public bool DelInfo(tb_Place md) { return DbHelper.Delete(md, "PlaceID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT PlaceID, PlaceName FROM tb_Place ORDER BY PlaceName");
        }
    }
}
