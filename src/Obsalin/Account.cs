/*
 * The account the host hands in for one plug-in instance: its code and its numeric id.
 */
namespace Obsalin
{
    public class Account
    {
        private string _code;
        private int _id;
        public string Code { get => _code; set => _code = value; }
        public int Id { get => _id; set => _id = value; }
    }
}
