namespace TELVEREN.XmlData.Image
{
    /// <summary>
    /// Type and Src come from attributes of the image element itself, and the reader throws if
    /// either is missing. An instance is kept only when all four corners exist.
    /// </summary>
    public class XmlImageData : XmlDataSource
    {
        /// <summary>
        /// 画像の種類(0：属性定義あり、1：属性定義なし、2：外部参照)
        /// </summary>
        public string Type;

        /// <summary>
        /// 画像パス
        /// </summary>
        public string Src;

        /// <summary>
        /// type=0の場合の属性
        /// </summary>
        public string Attribute;

        /// <summary>
        /// 画像の位置情報
        /// </summary>
        public XmlImageMapping ImageMapping;

        /// <summary>
        /// 画像の位置情報
        /// </summary>
        public class XmlImageMapping
        {
            /// <summary>
            /// CRS
            /// </summary>
            public XmlCrs Crs;

            /// <summary>
            /// 左下角
            /// </summary>
            public XmlPosition LeftBottomCorner;

            /// <summary>
            /// 左上角
            /// </summary>
            public XmlPosition LeftTopCorner;

            /// <summary>
            /// 右下角
            /// </summary>
            public XmlPosition RightBottomCorner;

            /// <summary>
            /// 右上角
            /// </summary>
            public XmlPosition RightTopCorner;
        }
    }
}
