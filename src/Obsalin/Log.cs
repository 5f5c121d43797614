/*
 * Holds one line of a run's log: when it was written and what it says.
 */
namespace Obsalin
{
    public class Log
    {
        private System.DateTime _time;
        private string _message;
        public System.DateTime Time { get => _time; set => _time = value; }
        public string Message { get => _message; set => _message = value; }
    }
}
