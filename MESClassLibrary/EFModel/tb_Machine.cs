/*
 * Plain data holder for one MachineNo keyed by MachineID, with no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Machine
    {
        public string MachineID { get; set; }
        public string MachineNo { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
