namespace Mode
{
    public class ReturnData
    {
        /// <summary>
        /// Unset, Code is 0 and Msg and Data are null.
        /// </summary>
        public int Code { get; set; }
        public string Msg { get; set; }
        public string Data { get; set; }
    }
}
