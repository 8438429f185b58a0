using System.Collections.Generic;

namespace Mode.Bilibili
{
    /// <summary>
    /// Nested shape VideoData, then Pages, then page items. Any level that is absent in the source
    /// stays null.
    /// </summary>
    public class BiliHtmlInitialState
    {
        public BiliHtmlInitialState_VideoData VideoData { get; set; }

        public class BiliHtmlInitialState_VideoData
        {
            public List<BiliHtmlInitialState_VideoData_PagesItem> Pages { get; set; }
        }

        public class BiliHtmlInitialState_VideoData_PagesItem
        {
            public int CID { get; set; }
            public int Page { get; set; }
            public string Part { get; set; }
        }
    }
}
