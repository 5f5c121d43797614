/*
 * Holds one listing from a search page, with properties named after its JSON keys so that
 * Newtonsoft.Json binds them straight from the site's answer.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        private string _id;
        private string _url;
        private int _userId;
        public string id { get => _id; set => _id = value; }
        public string url { get => _url; set => _url = value; }
        public int user_id { get => _userId; set => _userId = value; }
    }
}
