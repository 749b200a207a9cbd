/*
 * Layer type for image data, adding nothing beyond XmlLayer itself.
 */
namespace TELVEREN.XmlData.Image
{
    public class XmlImageLayer : XmlLayer
    {
    }
}
