/*
 * Wraps one OlxUserData value in a settable data property.
 */
namespace Obsalin
{
    public class OlxUser
    {
        private OlxUserData _data;
        public OlxUserData data { get => _data; set => _data = value; }
    }
}
