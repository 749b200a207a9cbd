/*
 * Common base type for all data items held in XmlLayer.Datas.
 */
namespace TELVEREN.XmlData
{
    public abstract class XmlDataSource : XmlObject
    {
    }
}
