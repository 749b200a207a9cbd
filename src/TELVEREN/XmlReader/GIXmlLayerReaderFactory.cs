/*
 * Picks the layer reader for a layer element from its datatype attribute, and passes layers
 * without that attribute to createByChildElements.
 */
using TELVEREN.XmlReader;
using System;
using System.Xml;

namespace TELVEREN
{
    public static partial class GIXmlLayerReaderFactory
    {
        public static GIXmlLayerReader Create(XmlElement layer)
        {
            if (!layer.HasAttribute("datatype"))
            {
                // datatype属性が無い場合は子要素からレイヤの種別を判断する
                return createByChildElements(layer);
            }
            // The match is exact and case-sensitive, so "linedata" or an empty value reaches the
            // default branch and throws; that exception propagates out of ReadXml and stops the
            // whole file from loading.
            switch (layer.GetAttributeNode("datatype").InnerText)
            {
                // 線
                case "LineData":
                    return new GIXmlLayerLineReader();

                // 点
                case "PointData":
                    return new GIXmlLayerPointReader();

                // ポリゴン
                case "PolygonData":
                    return new GIXmlLayerPolygonReader();

                // 文字
                case "TextData":
                    return new GIXmlLayerTextReader();

                // 円
                case "CircleData":
                    return new GIXmlLayerCircleReader();

                // 画像
                case "ImageData":
                    return new GIXmlLayerImageReader();

                default:
                    throw new Exception("サポートするレイヤでない種別です。");
            }
        }
    }
}
