using System.Collections.Generic;

namespace Mode.Bilibili
{
    public class BiliVideoView
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public string Face { get; set; }
        public string Pic { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// Keyed by string, so a page lookup needs its key as text. Items carry the same three
        /// fields as BiliHtmlInitialState's pages.
        /// </summary>
        public Dictionary<string, BiliVideoView_ListItem> List { get; set; }

        public class BiliVideoView_ListItem
        {
            public int CID { get; set; }
            public int Page { get; set; }
            public string Part { get; set; }
        }
    }
}
