/*
 * 2D style for polygon layers, with no fields beyond Xml2DStyle.
 */
namespace TELVEREN.XmlData.Polygon
{
    public class XmlPolygonStyle : Xml2DStyle
    {
    }
}
