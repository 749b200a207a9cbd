using System.Collections.Generic;

namespace TELVEREN.XmlData.Polygon
{
    /// <summary>
    /// Polygon feature. Geometry hangs off Surface, then Patch, then Generator, down to the
    /// boundary curves.
    /// </summary>
    public class XmlPolygonData : XmlDataSource
    {
        /// <summary>
        /// ポイント固有の属性
        /// </summary>
        public string Attribute;

        /// <summary>
        /// 面
        /// </summary>
        public XmlPolygonSurface Surface;

        /// <summary>
        /// The ID, proxy, orientation and primitive fields mirror XmlCurve's layout. The geometry
        /// sits in Patch instead of Segment.
        /// </summary>
        public class XmlPolygonSurface
        {
            /// <summary>
            /// GM_Curve要素のID属性
            /// </summary>
            public string ID;

            /// <summary>
            /// CRS
            /// </summary>
            public XmlCrs Crs;

            /// <summary>
            /// GM_Curve要素下のproxy要素のidref属性の内容
            /// </summary>
            public string ProxyIDRef;

            /// <summary>
            /// GM_Curve要素下のGM_OrientableCurve要素
            /// </summary>
            public XmlProxy Proxy;

            /// <summary>
            /// GM_Curve要素下のorientation要素の内容
            /// </summary>
            public string Orientation;

            /// <summary>
            /// GM_Curre要素下のprimitive要素のidref属性の内容
            /// </summary>
            public string PrimitiveIDRef;

            /// <summary>
            /// パッチ
            /// </summary>
            public XmlPolygonPatch Patch;
        }

        /// <summary>
        /// A patch repeats the curve-reference fields with its own CRS, next to the exterior ID.
        /// The boundary curves sit in Generator.
        /// </summary>
        public class XmlPolygonPatch
        {
            /// <summary>
            /// 補間方式
            /// </summary>
            public string InterPolation;

            /// <summary>
            /// 外周の補足
            /// </summary>
            public string ExteriorID;

            /// <summary>
            /// CRS
            /// </summary>
            public XmlCrs Crs;

            /// <summary>
            /// GM_Curve要素下のproxy要素のidref属性の内容
            /// </summary>
            public string ProxyIDRef;

            /// <summary>
            /// GM_Curve要素下のGM_OrientableCurve要素
            /// </summary>
            public XmlProxy Proxy;

            /// <summary>
            /// GM_Curve要素下のorientation要素の内容
            /// </summary>
            public string Orientation;

            /// <summary>
            /// GM_Curre要素下のprimitive要素のidref属性の内容
            /// </summary>
            public string PrimitiveIDRef;

            /// <summary>
            /// ジェネレータ
            /// </summary>
            public XmlPolygonGenerator Generator;
        }

        /// <summary>
        /// Curves reuses XmlCurve, the type createCurve returns.
        /// </summary>
        public class XmlPolygonGenerator
        {
            /// <summary>
            /// 曲線
            /// </summary>
            public List<XmlCurve> Curves;
        }

    }
}
