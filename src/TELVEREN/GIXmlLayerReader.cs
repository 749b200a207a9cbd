/*
 * Base class for readers that turn one layer element of a GI XML file into an XmlLayer object
 * model. Subclasses implement ReadLayer and build their layer from the protected helpers here.
 * readObject, readStyle and read2DStyle fill the common name, description and style fields, while
 * createCurve, createSegment, createPoint and createPosition walk geometry elements down to raw
 * coordinate strings. All values are kept as the raw text of the XML. A missing optional tag gives
 * an empty string, missing geometry gives null so the caller can drop the item, and a missing
 * style element throws.
 */
using TELVEREN.XmlData;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN
{
    public abstract class GIXmlLayerReader
    {
        public abstract XmlLayer ReadLayer(XmlElement layer);

        /// <summary>
        /// Returns the text of the first descendant named tag whose parent has the same name as
        /// element; it matches by parent name, not by identity. For example, reading "name" from a
        /// layer skips layer/circle/name, whose parent is "circle", and takes layer/name. Returns
        /// an empty string when no such element exists.
        /// </summary>
        protected string readTag(XmlElement element, string tag)
        {
            XmlNodeList nodes= element.GetElementsByTagName(tag);
            if (nodes.Count == 0)
            {
                return string.Empty;
            }

            //親要素を調べて、片方だけ取り出す
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].ParentNode.Name.Equals(element.Name))
                {
                    return nodes[i].InnerText; 
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike readTag, this takes the first descendant named tag at any depth, not only a
        /// direct child, and returns that element's attribute value. An empty string stands for
        /// either a missing element or a missing attribute.
        /// </summary>
        protected string readAttribute(XmlElement element, string tag, string attributeName)
        {
            XmlNodeList nodes = element.GetElementsByTagName(tag);
            if (nodes.Count == 0)
            {
                return string.Empty;
            }
            XmlElement el = (XmlElement)nodes[0];
            XmlAttribute attr = el.GetAttributeNode(attributeName);
            if (attr == null)
            {
                return string.Empty;
            }

            return attr.InnerText;
        }

        /// <summary>
        /// Fills the Name and Description shared by layers and data items from their own name and
        /// description children, so the children of nested items are not picked up.
        /// </summary>
        protected void readObject(XmlElement element, XmlObject obj)
        {
            obj.Name = readTag(element, "name");
            obj.Description = readTag(element, "description");
        }

        /// <summary>
        /// Reads the full 2D style from the first style descendant of layer: the shared fields plus
        /// stroke, width, fill, halo and paint settings. A layer without a style element is
        /// rejected with an exception.
        /// </summary>
        protected void read2DStyle(XmlElement layer, Xml2DStyle style)
        {
            XmlNodeList n = layer.GetElementsByTagName("style");
            if (n.Count == 0)
            {
                throw new Exception("<style>タグが無いファイルです。");
            }

            XmlElement element = (XmlElement)n[0];

            readStyle(element, style);

            style.Rgb = readTag(element, "rgb");
            style.Width = readTag(element, "width");
            style.Brush = readTag(element, "brush");
            style.Hrgb = readTag(element, "hrgb");
            style.Brgb = readTag(element, "brgb");
            style.Paint = readTag(element, "paint");

            // The nested style child holds the line kind: its text becomes Value and its kind
            // attribute becomes Kind. readTag only searches below the outer style element, so only
            // a style element inside it matches, never the outer one itself.
            style.Style = new XmlData.XmlStyle.XmlStyleStyle();
            style.Style.Value = readTag(element, "style");
            style.Style.Kind = readAttribute(element, "style", "kind");
        }

        protected void readStyle(XmlElement element, XmlStyle style)
        {
            style.Name = readTag(element, "name");
            style.Type = readTag(element, "type");
            style.Display = readTag(element, "display");
            style.Transparent = readTag(element, "transparent");
            style.Selection = readTag(element, "selection");
            style.DisplayLevel = readTag(element, "displaylevel");
        }

        /// <summary>
        /// Builds an XmlProxy from a GM_OrientableCurve element. The element must carry an id
        /// attribute and every proxy descendant an idref attribute, because GetAttributeNode
        /// returns null for a missing attribute and InnerText is then read from it.
        /// </summary>
        protected XmlObject.XmlProxy createProxy(XmlElement element)
        {
            XmlObject.XmlProxy proxy = new XmlObject.XmlProxy();
            proxy.ProxyIDRef = new List<string>();

            proxy.OrientableCurveID = element.GetAttributeNode("id").InnerText;

            XmlNodeList proxyNodes = element.GetElementsByTagName("proxy");
            // Collects the idrefs of every proxy descendant in document order, nested ones
            // included.
            foreach (XmlElement proxyNode in proxyNodes)
            {
                proxy.ProxyIDRef.Add(proxyNode.GetAttributeNode("idref").InnerText);
            }

            proxy.Orientation = readTag(element, "orientation");
            proxy.PrimitiveIDRef = readAttribute(element, "primitive", "idref");

            return proxy;
        }

        /// <summary>
        /// Builds an XmlCurve from a GM_Curve element. Only proxy elements whose parent is GM_Curve
        /// are used: one with attributes gives its idref, and one without attributes must wrap a
        /// GM_OrientableCurve, which becomes Proxy. When several qualify, later ones overwrite
        /// earlier values. The result is never null; a missing segment shows up as a null Segment.
        /// </summary>
        protected XmlObject.XmlCurve createCurve(XmlElement curve)
        {
            XmlObject.XmlCurve xmlCurve=new XmlData.XmlObject.XmlCurve();
            xmlCurve.ID = curve.GetAttributeNode("id").InnerText;

            xmlCurve.Crs=new XmlData.XmlObject.XmlCrs();
            // The CRS uuidref comes from the first CRS element anywhere below the curve.
            xmlCurve.Crs.Uuidref = readAttribute(curve, "CRS", "uuidref");
            XmlNodeList proxyNodes = curve.GetElementsByTagName("proxy");

            XmlNodeList nodes;
            XmlElement ele;
            foreach (XmlElement proxyNode in proxyNodes)
            {
                if (proxyNode.ParentNode.Name.Equals("GM_Curve"))
                {
                    if (proxyNode.HasAttributes)
                    {
                        xmlCurve.ProxyIDRef = proxyNode.GetAttributeNode("idref").InnerText;
                    }
                    else
                    {
                        nodes = proxyNode.GetElementsByTagName("GM_OrientableCurve");
                        ele = (XmlElement)nodes[0];
                        xmlCurve.Proxy = createProxy(ele);
                    }
                }
            }

            xmlCurve.Orientation = readTag(curve, "orientation");
            xmlCurve.PrimitiveIDRef = readAttribute(curve, "primitive", "idref");
            xmlCurve.Segment = createSegment(curve);

            return xmlCurve;
        }

        /// <summary>
        /// Walks from segment to GM_LineString to controlPoint to column to direct to coordinate,
        /// taking the first element at each level except column, where all columns are read in
        /// order. If any level is missing, including a direct element in even one column, the whole
        /// segment is discarded and null is returned.
        /// </summary>
        protected XmlObject.XmlSegment createSegment(XmlElement element)
        {
            XmlNodeList nodes;
            XmlElement ele;

            nodes = element.GetElementsByTagName("segment");
            if (nodes.Count == 0)
            {
                return null;
            }

            ele = (XmlElement)nodes[0];
            nodes = ele.GetElementsByTagName("GM_LineString");
            if (nodes.Count == 0)
            {
                return null;
            }
            ele = (XmlElement)nodes[0];

            XmlObject.XmlSegment seg = new XmlData.XmlObject.XmlSegment();
            seg.Coordinate = new List<string>();

            seg.InterPolation = readTag(ele, "interpolation");

            nodes = ele.GetElementsByTagName("controlPoint");
            if (nodes.Count == 0)
            {
                return null;
            }

            ele = (XmlElement)nodes[0];
            nodes = ele.GetElementsByTagName("column");
            if (nodes.Count == 0)
            {
                return null;
            }

            foreach (XmlElement col in nodes)
            {
                XmlNodeList nodeList = col.GetElementsByTagName("direct");
                if (nodeList.Count == 0)
                {
                    return null;
                }

                XmlElement directElement = (XmlElement)nodeList[0];
                // coordinate must be a direct child of the direct element; otherwise an empty
                // string is added for that column.
                string coordinate = readTag(directElement, "coordinate");
                seg.Coordinate.Add(coordinate);
            }

            return seg;
        }

        /// <summary>
        /// Returns a point only if element contains a tag descendant. The CRS and position are then
        /// searched across all of element, not inside that tag element. A missing position or an
        /// empty coordinate returns null, and the layer readers use that null to drop the item.
        /// </summary>
        protected XmlObject.XmlPoint createPoint(XmlElement element, string tag)
        {
            XmlNodeList nodes= element.GetElementsByTagName(tag);
            if (nodes.Count == 0)
            {
                return null;
            }

            XmlObject.XmlPoint point = new XmlData.XmlObject.XmlPoint();
            point.Crs = new XmlData.XmlObject.XmlCrs();
            point.Crs.Uuidref = readAttribute(element, "CRS", "uuidref");
            point.Position = createPosition(element, "position");
            if (point.Position == null || string.IsNullOrEmpty(point.Position.Coordinate))
            {
                return null;
            }

            return point;
            
        }
        /// <summary>
        /// Reads the coordinate child of the first tag descendant. Returns null when tag is
        /// missing, but returns a position with an empty Coordinate when only the coordinate is
        /// missing.
        /// </summary>
        protected XmlObject.XmlPosition createPosition(XmlElement element, string tag)
        {
            XmlNodeList nodes = element.GetElementsByTagName(tag);
            if (nodes.Count == 0)
            {
                return null;
            }
            XmlElement ele= (XmlElement)nodes[0];
            
            XmlObject.XmlPosition pos = new XmlData.XmlObject.XmlPosition();

            pos.Coordinate = readTag(ele, "coordinate");

            return pos;
        }
    }
}
