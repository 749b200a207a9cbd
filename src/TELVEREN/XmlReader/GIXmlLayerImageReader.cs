/*
 * Reads an image layer: the name and description, a style made of the common fields plus the
 * drawing plane, and one XmlImageData for each image element directly under the layer. Each image
 * records its type and src attributes, its attribute text and a mapping of its four corners to
 * positions. Images with an incomplete mapping are dropped, while a missing style element rejects
 * the whole layer.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Image;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerImageReader : GIXmlLayerReader
    {
        public override XmlLayer ReadLayer(XmlElement layer)
        {
            XmlImageLayer imageLayer = new XmlImageLayer();
            //基本属性を読み込む
            readObject(layer, imageLayer);
            //スタイルを読み込む
            imageLayer.Style = readImageStyle(layer);
            //画像データを読み込む
            imageLayer.Datas = readImageData(layer);

            return imageLayer;
        }
        /// <summary>
        /// The image style derives from XmlStyle rather than Xml2DStyle, so only readStyle's fields
        /// and plane are read from the first style descendant.
        /// </summary>
        private XmlImageStyle readImageStyle(XmlElement layer)
        {
            XmlNodeList n = layer.GetElementsByTagName("style");
            if (n.Count == 0)
            {
                throw new Exception("<style>タグが無いファイルです。");
            }
            XmlElement element = (XmlElement)n[0];

            XmlImageStyle style = new XmlImageStyle();
            readStyle(element, style);
            style.Plane= readTag(element, "plane");

            return style;
        }

        private List<XmlDataSource> readImageData(XmlElement layer)
        {
            List<XmlDataSource> data = new List<XmlDataSource>();
            XmlNodeList n = layer.GetElementsByTagName("image");
            if (n.Count == 0)
            {
                return data;
            }

            foreach (XmlElement imageElement in n)
            {
                if (imageElement.ParentNode.Name.Equals("layer"))
                {
                    XmlImageData imageData = new XmlImageData();
                    //基本属性を取得
                    readObject(imageElement, imageData);
                    //ポイント固有の属性を取得
                    imageData.Attribute = readTag(imageElement, "attribute");

                    // Each image element must carry type and src attributes, because
                    // GetAttributeNode returns null for a missing one and InnerText is then read
                    // from it.
                    imageData.Type = imageElement.GetAttributeNode("type").InnerText;
                    imageData.Src = imageElement.GetAttributeNode("src").InnerText;
                    imageData.ImageMapping = createImageMapping(imageElement);
                    if (imageData.ImageMapping != null)
                    {
                        data.Add(imageData);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Returns null when there is no controlPoint or when any of the four corners is missing. A
        /// corner that is present but has an empty coordinate still counts, so callers may see an
        /// empty Coordinate. The CRS is read from the first CRS element anywhere inside the image,
        /// not from controlPoint.
        /// </summary>
        private XmlImageData.XmlImageMapping createImageMapping(XmlElement image)
        {
            XmlNodeList n = image.GetElementsByTagName("controlPoint");
            if (n.Count == 0)
            {
                return null;
            }
            XmlElement element = (XmlElement)n[0];
 
            XmlImageData.XmlImageMapping mapping = new XmlData.Image.XmlImageData.XmlImageMapping();
            mapping.Crs = new XmlData.XmlObject.XmlCrs();
            mapping.Crs.Uuidref = readAttribute(image, "CRS", "uuidref");

            // Each corner is the first descendant of controlPoint with that name, and its
            // coordinate must be a direct child of it.
            mapping.LeftBottomCorner = createPosition(element, "LeftBottomCorner");
            mapping.LeftTopCorner = createPosition(element, "LeftTopCorner");
            mapping.RightBottomCorner = createPosition(element, "RightBottomCorner");
            mapping.RightTopCorner = createPosition(element, "RightTopCorner");

            if (mapping.LeftTopCorner == null || mapping.LeftBottomCorner == null || mapping.RightTopCorner == null || mapping.RightBottomCorner == null)
            {
                return null;
            }

            return mapping;
        }
    }
}
