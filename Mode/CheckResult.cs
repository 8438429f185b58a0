namespace Mode
{
    public class CheckResult
    {
        /// <summary>
        /// CheckResult holds no state; only this nested enum is used.
        /// </summary>
        public enum CheckType
        {
            Av,
            FanJu
        }
    }
}
