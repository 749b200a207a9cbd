/*
 * Converts a point layer into KML by adding one folder and one shared icon style to the document,
 * then one placemark per point in the folder. Each placemark points at the style through the ID
 * field. getID fills ID from a static counter the first time it runs, so createStyle must run
 * before any placemark is built.
 */
using System;
using TELVEREN.XmlData;
using Google.KML;
using TELVEREN.XmlData.Point;


namespace TELVEREN.Converter
{
    public class KmlPointConverter : KmlConverter
    {
        public string ID;
        protected override void Convert(XmlLayer pointLayer, geDocument doc)
        {
            geFolder folder = createFolder(pointLayer);
            doc.Features.Add(folder);

            // The style is built before the loop because getID sets ID here, and createPlacemark
            // reads ID for every StyleUrl.
            geStyle style = createStyle(pointLayer);
            doc.StyleSelectors.Add(style);

            foreach (XmlPointData pointData in pointLayer.Datas)
            {
                gePlacemark placemark = createPlacemark(pointData);
                placemark.Visibility =
                        XmlConvVal.DisplayToVisibility(pointLayer.Style.Display);
                folder.Features.Add(placemark);
            }
        }

        private geStyle createStyle(XmlLayer layer)
        {
            geStyle style = new geStyle(getID());

            style.IconStyle = new geIconStyle();
            style.IconStyle.Scale = 1.0F;
            // A hotspot of 0.5 by 0.5 in fraction units anchors the icon's centre on the point.
            style.IconStyle.HotSpot.x = 0.5;
            style.IconStyle.HotSpot.y = 0.5;
            style.IconStyle.HotSpot.xunits = geUnitsEnum.fraction;
            style.IconStyle.HotSpot.yunits = geUnitsEnum.fraction;
            XmlPointStyle pointStyle = (XmlPointStyle)layer.Style;

            if (pointStyle.Symbol != null)
            {
                style.IconStyle.Icon = new geIcon(pointStyle.Symbol.Uri);
            }

            return style;
        }

        private gePlacemark createPlacemark(XmlPointData layerData)
        {
            gePlacemark mark = new gePlacemark();

            double[] XY = XmlConvVal.CoordinateToCoordinate(layerData.Point.Position.Coordinate);
            // The second coordinate value goes to the ±90 angle and the first goes to the ±180
            // angle.
            geCoordinates pos = new geCoordinates(new geAngle90(XY[1]), new geAngle180(XY[0]));

            gePoint point = new gePoint(pos);

            mark.Geometry = point;
            mark.StyleUrl = "#" + this.ID; // StyleID

            // マークのプロパティを設定
            mark.Name = layerData.Name;
            mark.Snippet = layerData.Description;
            mark.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);

            return mark;
        }

        /// <summary>
        /// The counter is shared by all instances, so the first converter to need an ID gets
        /// "PointID-1" and the next gets "PointID-2".
        /// </summary>
        private static int idCount = 1;
        private string getID()
        {
            // An ID that is already set is kept, and the counter does not advance.
            if (string.IsNullOrEmpty(ID))
            {
                ID = "PointID-" + idCount;
                idCount++;
            }
            return ID;
        }
    }
}
