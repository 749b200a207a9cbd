using System.Collections.Generic;

namespace TELVEREN.XmlData
{
    /// <summary>
    /// Base for layers and features. readObject fills Name and Description from direct name and
    /// description children, leaving them empty when absent. The nested classes are geometry pieces
    /// shared by several layer types.
    /// </summary>
    public abstract class XmlObject
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 説明
        /// </summary>
        public string Description;

        /// <summary>
        /// 点
        /// </summary>
        public class XmlPoint
        {
            /// <summary>
            /// CRS
            /// </summary>
            public XmlCrs Crs;

            /// <summary>
            /// 位置
            /// </summary>
            public XmlPosition Position;
        }

        /// <summary>
        /// CRS
        /// </summary>
        public class XmlCrs
        {
            /// <summary>
            /// CRS属性の内容
            /// </summary>
            public string Uuidref;
        }

        /// <summary>
        /// 位置
        /// </summary>
        public class XmlPosition
        {
            /// <summary>
            /// 座標
            /// </summary>
            public string Coordinate;
        }

        /// <summary>
        /// プロキシ
        /// </summary>
        public class XmlProxy
        {
            /// <summary>
            /// GM_OrientableCurve要素のID属性
            /// </summary>
            public string OrientableCurveID;

            /// <summary>
            /// proxy要素のidref属性リスト
            /// </summary>
            public List<string> ProxyIDRef;

            /// <summary>
            /// GM_OrientableCurve下のorientation要素の内容
            /// </summary>
            public string Orientation;

            /// <summary>
            /// GM_OrientableCurve下のprimitive要素のidref属性の内容
            /// </summary>
            public string PrimitiveIDRef;
        }

        /// <summary>
        /// 曲線
        /// </summary>
        public class XmlCurve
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
            /// セグメント
            /// </summary>
            public XmlSegment Segment;
        }

        /// <summary>
        /// Coordinate holds one raw string per column, in document order, for example "35.6 139.7".
        /// It is empty only when the segment is discarded.
        /// </summary>
        public class XmlSegment
        {
            /// <summary>
            /// 補間方式
            /// </summary>
            public string InterPolation;

            /// <summary>
            /// 座標
            /// </summary>
            public List<string> Coordinate;
        }
    }
}
