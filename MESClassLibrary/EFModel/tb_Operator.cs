/*
 * Plain data holder for one operator record under a StationID, with OperatorNo, OperatorName,
 * OperatorPsw and Des all held as plain strings.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Operator
    {
        public string OperatorID { get; set; }
        public string StationID { get; set; }
        public string OperatorNo { get; set; }
        public string OperatorName { get; set; }
        public string OperatorPsw { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
