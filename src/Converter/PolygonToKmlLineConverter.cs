/*
 * Draws each polygon record of a layer as a KML line string tracing only its first ring, so the
 * shape appears as an outline without fill geometry. It follows the same folder and single-style
 * flow as the polygon converter, including building the style first so the ID field used in style
 * URLs is set.
 */
using System;
using System.Collections.Generic;

using Google.KML;
using TELVEREN.XmlData;
using TELVEREN.XmlData.Polygon;
using static TELVEREN.XmlData.XmlObject;

namespace TELVEREN.Converter
{
    class PolygonToKmlLineConverter : KmlConverter
    {
        protected override void Convert(XmlLayer layer, geDocument doc)
        {
            XmlPolygonLayer polygonLayer = (XmlPolygonLayer)layer;
            geFolder folder = createFolder(polygonLayer);
            doc.Features.Add(folder);
            geStyle  style = createStyle(polygonLayer);
            doc.StyleSelectors.Add(style);
            foreach (XmlPolygonData polygon in polygonLayer.Datas)
            {
                gePlacemark gmPlacemark = createPlacemark(polygon);
                gmPlacemark.Visibility = XmlConvVal.DisplayToVisibility(polygonLayer.Style.Display);
                folder.Features.Add(gmPlacemark);
            }
        }
        private geStyle createStyle(XmlLayer layer)
        {
            XmlPolygonStyle polygonStyle = (XmlPolygonStyle)layer.Style;
            geStyle  style = new geStyle (getID());
            style.LineStyle = new geLineStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(polygonStyle.Rgb, layer.Style.Transparent) },
                Width = XmlConvVal.WidthToWidth(polygonStyle.Width),
            };
            // A fill style is still added, though the line-string geometry built in
            // createPlacemark has no area to fill.
            style.PolyStyle = new gePolyStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(polygonStyle.Hrgb, layer.Style.Transparent) },
                Fill = XmlConvVal.BrushToFill(polygonStyle.Brush),
            };
            return style;
        }
        private gePlacemark createPlacemark(XmlPolygonData layerData)
        {
            gePlacemark gmPlacemark = new gePlacemark();
            gmPlacemark.StyleUrl = "#" + ID;
            gmPlacemark.Name = layerData.Name;
            gmPlacemark.Snippet = layerData.Description;
            gmPlacemark.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);

            // Only the first curve is read, with no count check, so each record needs at least one
            // curve; holes in later curves are not drawn.
            XmlCurve curve = layerData.Surface.Patch.Generator.Curves[0];
            List<geCoordinates> kmlCoordinateList = new List<geCoordinates>();
            // Points keep the ring's source order; the line is closed only if the source repeats
            // the first point at the end.
            for (int i = 0; i < curve.Segment.Coordinate.Count; i++)
            {
                string coordinate = curve.Segment.Coordinate[i];
                double[] dCoordinate = XmlConvVal.CoordinateToCoordinate(coordinate);
                geCoordinates kmlCoordinate = new geCoordinates(new geAngle90(dCoordinate[1]), new geAngle180(dCoordinate[0]));
                kmlCoordinateList.Add(kmlCoordinate);
            }
            gmPlacemark.Geometry = new geLineString(kmlCoordinateList);
            return gmPlacemark;
        }

        /// <summary>
        /// This counter is separate from the polygon converter's, so IDs here run PolygonLineID-1,
        /// PolygonLineID-2 independently.
        /// </summary>
        private static int idCount = 1;
        public string ID;
        private string getID()
        {
            if (string.IsNullOrEmpty(ID))
            {
                ID = "PolygonLineID-" + idCount.ToString();
                idCount++;
            }
            return ID;
        }
    }
}
