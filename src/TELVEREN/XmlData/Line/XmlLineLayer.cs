/*
 * Layer type for line data, adding nothing beyond XmlLayer itself.
 */
namespace TELVEREN.XmlData.Line
{
    public class XmlLineLayer : XmlLayer
    {
    }
}
