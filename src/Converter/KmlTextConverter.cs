/*
 * Converts each annotation record of a layer into a KML point placemark that shows only its label,
 * all under one folder with one shared style. The style is built before any placemark so the ID
 * field used in the style URL is set.
 */
using System;

using TELVEREN.XmlData;
using TELVEREN.XmlData.Text;

using Google.KML;

namespace TELVEREN.Converter
{
    public class KmlTextConverter : KmlConverter
    {
        protected override void Convert(XmlLayer textLayer, geDocument doc)
        {
            geFolder folder = createFolder(textLayer);
            doc.Features.Add(folder);
            geStyle  style = createStyle(textLayer);
            doc.StyleSelectors.Add(style);
            foreach (XmlTextData text in textLayer.Datas)
            {
                gePlacemark gmPlacemark = createPlacemark(text);
                gmPlacemark.Visibility = XmlConvVal.DisplayToVisibility(textLayer.Style.Display);
                folder.Features.Add(gmPlacemark);
            }
        }
        private geStyle createStyle(XmlLayer layer)
        {
            XmlTextStyle textStyle = (XmlTextStyle)layer.Style;
            geStyle  style = new geStyle (getID());
            // A scale of 0 shrinks the icon to nothing, so only the label text is drawn at the
            // point.
            style.IconStyle = new geIconStyle()
            {
                Scale = 0,
                Icon = new geIcon("http://portal.cyberjapan.jp/sys/v4/symbols/dot.png"),
            };
            // Only the label color is set, from the text color and layer transparency; other label
            // settings are left unset.
            style.LabelStyle = new geLabelStyle()
            {
                Color = new geColor() { SysColor = XmlConvVal.RgbToSysColor(textStyle.Rgb, layer.Style.Transparent) },
            };
            return style;
        }
        private gePlacemark createPlacemark(XmlTextData layerData)
        {
            gePlacemark gmPlacemark = new gePlacemark();

            // Index 1 of the parsed pair is used as latitude and index 0 as longitude.
            double[] dCoordinate = XmlConvVal.CoordinateToCoordinate(layerData.Point.Position.Coordinate);
            geCoordinates kmlCoordinate = new geCoordinates(new geAngle90(dCoordinate[1]), new geAngle180(dCoordinate[0]));
            gmPlacemark.Geometry = new gePoint(kmlCoordinate);

            gmPlacemark.StyleUrl = "#" + ID;
            gmPlacemark.Name = layerData.Name;
            gmPlacemark.Snippet = layerData.Description;
            gmPlacemark.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);
            return gmPlacemark;
        }
        /// <summary>
        /// Shared across instances; each instance's first getID call claims the next TextID number.
        /// </summary>
        private static int idCount = 1;
        public string ID;
        private string getID()
        {
            if (string.IsNullOrEmpty(ID))
            {
                ID = "TextID-" + idCount.ToString();
                idCount++;
            }
            return ID;
        }
    }
}
