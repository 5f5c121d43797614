/*
 * Holds a marketplace seller's profile in plain read-write properties, each backed by a private
 * field. The snake_case property names act as the JSON keys Newtonsoft.Json binds to, because no
 * attributes rename them. The picture list and the showroom address are separate types, filled in
 * the same deserialization pass.
 */
namespace Obsalin
{
    public class OlxUserData
    {
        private string _about;
        private bool _anonymous;
        private bool _hasPhone;
        private int _id;
        /// <summary>
        /// Stays null when the response has no images key, so check it before iterating.
        /// </summary>
        private OlxUserImages[] _images;
        private bool _isBanned;
        private bool _isBusiness;
        private bool _isPhoneVisible;
        private string _lang;
        /// <summary>
        /// Typed as object, so Newtonsoft.Json stores whatever shape arrives, such as a JObject or
        /// JArray, without checking it.
        /// </summary>
        private object _locations;
        private string _name;
        private bool _nameProvided;
        private string _phone;
        private OlxShowroomAddress _showroomAddress;
        private string _verificationStatus;

        public string about { get => _about; set => _about = value; }
        public bool anonymous { get => _anonymous; set => _anonymous = value; }
        public bool has_phone { get => _hasPhone; set => _hasPhone = value; }
        public int id { get => _id; set => _id = value; }
        public OlxUserImages[] images { get => _images; set => _images = value; }
        /// <summary>
        /// The flags default to false when their key is absent, so a missing flag reads the same as
        /// a false one.
        /// </summary>
        public bool is_banned { get => _isBanned; set => _isBanned = value; }
        public bool is_business { get => _isBusiness; set => _isBusiness = value; }
        public bool is_phone_visible { get => _isPhoneVisible; set => _isPhoneVisible = value; }
        public string lang { get => _lang; set => _lang = value; }
        public object locations { get => _locations; set => _locations = value; }
        public string name { get => _name; set => _name = value; }
        public bool name_provided { get => _nameProvided; set => _nameProvided = value; }
        public string phone { get => _phone; set => _phone = value; }
        public OlxShowroomAddress showroom_address { get => _showroomAddress; set => _showroomAddress = value; }
        public string verification_status { get => _verificationStatus; set => _verificationStatus = value; }
    }
}
