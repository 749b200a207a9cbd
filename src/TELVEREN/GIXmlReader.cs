/*
 * Reads a GI XML file into a list of layers. ReadXml loads the document, readHeader checks the GI
 * and dataset structure, and each layer element under the dataset goes to the reader that
 * GIXmlLayerReaderFactory picks for it. Structural problems surface as exceptions instead of an
 * empty result.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Circle;
using TELVEREN.XmlData.Image;
using TELVEREN.XmlData.Line;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN
{
    public static class GIXmlReader
    {
        public static List<XmlLayer> ReadXml(string xmlFilePath)
        {
            List<XmlLayer> xmlLayerList = new List<XmlLayer>();

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFilePath);

            XmlNodeList rootNodes = readHeader(doc.DocumentElement);
            if (rootNodes == null)
            {
                throw new Exception("<layer>タグが見つかりません。");
            }

            // ChildNodes also holds text and comment nodes, so only elements named layer are read.
            foreach (XmlNode node in rootNodes)
            {
                if (node.Name.Equals("layer"))
                {
                    xmlLayerList.Add(readLayer((XmlElement)node));
                }
            }

            // A dataset with no layer children is treated the same as a missing layer tag.
            if (xmlLayerList.Count == 0)
            {
                throw new Exception("<layer>タグが見つかりません。");
            }

            return xmlLayerList;
        }

        private static XmlNodeList readHeader(XmlElement rootElement)
        {
            if (rootElement.Name.Equals("GI") == false)
            {
                throw new Exception("<GI>タグが無いファイルです。");
            }

            XmlNodeList datasets = rootElement.GetElementsByTagName("dataset");
            // The first dataset descendant must sit directly under the GI root. Otherwise the file
            // is rejected, even if a later dataset element is placed correctly.
            if (datasets.Count == 0 || datasets[0].ParentNode.Name.Equals("GI") == false)
            {
                throw new Exception("<dataset>タグが無いファイルです。");
            }

            return datasets[0].ChildNodes;
        }

        private static XmlLayer readLayer(XmlElement layer)
        {
            return GIXmlLayerReaderFactory.Create(layer).ReadLayer(layer);
        }
    }
}
