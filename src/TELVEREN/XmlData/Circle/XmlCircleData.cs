namespace TELVEREN.XmlData.Circle
{
    /// <summary>
    /// The circle reader keeps an instance only when Center is non-null. Radius holds raw text for
    /// both the value and the unit, and both are empty when the radius tag is missing.
    /// </summary>
    public class XmlCircleData : XmlDataSource
    {
        /// <summary>
        /// ポイント固有の属性
        /// </summary>
        public string Attribute;

        /// <summary>
        /// 中心
        /// </summary>
        public XmlPoint Center;

        /// <summary>
        /// 半径
        /// </summary>
        public XmlCircleRadius Radius;

        /// <summary>
        /// 半径要素
        /// </summary>
        public class XmlCircleRadius
        {
            /// <summary>
            /// 単位
            /// </summary>
            public string Unit;

            /// <summary>
            /// 値
            /// </summary>
            public string Value;
        }
    }
}
