/*
 * Layer type for polygon data, adding nothing beyond XmlLayer itself.
 */
namespace TELVEREN.XmlData.Polygon
{
    public class XmlPolygonLayer : XmlLayer
    {
    }
}
