/*
 * Point data item: a located point plus its attribute text.
 */
namespace TELVEREN.XmlData.Point
{
    public class XmlPointData : XmlDataSource
    {
        public XmlPoint Point;

        /// <summary>
        /// ポイント固有の属性
        /// </summary>
        public string Attribute;
    }
}
