/*
 * Picks a layer reader by scanning a layer element's child nodes in document order and returning a
 * reader for the first child whose name matches a known geometry type.
 */
using System;
using System.Xml;

namespace TELVEREN
{
    public static partial class GIXmlLayerReaderFactory
    {
        private static GIXmlLayerReader createByChildElements(XmlElement layer)
        {
            foreach (XmlNode obj in layer.ChildNodes)
            {
                if (obj.Name.Equals("point"))
                {
                    return new XmlReader.GIXmlLayerPointReader();
                }
                else if (obj.Name.Equals("curve", StringComparison.CurrentCultureIgnoreCase))
                {
                    return new XmlReader.GIXmlLayerLineReader();
                }
                else if (obj.Name.Equals("surface"))
                {
                    return new XmlReader.GIXmlLayerPolygonReader();
                }
                else if (obj.Name.Equals("circle"))
                {
                    return new XmlReader.GIXmlLayerCircleReader();
                }
                else if (obj.Name.Equals("annotation"))
                {
                    return new XmlReader.GIXmlLayerTextReader();
                }
                else if (obj.Name.Equals("image"))
                {
                    return new XmlReader.GIXmlLayerImageReader();
                }
            }
            // Reached when no child matches, including a layer with no children; the caller gets a
            // plain Exception.
            throw new Exception("適切なレイヤ情報が見つかりません。");
        }
    }
}
