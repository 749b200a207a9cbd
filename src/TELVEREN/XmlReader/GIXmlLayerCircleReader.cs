/*
 * Reads a circle layer: the layer's name and description, its 2D style from the first style
 * element, and one XmlCircleData for each circle element directly under the layer. Each circle
 * carries attribute text, a radius kept as unit and value strings, and a center point. Circles
 * without a usable center are dropped, and the rest of the layer is still read.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Circle;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerCircleReader : GIXmlLayerReader
    {
        public override XmlLayer ReadLayer(XmlElement layer)
        {
            XmlCircleLayer circleLayer = new XmlCircleLayer();
            //基本属性を読み込む
            readObject(layer, circleLayer);
            //スタイルを読み込む
            circleLayer.Style = readCircleStyle(layer);
            //円データを読み込む
            circleLayer.Datas = readCircleData(layer);
            
            return circleLayer;
        }

        private XmlCircleStyle readCircleStyle(XmlElement layer)
        {
            XmlCircleStyle style = new XmlCircleStyle();
            read2DStyle(layer, style);

            return style;
        }

        private List<XmlDataSource> readCircleData(XmlElement layer)
        {
            List<XmlDataSource> data = new List<XmlDataSource>();
            XmlNodeList n = layer.GetElementsByTagName("circle");
            if (n.Count == 0)
            {
                return data;
            }

            foreach (XmlElement circleElement in n)
            {
                // Only circles whose parent is named layer count, so nested circle elements are
                // skipped.
                if (circleElement.ParentNode.Name.Equals("layer"))
                {
                    XmlCircleData cd = new XmlCircleData();
                    //基本属性を取得
                    readObject(circleElement, cd);
                    //ポイント固有の属性を取得
                    cd.Attribute = readTag(circleElement, "attribute");

                    //半径情報を取得
                    cd.Radius = createRadius(circleElement);
                    cd.Center = createPoint(circleElement, "center");
                    // createPoint returns null when center is absent or its coordinate is empty,
                    // and such circles are left out.
                    if (cd.Center != null)
                    {
                        data.Add(cd);
                    }
                }
            }
            
            return data;
        }

        /// <summary>
        /// The unit comes from the first radius descendant at any depth, while the value text is
        /// taken only from a radius directly under the circle element.
        /// </summary>
        private XmlCircleData.XmlCircleRadius createRadius(XmlElement element)
        {
            XmlCircleData.XmlCircleRadius radius = new XmlData.Circle.XmlCircleData.XmlCircleRadius();
            radius.Unit = readAttribute(element, "radius", "unit");
            radius.Value = readTag(element, "radius");

            return radius;
        }
    }
}
