/*
 * Converts each image record of a layer into a KML ground overlay that stretches the image source
 * between two mapped corners, collecting the overlays in one folder. No style is created, so only
 * visibility is taken from the layer style.
 */
using System;

using TELVEREN.XmlData;
using TELVEREN.XmlData.Image;

using Google.KML;

namespace TELVEREN.Converter
{
    public class KmlImageConverter : KmlConverter
    {
        protected override void Convert(XmlLayer imageLayer, geDocument doc)
        {
            geFolder folder = createFolder(imageLayer);
            doc.Features.Add(folder);
            foreach (XmlImageData imageData in imageLayer.Datas)
            {
                geGroundOverlay gmGroundOverlay = createGroundOverlay(imageData);
                gmGroundOverlay.Visibility = XmlConvVal.DisplayToVisibility(imageLayer.Style.Display);
                folder.Features.Add(gmGroundOverlay);
            }
        }
        private geGroundOverlay createGroundOverlay(XmlImageData layerData)
        {
            double[] leftTop = XmlConvVal.CoordinateToCoordinate(layerData.ImageMapping.LeftTopCorner.Coordinate);
            double[] rightBottom = XmlConvVal.CoordinateToCoordinate(layerData.ImageMapping.RightBottomCorner.Coordinate);
            // Arguments are the top-left latitude, bottom-right latitude, bottom-right longitude
            // and top-left longitude, with index 1 of each parsed pair read as latitude and index
            // 0 as longitude.
            geGroundOverlay.geLatLonBox latLonBox = new geGroundOverlay.geLatLonBox(new geAngle90(leftTop[1]), new geAngle90(rightBottom[1]), new geAngle180(rightBottom[0]), new geAngle180(leftTop[0]));
            geGroundOverlay gmGroundOverlay = new geGroundOverlay(latLonBox);
            gmGroundOverlay.Icon = new geIcon(layerData.Src);
            gmGroundOverlay.Name = layerData.Name;
            gmGroundOverlay.Snippet = layerData.Description;
            gmGroundOverlay.Description = XmlConvVal.AttributeToDescription(layerData.Attribute);
            return gmGroundOverlay;
        }
    }
}
