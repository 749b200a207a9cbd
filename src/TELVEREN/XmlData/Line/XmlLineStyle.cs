namespace TELVEREN.XmlData.Line
{
    /// <summary>
    /// Not derived from Xml2DStyle, so read2DStyle cannot fill it; the line reader sets these
    /// fields itself.
    /// </summary>
    public class XmlLineStyle : XmlStyle
    {
        /// <summary>
        /// ストローク色
        /// </summary>
        public string Rgb;

        /// <summary>
        /// line, dash
        /// </summary>
        public XmlStyleStyle Style;

        /// <summary>
        /// 線幅
        /// </summary>
        public string Width;
    }
}
