namespace TELVEREN.XmlData.Text
{
    /// <summary>
    /// Text feature. Point has the XmlPoint shape that createPoint returns.
    /// </summary>
    public class XmlTextData: XmlDataSource
    {
        /// <summary>
        /// 表示点
        /// </summary>
        public XmlPoint Point;

        /// <summary>
        /// 属性
        /// </summary>
        public string Attribute;
    }
}
