/*
 * Base for the layer converters: callers use ConvertData, which forwards to the subclass Convert,
 * and subclasses use createFolder for the layer's folder.
 */
using System;
using System.Text;

using TELVEREN.XmlData;

using TELVEREN.XmlData.Line;
using TELVEREN.XmlData.Polygon;
using TELVEREN.XmlData.Circle;
using TELVEREN.XmlData.Text;
using TELVEREN.XmlData.Image;

using Google.KML;

namespace TELVEREN
{
    public abstract class KmlConverter
    {
        protected abstract void Convert(XmlLayer layer, geDocument doc);
        public void ConvertData( XmlLayer layer, geDocument doc)
        {
            this.Convert(layer, doc);
        }
        protected geFolder createFolder(XmlLayer layer)
        {
            geFolder folder = new geFolder();
            // For example, a layer named "Roads" with style "Default" gives the folder
            // "Roads.Default".
            folder.Name = layer.Name + "." + layer.Style.Name;
            folder.Description = layer.Description;
            return folder;
        }
    }
}
