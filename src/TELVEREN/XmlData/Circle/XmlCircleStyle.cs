/*
 * 2D style for circle layers, with no fields beyond Xml2DStyle.
 */
namespace TELVEREN.XmlData.Circle
{
    public class XmlCircleStyle : Xml2DStyle
    {
    }
}
