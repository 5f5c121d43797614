/*
 * Holds a program's settings as plain mutable values. There are three strings, one flag and three
 * min/max integer pairs, and each is a private field behind a get/set property. The constructor
 * fills in the defaults, and the setters store whatever they are given without checking it.
 */
namespace Obsalin
{
    public class AppSettings
    {
        string phoneFormat;
        public string PhoneFormat
        {
            get => phoneFormat;
            set => phoneFormat = value;
        }

        string filterPhoneInitial;
        public string FilterPhoneInitial
        {
            get => filterPhoneInitial;
            set => filterPhoneInitial = value;
        }

        bool isSaveOnlyHasPhone;
        public bool IsSaveOnlyHasPhone
        {
            get => isSaveOnlyHasPhone;
            set => isSaveOnlyHasPhone = value;
        }

        /// <summary>
        /// This is one of three Min/Max pairs. No setter compares a pair, so keeping Min at or
        /// below Max is up to whoever assigns them.
        /// </summary>
        int intervalListMin;
        public int IntervalListMin
        {
            get => intervalListMin;
            set => intervalListMin = value;
        }

        int intervalListMax;
        public int IntervalListMax
        {
            get => intervalListMax;
            set => intervalListMax = value;
        }

        int intervalNextPageMin;
        public int IntervalNextPageMin
        {
            get => intervalNextPageMin;
            set => intervalNextPageMin = value;
        }

        int intervalNextPageMax;
        public int IntervalNextPageMax
        {
            get => intervalNextPageMax;
            set => intervalNextPageMax = value;
        }

        int intervalDetailMin;
        public int IntervalDetailMin
        {
            get => intervalDetailMin;
            set => intervalDetailMin = value;
        }

        int intervalDetailMax;
        public int IntervalDetailMax
        {
            get => intervalDetailMax;
            set => intervalDetailMax = value;
        }

        string filterUrls;
        public string FilterUrls
        {
            get => filterUrls;
            set => filterUrls = value;
        }

        /// <summary>
        /// Defaults are assigned through the property setters. Each interval pair starts as 1 and
        /// 5, and the phone-only flag starts false.
        /// </summary>
        public AppSettings()
        {
            // Both strings are stored exactly as written, since this class never parses them.
            PhoneFormat = "ꮤꮐꮖꮑꮗꮌꮄꯅꯍꯎꯑꯖꯌ";
            FilterPhoneInitial = "ࣦࣧࣤ";
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = "";
        }
    }
}
