/*
 * Layer type for point data, adding nothing beyond XmlLayer itself.
 */
namespace TELVEREN.XmlData.Point
{
    public class XmlPointLayer : XmlLayer
    {
    }
}
