// Google KML ライブラリ (Google.KML) の代替実装です。
// NuGet で配布されていないため、TELVEREN が呼ぶ型とメンバーだけを持ち、KML 2.2 のファイルを書き出します。
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// KMLドキュメント
    /// </summary>
    public class geDocument
    {
        public List<geFeature> Features { get; } = new List<geFeature>();

        public List<geStyle> StyleSelectors { get; } = new List<geStyle>();

        /// <summary>
        /// KMLファイルに書き出す
        /// </summary>
        /// <param name="path"></param>
        public void Save(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                writer.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                writer.WriteStartElement("Document");
                foreach (geStyle style in StyleSelectors)
                {
                    style.Write(writer);
                }
                foreach (geFeature feature in Features)
                {
                    feature.Write(writer);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// 値があれば要素を書き出す。CDATAセクションの文字列はそのまま書き出す
        /// </summary>
        internal static void WriteText(XmlWriter writer, string name, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            writer.WriteStartElement(name);
            if (text.StartsWith("<![CDATA[") && text.EndsWith("]]>"))
            {
                writer.WriteCData(text.Substring(9, text.Length - 12));
            }
            else
            {
                writer.WriteString(text);
            }
            writer.WriteEndElement();
        }

        internal static string ToText(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// フィーチャ(フォルダ、プレースマーク、グランドオーバーレイ)
    /// </summary>
    public abstract class geFeature
    {
        public string Name { get; set; }

        public string Snippet { get; set; }

        public string Description { get; set; }

        public string StyleUrl { get; set; }

        public bool Visibility { get; set; } = true;

        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name.Substring(2));
            geDocument.WriteText(writer, "name", Name);
            writer.WriteElementString("visibility", Visibility ? "1" : "0");
            geDocument.WriteText(writer, "Snippet", Snippet);
            geDocument.WriteText(writer, "description", Description);
            geDocument.WriteText(writer, "styleUrl", StyleUrl);
            writeContent(writer);
            writer.WriteEndElement();
        }

        internal abstract void writeContent(XmlWriter writer);
    }

    public class geFolder : geFeature
    {
        public List<geFeature> Features { get; } = new List<geFeature>();

        internal override void writeContent(XmlWriter writer)
        {
            foreach (geFeature feature in Features)
            {
                feature.Write(writer);
            }
        }
    }

    public class gePlacemark : geFeature
    {
        public geGeometry Geometry { get; set; }

        internal override void writeContent(XmlWriter writer)
        {
            Geometry.Write(writer);
        }
    }

    public class geGroundOverlay : geFeature
    {
        private readonly geLatLonBox latLonBox;

        public geGroundOverlay(geLatLonBox latLonBox)
        {
            this.latLonBox = latLonBox;
        }

        public geIcon Icon { get; set; }

        internal override void writeContent(XmlWriter writer)
        {
            Icon.Write(writer);
            writer.WriteStartElement("LatLonBox");
            writer.WriteElementString("north", latLonBox.North.ToString());
            writer.WriteElementString("south", latLonBox.South.ToString());
            writer.WriteElementString("east", latLonBox.East.ToString());
            writer.WriteElementString("west", latLonBox.West.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// 画像を貼る範囲
        /// </summary>
        public class geLatLonBox
        {
            public geLatLonBox(geAngle90 north, geAngle90 south, geAngle180 east, geAngle180 west)
            {
                North = north;
                South = south;
                East = east;
                West = west;
            }

            internal geAngle90 North { get; }

            internal geAngle90 South { get; }

            internal geAngle180 East { get; }

            internal geAngle180 West { get; }
        }
    }

    /// <summary>
    /// 角度
    /// </summary>
    public abstract class geAngle
    {
        private readonly double value;

        protected geAngle(double value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return geDocument.ToText(value);
        }
    }

    /// <summary>
    /// 緯度(-90～90度)
    /// </summary>
    public class geAngle90 : geAngle
    {
        public geAngle90(double value) : base(value)
        {
        }
    }

    /// <summary>
    /// 経度(-180～180度)
    /// </summary>
    public class geAngle180 : geAngle
    {
        public geAngle180(double value) : base(value)
        {
        }
    }

    /// <summary>
    /// 座標(KMLでは「経度,緯度」)
    /// </summary>
    public class geCoordinates
    {
        private readonly geAngle90 latitude;
        private readonly geAngle180 longitude;

        public geCoordinates(geAngle90 latitude, geAngle180 longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        public override string ToString()
        {
            return longitude + "," + latitude;
        }

        internal static void Write(XmlWriter writer, List<geCoordinates> coordinates)
        {
            writer.WriteElementString("coordinates", string.Join(" ", coordinates));
        }
    }

    public abstract class geGeometry
    {
        internal abstract void Write(XmlWriter writer);
    }

    public class gePoint : geGeometry
    {
        private readonly geCoordinates coordinates;

        public gePoint(geCoordinates coordinates)
        {
            this.coordinates = coordinates;
        }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Point");
            geCoordinates.Write(writer, new List<geCoordinates>() { coordinates });
            writer.WriteEndElement();
        }
    }

    public class geLineString : geGeometry
    {
        private readonly List<geCoordinates> coordinates;

        public geLineString(List<geCoordinates> coordinates)
        {
            this.coordinates = coordinates;
        }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name.Substring(2));
            geCoordinates.Write(writer, coordinates);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// 閉じた線(ポリゴンの境界)
    /// </summary>
    public class geLinearRing : geLineString
    {
        public geLinearRing(List<geCoordinates> coordinates) : base(coordinates)
        {
        }
    }

    public class geOuterBoundaryIs
    {
        internal readonly geLinearRing LinearRing;

        public geOuterBoundaryIs(geLinearRing linearRing)
        {
            LinearRing = linearRing;
        }
    }

    public class geInnerBoundaryIs
    {
        internal readonly geLinearRing LinearRing;

        public geInnerBoundaryIs(geLinearRing linearRing)
        {
            LinearRing = linearRing;
        }
    }

    public class gePolygon : geGeometry
    {
        private readonly geOuterBoundaryIs outerBoundary;

        public gePolygon(geOuterBoundaryIs outerBoundary)
        {
            this.outerBoundary = outerBoundary;
        }

        public List<geInnerBoundaryIs> InnerBoundaries { get; } = new List<geInnerBoundaryIs>();

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Polygon");
            writer.WriteStartElement("outerBoundaryIs");
            outerBoundary.LinearRing.Write(writer);
            writer.WriteEndElement();
            foreach (geInnerBoundaryIs innerBoundary in InnerBoundaries)
            {
                writer.WriteStartElement("innerBoundaryIs");
                innerBoundary.LinearRing.Write(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    public class geIcon
    {
        private readonly string href;

        public geIcon(string href)
        {
            this.href = href;
        }

        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Icon");
            writer.WriteElementString("href", href);
            writer.WriteEndElement();
        }
    }

    public enum geUnitsEnum
    {
        fraction,
    }

    /// <summary>
    /// スタイル
    /// </summary>
    public class geStyle
    {
        private readonly string id;

        public geStyle(string id)
        {
            this.id = id;
        }

        public geIconStyle IconStyle { get; set; }

        public geLabelStyle LabelStyle { get; set; }

        public geLineStyle LineStyle { get; set; }

        public gePolyStyle PolyStyle { get; set; }

        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Style");
            writer.WriteAttributeString("id", id);
            if (IconStyle != null)
            {
                writer.WriteStartElement("IconStyle");
                writer.WriteElementString("scale", geDocument.ToText(IconStyle.Scale));
                if (IconStyle.Icon != null)
                {
                    IconStyle.Icon.Write(writer);
                }
                geIconStyle.geHotSpot hotSpot = IconStyle.HotSpot;
                writer.WriteStartElement("hotSpot");
                writer.WriteAttributeString("x", geDocument.ToText(hotSpot.x));
                writer.WriteAttributeString("y", geDocument.ToText(hotSpot.y));
                writer.WriteAttributeString("xunits", hotSpot.xunits.ToString());
                writer.WriteAttributeString("yunits", hotSpot.yunits.ToString());
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            if (LabelStyle != null)
            {
                writer.WriteStartElement("LabelStyle");
                LabelStyle.Color.Write(writer);
                writer.WriteEndElement();
            }
            if (LineStyle != null)
            {
                writer.WriteStartElement("LineStyle");
                LineStyle.Color.Write(writer);
                writer.WriteElementString("width", geDocument.ToText(LineStyle.Width));
                writer.WriteEndElement();
            }
            if (PolyStyle != null)
            {
                writer.WriteStartElement("PolyStyle");
                PolyStyle.Color.Write(writer);
                writer.WriteElementString("fill", PolyStyle.Fill ? "1" : "0");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    public class geIconStyle
    {
        public float Scale { get; set; } = 1.0F;

        public geIcon Icon { get; set; }

        public geHotSpot HotSpot { get; } = new geHotSpot();

        /// <summary>
        /// アイコンの基準点
        /// </summary>
        public class geHotSpot
        {
            public double x = 0.5;
            public double y = 0.5;
            public geUnitsEnum xunits = geUnitsEnum.fraction;
            public geUnitsEnum yunits = geUnitsEnum.fraction;
        }
    }

    public class geLabelStyle
    {
        public geColor Color { get; set; }
    }

    public class geLineStyle
    {
        public geColor Color { get; set; }

        public float Width { get; set; }
    }

    public class gePolyStyle
    {
        public geColor Color { get; set; }

        public bool Fill { get; set; }
    }

    /// <summary>
    /// 色(KMLでは aabbggrr の16進数)
    /// </summary>
    public class geColor
    {
        public Color SysColor { get; set; }

        internal void Write(XmlWriter writer)
        {
            writer.WriteElementString("color", string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", SysColor.A, SysColor.B, SysColor.G, SysColor.R));
        }
    }
}
