/*
 * Lists four format choices as an enum.
 */
namespace Mode
{
    //type
    public enum DownType
    {
        /// <summary>
        /// Flv is zero, the default for an unset value.
        /// </summary>
        Flv,
        Mp4,
        Mp3,
        Xml
    }
}
