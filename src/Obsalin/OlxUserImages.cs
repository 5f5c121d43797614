/*
 * Holds one profile picture entry from a user's images array, with properties named after its JSON
 * keys.
 */
namespace Obsalin
{
    public class OlxUserImages
    {
        private string _externalId;
        private int _height;
        private long _id;
        private string _url;

        public string external_id
        {
            get => _externalId;
            set => _externalId = value;
        }

        public int height
        {
            get => _height;
            set => _height = value;
        }

        /// <summary>
        /// Uses long, unlike the int id of OlxUserData, so larger picture ids still fit.
        /// </summary>
        public long id
        {
            get => _id;
            set => _id = value;
        }

        public string url
        {
            get => _url;
            set => _url = value;
        }
    }
}
