/*
 * Builds a polygon layer by walking each direct surface child of a layer down a fixed chain. The
 * chain runs GM_Surface, then GM_Polygon with its boundary and exterior, then the generator's
 * GM_Curve list. Each step returns null when an element it requires is missing, and that null
 * travels upward, so a surface whose chain breaks anywhere is left out of the layer instead of
 * raising an error. Every lookup takes the first match in document order among all descendants,
 * not only direct children.
 */
using TELVEREN.XmlData;
using TELVEREN.XmlData.Polygon;
using static TELVEREN.XmlData.XmlObject;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TELVEREN.XmlReader
{
    public class GIXmlLayerPolygonReader : GIXmlLayerReader
        {
        /// <summary>
        /// XmlPolygonLayerを取得する
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public override XmlLayer ReadLayer(XmlElement layer)
            {
            XmlPolygonLayer polygonLayer = new XmlPolygonLayer();
            readObject(layer, polygonLayer);
            polygonLayer.Style = readPolygonStyle(layer);
            polygonLayer.Datas = readPolygonData(layer);

            return polygonLayer;
            }

        private XmlPolygonStyle readPolygonStyle(XmlElement layer)
            {
            XmlPolygonStyle res = new XmlPolygonStyle();

            // No style element is looked up or required in this method; the whole layer element is
            // handed to read2DStyle.
            read2DStyle(layer, res);

            return res;
            }

        private List<XmlDataSource> readPolygonData(XmlElement layer)
            {
            XmlNodeList surfaces = layer.GetElementsByTagName("surface");
            if (surfaces.Count == 0)
                return new List<XmlDataSource>();

            List<XmlDataSource> res = new List<XmlDataSource>();
            foreach (XmlElement surface in surfaces)
                {
                // Only surface elements directly under a layer element count; surface elements
                // nested elsewhere are ignored.
                if (surface.ParentNode.Name.Equals("layer"))
                    {
                    XmlPolygonData p = new XmlPolygonData();
                    readObject(surface, p);
                    p.Attribute = readTag(surface, "attribute");
                    p.Surface = createSurface(surface);
                    // A surface whose geometry chain failed at any step is dropped, so Datas can
                    // hold fewer entries than there are surfaces.
                    if (p.Surface != null)
                        res.Add(p);
                    }

                }
            return res;
            }

        private XmlPolygonData.XmlPolygonSurface createSurface(XmlElement element)
            {
            XmlPolygonData.XmlPolygonSurface res = new XmlPolygonData.XmlPolygonSurface();

            XmlNodeList nodes = element.GetElementsByTagName("GM_Surface");
            // Without a GM_Surface the surface produces no data at all.
            if (nodes.Count == 0)
                return null;
            XmlElement gmSurface = (XmlElement)nodes[0];

            // The id is read straight from the attribute node, so the first GM_Surface is expected
            // to carry an id attribute.
            res.ID = gmSurface.GetAttributeNode("id").InnerText;
            res.Crs = new XmlCrs
            {
                Uuidref = readAttribute(gmSurface, "CRS", "uuidref"),
            };

            // Proxies are gathered from the whole surface element and filtered only by parent
            // name, so a proxy under any element named like GM_Surface qualifies; when several
            // match, the last one processed sets the proxy fields.
            XmlNodeList proxies = element.GetElementsByTagName("proxy");
            foreach (XmlElement proxy in proxies)
                {
                if (proxy.ParentNode.Name.Equals(gmSurface.Name))
                    {
                    // A proxy with any attribute at all is treated as a reference and read through
                    // idref; one without attributes is expected to hold an inline
                    // GM_OrientableSurface, whose first match goes to createProxy.
                    if (proxy.HasAttributes)
                        res.ProxyIDRef = proxy.GetAttributeNode("idref").InnerText;

                    else
                        {
                        nodes = proxy.GetElementsByTagName("GM_OrientableSurface");
                        XmlElement gmOrientableSurface = (XmlElement)nodes[0];
                        res.Proxy = createProxy(gmOrientableSurface);
                        }
                    }
                }
            res.Orientation = readTag(gmSurface, "orientation");
            res.PrimitiveIDRef = readAttribute(gmSurface, "primitive", "idref");
            // A missing patch voids the whole surface, which makes readPolygonData skip it.
            res.Patch = createPatch(gmSurface);
            if(res.Patch == null)
                return null;

            return res;
            }

        private XmlPolygonData.XmlPolygonPatch createPatch(XmlElement element)
            {
            //GM_Polygon
            XmlNodeList polygons = element.GetElementsByTagName("GM_Polygon");
            // Each of GM_Polygon, boundary and exterior is required; if any is missing, null is
            // returned and createSurface discards the surface.
            if (polygons.Count == 0)
                return null;
            XmlElement polygon = (XmlElement)polygons[0];

            XmlPolygonData.XmlPolygonPatch res = new XmlPolygonData.XmlPolygonPatch();

            res.InterPolation = readTag(polygon, "interpolation");

            //boundary
            XmlNodeList boundaries = element.GetElementsByTagName("boundary");
            // The boundary is searched under the element passed in, not under the GM_Polygon found
            // above, so the first boundary anywhere in that element is used.
            if (boundaries.Count == 0)
                return null;
            XmlElement boundary = (XmlElement)boundaries[0];

            res.ExteriorID = readAttribute(boundary, "exterior", "id");

            //exterior
            XmlNodeList exteriors = boundary.GetElementsByTagName("exterior");
            if (exteriors.Count == 0)
                return null;
            XmlElement exterior = (XmlElement)exteriors[0];

            res.Crs = new XmlCrs
            {
                Uuidref = readAttribute(exterior, "CRS", "uuidref"),
            };

            XmlNodeList proxies = exterior.GetElementsByTagName("proxy");
            // Follows the same proxy rule as createSurface, but matching is by the exterior
            // element's name and the inline form is expected to contain a GM_OrientableCurve.
            foreach (XmlElement proxy in proxies)
                {
                if (proxy.ParentNode.Name.Equals(exterior.Name))
                    {
                    if (proxy.HasAttributes)
                        res.ProxyIDRef = proxy.GetAttributeNode("idref").InnerText;

                    else
                        {
                        exteriors = proxy.GetElementsByTagName("GM_OrientableCurve");
                        XmlElement gmOrientableCurve = (XmlElement)exteriors[0];
                        res.Proxy = createProxy(gmOrientableCurve);
                        }
                    }
                }
            res.Orientation = readTag(boundary, "orientation");
            res.PrimitiveIDRef = readAttribute(boundary, "primitive", "idref");

            // The generator is searched within the boundary, and a missing or invalid generator
            // rejects the whole patch.
            res.Generator = createGenerator(boundary);
            if(res.Generator == null)
                return null;


            return res;
            }

        /// <summary>
        /// XmlPolygonGeneratorを取得する
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public XmlPolygonData.XmlPolygonGenerator createGenerator(XmlElement element)
            {
            //generator
            XmlNodeList nodes = element.GetElementsByTagName("generator");
            if (nodes.Count == 0)
                return null;
            XmlElement generator = (XmlElement)nodes[0];
            XmlPolygonData.XmlPolygonGenerator res = new XmlPolygonData.XmlPolygonGenerator();
            res.Curves = new List<XmlCurve>();

            nodes = generator.GetElementsByTagName("GM_Curve");
            if (nodes.Count == 0)
                return null;
            // Every GM_Curve under the generator, at any depth, is built in document order, and a
            // single bad curve rejects the generator. For example, with three curves where the
            // second has a segment with an empty coordinate list, the loop returns null at the
            // second curve, so the patch and then the surface become null and the polygon is left
            // out.
            foreach (XmlElement gmCurve in nodes)
                {
                XmlCurve child = createCurve(gmCurve);
                if (child == null || child.Segment == null || child.Segment.Coordinate == null || child.Segment.Coordinate.Count == 0)
                    return null;
                res.Curves.Add(child);
                }

            return res;
            }
        }
    }
