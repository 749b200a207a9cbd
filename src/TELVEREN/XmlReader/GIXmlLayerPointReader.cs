/*
 * Builds a point layer from a layer XML element. ReadLayer first fills the layer's own fields with
 * readObject, then builds the style from the first style element, including an optional symbol.
 * Each point element that sits directly under a layer element then becomes one data entry. The
 * helpers only read the element passed to them, so they share no state, and their order matters
 * only in that a missing style throws before any data is read.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Point;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerPointReader : GIXmlLayerReader
        {
        /// <summary>
        /// XmlPointLayerを取得する
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public override XmlLayer ReadLayer(XmlElement layer)
            {
            XmlPointLayer pointLayer = new XmlPointLayer();

            readObject(layer, pointLayer);
            // Throws when the layer has no style element, so a point layer without a style never
            // reaches the caller and Datas is never read.
            pointLayer.Style = readPointStyle(layer);
            pointLayer.Datas = readPointData(layer);

            return pointLayer;
            }

        private XmlPointStyle readPointStyle(XmlElement layer)
            {
            //layer内からstyleを取得
            XmlNodeList styles = layer.GetElementsByTagName("style");
            // GetElementsByTagName searches all descendants, so the first style in document order
            // is used even if it is nested deeper than a direct child.
            if (styles.Count == 0)
                throw new Exception("<style>タグが無いファイルです。");
            XmlElement style = (XmlElement)styles[0];

            XmlPointStyle res = new XmlPointStyle();

            readStyle(style, res);
            res.Symbol = createSymbol(style);

            return res;
            }

        /// <summary>
        /// pointデータの一覧を取得する
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        private List<XmlDataSource> readPointData(XmlElement layer)
            {
            List<XmlDataSource> list = new List<XmlDataSource>();

            XmlNodeList datas = layer.GetElementsByTagName("point");
            if (datas.Count == 0) return list;
            foreach (XmlElement point in datas)
                {
                // Only point elements whose parent is named layer are taken; point elements nested
                // anywhere else, for example inside another point entry, are skipped.
                if (point.ParentNode.Name.Equals("layer"))
                    {
                    XmlPointData p = new XmlPointData();

                    readObject(point, p);
                    p.Attribute = readTag(point, "attribute");
                    p.Point = createPoint(point, "point");

                    // Entries for which createPoint returns null are dropped silently, so the list
                    // can be shorter than the number of direct point children.
                    if (p.Point != null)
                        list.Add(p);
                    }
                }
            return list;
            }

        /// <summary>
        /// XmlPointInfoSymbolを取得する
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private XmlPointStyle.XmlPointInfoSymbol createSymbol(XmlElement element)
            {
            XmlNodeList nodes = element.GetElementsByTagName("symbol");
            // A style without a symbol element gives a null Symbol rather than an error.
            if (nodes.Count == 0) return null;
            XmlElement symbol = (XmlElement)nodes[0];

            return new XmlPointStyle.XmlPointInfoSymbol()
            {
                Size = readTag(symbol, "size"),
                Uri = readTag(symbol, "uri"),
            };
            }
        }
    }
