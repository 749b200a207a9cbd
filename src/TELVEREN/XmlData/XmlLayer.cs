using System.Collections.Generic;

namespace TELVEREN.XmlData
{
    /// <summary>
    /// The circle, image and line readers set Datas to an empty list, not null, when a layer has no
    /// features.
    /// </summary>
    public abstract class XmlLayer : XmlObject
    {
        /// <summary>
        /// スタイル
        /// </summary>
        public XmlStyle Style;

        /// <summary>
        /// データ
        /// </summary>
        public List<XmlDataSource> Datas;
    }
}
