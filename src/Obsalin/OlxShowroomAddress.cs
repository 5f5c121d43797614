/*
 * Holds a seller's showroom location, with every part, coordinates included, kept as text exactly
 * as received.
 */
namespace Obsalin
{
    public class OlxShowroomAddress
    {
        private string _pincode;
        private string _addressLine1;
        private string _addressLine2;
        private string _locality;
        private string _city;
        private string _state;
        private string _latitude;
        private string _longitude;

        /// <summary>
        /// Capitalised unlike its siblings, so Newtonsoft.Json matches a lowercase key only through
        /// its case-insensitive fallback and writes the key back as Pincode.
        /// </summary>
        public string Pincode { get => _pincode; set => _pincode = value; }
        public string addressLine1 { get => _addressLine1; set => _addressLine1 = value; }
        public string addressLine2 { get => _addressLine2; set => _addressLine2 = value; }
        public string locality { get => _locality; set => _locality = value; }
        public string city { get => _city; set => _city = value; }
        public string state { get => _state; set => _state = value; }
        /// <summary>
        /// Stored as strings, so no numeric parsing or range check happens here; convert these
        /// before doing arithmetic.
        /// </summary>
        public string latitude { get => _latitude; set => _latitude = value; }
        public string longitude { get => _longitude; set => _longitude = value; }
    }
}
