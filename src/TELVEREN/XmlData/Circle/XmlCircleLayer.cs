/*
 * Layer type for circle data, adding no fields to XmlLayer.
 */
namespace TELVEREN.XmlData.Circle
{
    public class XmlCircleLayer : XmlLayer
    {
    }
}
