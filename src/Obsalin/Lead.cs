/*
 * Holds one collected seller: the seller's id, name, phone and city, and the url of the listing
 * the seller was last found through.
 */
namespace Obsalin
{
    public class Lead
    {
        private string _id;
        private string _name;
        private string _phone;
        private string _city;
        private string _url;
        public string Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }
        public string Phone { get => _phone; set => _phone = value; }
        public string City { get => _city; set => _city = value; }
        public string Url { get => _url; set => _url = value; }
    }
}
