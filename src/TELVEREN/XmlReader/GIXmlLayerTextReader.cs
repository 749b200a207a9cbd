/*
 * Builds a text layer from a layer element. ReadLayer fills the base fields with readObject and
 * then builds a style from the first style element. That style takes the rgb, brgb, mode and paint
 * tags plus an optional font. Each annotation element that sits directly under a layer element
 * then becomes one data entry. A layer without any style element raises an exception, while a
 * missing font gives a null Font and missing annotations give an empty list.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Text;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerTextReader : GIXmlLayerReader
        {
        /// <summary>
        /// XmlTextLayerを取得する
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public override XmlLayer ReadLayer(XmlElement layer)
            {
            XmlTextLayer textLayer = new XmlTextLayer();

            readObject(layer, textLayer);
            textLayer.Style = readTextStyle(layer);
            textLayer.Datas = readTextData(layer);

            return textLayer;
            }

        private XmlTextStyle readTextStyle(XmlElement layer)
            {
            //layer内からstyleを取得
            XmlNodeList styles = layer.GetElementsByTagName("style");
            // A missing style aborts reading of the whole layer, unlike a missing font or missing
            // annotations, which are tolerated.
            if (styles.Count == 0)
                throw new Exception("<style>タグが無いファイルです。");
            XmlElement style = (XmlElement)styles[0];

            XmlTextStyle res = new XmlTextStyle();

            readStyle(style, res);
            // These tags are read from the same first style element, found at any depth, after
            // readStyle has run on it.
            res.Rgb = readTag(style, "rgb");
            res.Brgb = readTag(style, "brgb");
            res.Mode = readTag(style, "mode");
            res.Paint = readTag(style, "paint");
            res.Font = createFont(style);

            return res;
            }

        /// <summary>
        /// XmlTextFontを取得する
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        private XmlTextStyle.XmlTextFont createFont(XmlElement style)
            {
            XmlNodeList nodes = style.GetElementsByTagName("font");
            if (nodes.Count == 0)
                return null;

            // Only the first font element in document order is used; any later ones are ignored.
            XmlElement font = (XmlElement)nodes[0];

            return new XmlTextStyle.XmlTextFont()
            {
                Name = readTag(font, "name"),
                Style = readTag(font, "style"),
                Size = readTag(font, "size"),
            };
            }

        /// <summary>
        /// annotationデータの一覧を取得する
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        private List<XmlDataSource> readTextData(XmlElement layer)
            {

            XmlNodeList datas = layer.GetElementsByTagName("annotation");
            if (datas.Count == 0) return new List<XmlDataSource>();
            List<XmlDataSource> list = new List<XmlDataSource>();
            foreach (XmlElement data in datas)
                {
                // Only annotation elements whose parent is named layer count; annotations nested
                // elsewhere are skipped.
                if (data.ParentNode.Name.Equals("layer"))
                    {
                    XmlTextData p = new XmlTextData();

                    readObject(data, p);
                    p.Attribute = readTag(data, "attribute");
                    p.Point = createPoint(data, "point");

                    // Unlike the point reader, entries are kept even when createPoint returns
                    // null, so a text entry may carry no Point.
                    list.Add(p);
                    }
                }
            return list;
            }
        }
    }
