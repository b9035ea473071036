/*
 * Holds login input plus an ErrTimes counter, which starts at 0 on a new instance.
 */
namespace MESClassLibrary.Model
{
    public class UserModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public int ErrTimes { get; set; }
    }
}
