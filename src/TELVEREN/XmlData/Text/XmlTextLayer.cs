/*
 * Layer type for text data, adding nothing beyond XmlLayer itself.
 */
namespace TELVEREN.XmlData.Text
{
    public class XmlTextLayer : XmlLayer
    {
    }
}
