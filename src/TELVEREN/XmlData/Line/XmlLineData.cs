namespace TELVEREN.XmlData.Line
{
    /// <summary>
    /// Kept only when Curve's segment has at least one coordinate.
    /// </summary>
    public class XmlLineData : XmlDataSource
    {
        /// <summary>
        /// ポイント固有の属性
        /// </summary>
        public string Attribute;

        /// <summary>
        /// 曲線
        /// </summary>
        public XmlCurve Curve;
    }
}
