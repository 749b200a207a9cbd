/*
 * Converts each line record of a layer into a KML line-string placemark, all placed in one folder
 * and pointing at one style added to the document. Convert builds the style before any placemark
 * because createPlacemark reads the ID field that getID sets.
 */
using System;
using System.Collections.Generic;

using Google.KML;
using TELVEREN.XmlData;
using TELVEREN.XmlData.Line;

namespace TELVEREN.Converter
{
    public class KmlLineConverter : KmlConverter
    {
        protected override void Convert(XmlLayer lineLayer, geDocument doc)
        {
            geFolder folder = createFolder(lineLayer);
            doc.Features.Add(folder);
            geStyle  style = createStyle(lineLayer);
            doc.StyleSelectors.Add(style);
            foreach (XmlLineData line in lineLayer.Datas)
            {
                // Records with fewer than two coordinates are skipped and produce no placemark,
                // since a line needs two points.
                if (line.Curve.Segment.Coordinate.Count < 2)
                {
                    continue;
                }
                gePlacemark gmPlacemark = createPlacemark(line);
                gmPlacemark.Visibility = XmlConvVal.DisplayToVisibility(lineLayer.Style.Display);
                folder.Features.Add(gmPlacemark);
            }
        }
        private geStyle createStyle(XmlLayer layer)
        {
            XmlLineStyle lineStyle = (XmlLineStyle)layer.Style;
            geStyle  style = new geStyle (getID());
            style.LineStyle = new geLineStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(lineStyle.Rgb, layer.Style.Transparent) },
                Width = XmlConvVal.WidthToWidth(lineStyle.Width),
            };
            return style;
        }
        private gePlacemark createPlacemark(XmlLineData layerData)
        {
            gePlacemark gmPlacemark = new gePlacemark();
            gmPlacemark.StyleUrl = "#" + ID;
            gmPlacemark.Name = layerData.Name;
            gmPlacemark.Snippet = layerData.Description;
            gmPlacemark.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);
            List<geCoordinates> kmlCoordinateList = new List<geCoordinates>();
            geCoordinates kmlCoordinate;
            foreach (string coordinate in layerData.Curve.Segment.Coordinate)
            {
                double[] dCoordinate = XmlConvVal.CoordinateToCoordinate(coordinate);
                // Each parsed pair is stored with index 1 as latitude and index 0 as longitude,
                // keeping the source order of points.
                kmlCoordinate = new geCoordinates(new geAngle90(dCoordinate[1]), new geAngle180(dCoordinate[0]));
                kmlCoordinateList.Add(kmlCoordinate);
            }
            gmPlacemark.Geometry = new geLineString(kmlCoordinateList);
            return gmPlacemark;
        }
        /// <summary>
        /// Static counter shared by all line converters; each instance's first getID call takes the
        /// next LineID number.
        /// </summary>
        private static int idCount = 1;
        public string ID;
        private string getID()
        {
            // Once set, ID is kept, so one instance always refers to the same style.
            if (string.IsNullOrEmpty(ID))
            {
                ID = "LineID-" + idCount.ToString();
                idCount++;
            }
            return ID;
        }
    }
}
