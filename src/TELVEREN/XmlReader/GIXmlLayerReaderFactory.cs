using TELVEREN.XmlReader;
using System;
using System.Xml;

namespace TELVEREN
{
    public static class GIXmlLayerReaderFactory
    {
        public static GIXmlLayerReader Create(XmlElement layer)
        {
            if (!layer.HasAttributes)
            {
                throw new Exception("<layer>のdatatype属性が無いファイルです。");
            }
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
