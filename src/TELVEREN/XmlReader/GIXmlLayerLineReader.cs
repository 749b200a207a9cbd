/*
 * Reads a line layer: the name and description, a line style made of the common fields plus
 * colour, line kind and width, and one XmlLineData for each curve element directly under the
 * layer. The first GM_Curve in each curve is turned into an XmlCurve through the base class
 * helpers, and curves that end up with no coordinates are left out.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Line;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerLineReader : GIXmlLayerReader
    {
        public override XmlLayer ReadLayer(XmlElement layer)
        {
            XmlLineLayer lineLayer = new XmlLineLayer();
            //基本属性を読み込む
            readObject(layer, lineLayer);
            //スタイルを読み込む
            lineLayer.Style = readLineStyle(layer);
            //線データを読み込む
            lineLayer.Datas = readLineData(layer);

            return lineLayer;
        }
        /// <summary>
        /// Line styles derive from XmlStyle, not Xml2DStyle, so read2DStyle is not used; this reads
        /// only the fields that XmlLineStyle has.
        /// </summary>
        private XmlLineStyle readLineStyle(XmlElement layer)
        {
            XmlNodeList n = layer.GetElementsByTagName("style");
            if (n.Count == 0)
            {
                throw new Exception("<style>タグが無いファイルです。");
            }
            XmlElement element = (XmlElement)n[0];

            XmlLineStyle style = new XmlLineStyle();
            readStyle(element, style);

            style.Rgb = readTag(element, "rgb");

            style.Style = new XmlData.XmlStyle.XmlStyleStyle();
            style.Style.Value = readTag(element, "style");
            style.Style.Kind = readAttribute(element, "style", "kind");

            style.Width = readTag(element, "width");

            return style;
        }

        private List<XmlDataSource> readLineData(XmlElement layer)
        {
            List<XmlDataSource> data = new List<XmlDataSource>();
            // XML names are case-sensitive, so both spellings are tried. Curve is used only when
            // no lowercase curve element exists, so the two are never mixed.
            XmlNodeList curves = layer.GetElementsByTagName("curve");
            if (curves.Count == 0)
            {
                curves = layer.GetElementsByTagName("Curve");
                if (curves.Count == 0)
                {
                    return data;
                }
            }

            XmlNodeList nodes;
            XmlElement element;
            foreach (XmlElement curve in curves)
            {
                // Only curves whose parent is named layer are read, which skips any nested curve
                // elements.
                if (curve.ParentNode.Name.Equals("layer"))
                {
                    XmlLineData ld = new XmlLineData();
                    //基本属性を取得
                    readObject(curve, ld);
                    //ポイント固有の属性を取得
                    ld.Attribute = readTag(curve, "attribute");

                    nodes = curve.GetElementsByTagName("GM_Curve");
                    // A curve without a GM_Curve element is skipped and the loop moves on to the
                    // next curve.
                    if (nodes.Count == 0)
                    {
                        continue;
                    }
                    element = (XmlElement)nodes[0];
                    ld.Curve = createCurve(element);
                    //タグ欠損の場合は除外する
                    if (ld.Curve != null && ld.Curve.Segment != null && ld.Curve.Segment.Coordinate != null && ld.Curve.Segment.Coordinate.Count > 0)
                    {
                        data.Add(ld);
                    }
                }
            }

            return data;
        }
    }
}
