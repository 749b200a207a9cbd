/*
 * Turns each circle record of a layer into a KML placemark whose polygon outline approximates the
 * circle, all under one folder and one shared style. Convert builds the style before any placemark
 * because getID fills the ID field that each placemark's style URL reads.
 */
using System;
using System.Collections.Generic;

using Google.KML;
using TELVEREN.XmlData;
using TELVEREN.XmlData.Circle;

namespace TELVEREN.Converter
{
    public class KmlCircleConverter : KmlConverter
    {
        protected override void Convert(XmlLayer circleLayer, geDocument doc)
        {
            geFolder folder = createFolder(circleLayer);
            doc.Features.Add(folder);
            geStyle  style = createStyle(circleLayer);
            doc.StyleSelectors.Add(style);
            foreach (XmlCircleData circle in circleLayer.Datas)
            {
                gePlacemark gmPlacemark = createPlacemark(circle);
                gmPlacemark.Visibility = XmlConvVal.DisplayToVisibility(circleLayer.Style.Display);
                folder.Features.Add(gmPlacemark);
            }
        }
        private geStyle createStyle(XmlLayer layer)
        {
            XmlCircleStyle circleStyle = (XmlCircleStyle)layer.Style;
            geStyle  style = new geStyle (getID());
            style.LineStyle = new geLineStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(circleStyle.Rgb, layer.Style.Transparent) },
                Width = XmlConvVal.WidthToWidth(circleStyle.Width),
            };
            style.PolyStyle = new gePolyStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(circleStyle.Hrgb, layer.Style.Transparent) },
                Fill = XmlConvVal.BrushToFill(circleStyle.Brush),
            };
            return style;
        }
        private gePlacemark createPlacemark(XmlCircleData layerData)
        {
            gePlacemark gmPlacemark = new gePlacemark();
            // ID is read directly rather than through getID, so it holds the value createStyle
            // assigned; before that it is null and the URL would be just "#".
            gmPlacemark.StyleUrl = "#" + ID;
            gmPlacemark.Name = layerData.Name;
            gmPlacemark.Snippet = layerData.Description;
            gmPlacemark.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);
            List<geCoordinates> coordinateList = new List<geCoordinates>();

            double[] dCoordinate = XmlConvVal.CoordinateToCoordinate(layerData.Center.Position.Coordinate);
            double radius = XmlConvVal.RadiusToMeter(layerData.Radius.Value);
            double radiusLat = XmlCalcVal.MeterToLat(radius);
            // The east-west spacing is computed with the center latitude (index 1), while the
            // north-south spacing depends only on the radius.
            double radiusLon = XmlCalcVal.MeterToLon(radius, dCoordinate[1]);

            // Steps from 0 to 360 inclusive in 5-degree increments, giving 73 points; the 360
            // point repeats the 0 point up to rounding and closes the ring.
            for (int degree = 0; degree <= 360; degree += 5)
            {
                // Sine drives the north-south offset and cosine the east-west one: at 0 degrees
                // the point lies radiusLon east of the center, at 90 degrees radiusLat north.
                double dLat = Math.Sin(degree / 180.0 * Math.PI) * radiusLat;
                double dLon = Math.Cos(degree / 180.0 * Math.PI) * radiusLon;
                geCoordinates kmlCoordinate = new geCoordinates(new geAngle90(dCoordinate[1] + dLat), new geAngle180(dCoordinate[0] + dLon));
                coordinateList.Add(kmlCoordinate);
            }

            geOuterBoundaryIs Boundary = new geOuterBoundaryIs(new geLinearRing(coordinateList));
            gmPlacemark.Geometry = new gePolygon(Boundary);
            
            return gmPlacemark;
        }
        public string ID;
        /// <summary>
        /// Shared by all instances of this class, so each instance's first getID call takes the
        /// next number: CircleID-1, CircleID-2 and so on.
        /// </summary>
        private static int idCount = 1;
        private string getID()
        {
            // Only an empty ID gets a new number; later calls on the same instance return the same
            // value.
            if (string.IsNullOrEmpty(ID))
            {
                ID = "CircleID-" + idCount.ToString();
                idCount++;
            }
            return ID;
        }
    }
}
