namespace TELVEREN.XmlData
{
    /// <summary>
    /// Stroke and fill fields shared by circle and polygon styles. Every value is raw tag text,
    /// empty when the tag is missing, for example Rgb "255,0,0" or Width "3,static".
    /// </summary>
    public abstract class Xml2DStyle : XmlStyle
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

        /// <summary>
        /// 充填色
        /// </summary>
        public string Brush;

        /// <summary>
        /// ハロー色
        /// </summary>
        public string Hrgb;

        /// <summary>
        /// 操作ポイント色
        /// </summary>
        public string Brgb;

        /// <summary>
        /// paint, background
        /// </summary>
        public string Paint;
    }
}
