/*
 * Keeps the changing state of one collection run in a single object: search inputs, paging and
 * scroll progress, run flags, result and log lists, seen-id lists and insert, update and ignore
 * tallies. The constructor gives every field a usable start value, so callers can read the strings
 * or append to the lists without first checking for null. Every property is a plain read/write
 * pass-through to its backing field, with no validation or locking, so callers must coordinate any
 * access from more than one thread. SetData is the only method that changes several fields at
 * once: it swaps in new result and log lists and stamps LastUpdate.
 */
namespace Obsalin
{
    public class AppSession
    {
        private string _code;
        private string _name;
        private string _lastProcess;
        private string _searchKeyword;
        private string _category;
        private int _targetLimit;
        private bool _isDebug;
        private bool _isLoadImage;
        private int _page;
        private int _scrollKe;
        private bool _isProcessing;
        private bool _isStopScroll;
        private AppSettings _cfg;
        private System.Collections.Generic.List<LeadTarget> _targets;
        private System.Collections.Generic.List<Lead> _results;
        private System.Collections.Generic.List<Log> _logs;
        private System.Collections.Generic.List<string> _listIds;
        private System.Collections.Generic.List<string> _listIdsStr;
        private int _jmlInsert;
        private int _jmlUpdate;
        private int _jmlIgnored;
        private System.DateTime _lastUpdate;
        public string Code { get => _code; set => _code = value; }
        public string Name { get => _name; set => _name = value; }
        public string LastProcess { get => _lastProcess; set => _lastProcess = value; }
        public string SearchKeyword { get => _searchKeyword; set => _searchKeyword = value; }
        public string Category { get => _category; set => _category = value; }
        public int TargetLimit { get => _targetLimit; set => _targetLimit = value; }
        public bool IsDebug { get => _isDebug; set => _isDebug = value; }
        public bool IsLoadImage { get => _isLoadImage; set => _isLoadImage = value; }
        public int Page { get => _page; set => _page = value; }
        public int ScrollKe { get => _scrollKe; set => _scrollKe = value; }
        public bool IsProcessing { get => _isProcessing; set => _isProcessing = value; }
        public bool IsStopScroll { get => _isStopScroll; set => _isStopScroll = value; }
        public AppSettings Cfg { get => _cfg; set => _cfg = value; }
        /// <summary>
        /// The public list setters accept any reference, including null, which would undo the
        /// non-null start values the constructor sets.
        /// </summary>
        public System.Collections.Generic.List<LeadTarget> Targets { get => _targets; set => _targets = value; }
        public System.Collections.Generic.List<Lead> Results { get => _results; set => _results = value; }
        public System.Collections.Generic.List<Log> Logs { get => _logs; set => _logs = value; }
        public System.Collections.Generic.List<string> ListIds { get => _listIds; set => _listIds = value; }
        public System.Collections.Generic.List<string> ListIdsStr { get => _listIdsStr; set => _listIdsStr = value; }
        public int JmlInsert { get => _jmlInsert; set => _jmlInsert = value; }
        public int JmlUpdate { get => _jmlUpdate; set => _jmlUpdate = value; }
        public int JmlIgnored { get => _jmlIgnored; set => _jmlIgnored = value; }
        public System.DateTime LastUpdate { get => _lastUpdate; set => _lastUpdate = value; }
        /// <summary>
        /// Start values are empty strings for the text inputs, a target limit of 10, page and
        /// scroll counters at 1, all flags false, empty lists and zero counters; cfg is stored as
        /// passed, so it may be null.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            this.Code = code;
            this.Name = name;
            this.LastProcess = "";
            this.SearchKeyword = "";
            this.Category = "";
            this.TargetLimit = 10;
            this.IsDebug = false;
            this.IsLoadImage = false;
            this.Page = 1;
            this.ScrollKe = 1;
            this.IsProcessing = false;
            this.IsStopScroll = false;
            this.Cfg = cfg;
            this.Targets = new System.Collections.Generic.List<LeadTarget>();
            this.Results = new System.Collections.Generic.List<Lead>();
            this.Logs = new System.Collections.Generic.List<Log>();
            this.ListIds = new System.Collections.Generic.List<string>();
            this.ListIdsStr = new System.Collections.Generic.List<string>();
            this.JmlInsert = 0;
            this.JmlUpdate = 0;
            this.JmlIgnored = 0;
            // LastUpdate uses UTC here, as SetData does, so the two stamps can be compared
            // directly.
            this.LastUpdate = System.DateTime.UtcNow;
        }
        /// <summary>
        /// Stores the given list references rather than copies, so later changes the caller makes
        /// to those lists show up in the session; Targets, the id lists and the counters are left
        /// as they were.
        /// </summary>
        public void SetData(System.Collections.Generic.List<Lead> results, System.Collections.Generic.List<Log> logs)
        {
            this.Results = results;
            this.Logs = logs;
            this.LastUpdate = System.DateTime.UtcNow;
        }
    }
}
