/*
 * xUnit tests that run FrmTelveRen.ConvertFile and GIXmlReader.ReadXml against a sample.xml in the
 * working directory and against small GI XML files written into fresh temp folders. The resulting
 * KML is parsed with LINQ to XML in the KML 2.2 namespace. The helpers find a layer's Folder by
 * its name element and follow a Placemark's styleUrl to the matching Style. The cases cover output
 * for each layer type, the polygon-to-line mode, error messages that leave no output file, missing
 * paths, layers without a datatype, empty layers, and the output folder kept between two form
 * instances.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace TELVEREN.Tests
{
    public class FrmTelveRenTests
    {
        private static readonly XNamespace kml = "http://www.opengis.net/kml/2.2";

        private static string createFolder()
        {
            // The "N" GUID format has no dashes, so each call makes a new, empty folder and no
            // test sees another test's output.
            string folder = Path.Combine(Path.GetTempPath(), "telveren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static XElement placemarkOf(XDocument doc, string folderName, string featureName = "Placemark")
        {
            // Single throws unless exactly one Folder has this name, so a duplicated folder name
            // fails the test; the method returns that folder's first child named featureName, or
            // null if it has none.
            return doc.Descendants(kml + "Folder").Single(f => (string)f.Element(kml + "name") == folderName).Element(kml + featureName);
        }

        private static XElement styleOf(XDocument doc, XElement placemark)
        {
            // styleUrl holds "#" followed by the style id, so "#" is prepended to each id before
            // comparing; exactly one Style must match.
            return doc.Descendants(kml + "Style").Single(s => "#" + (string)s.Attribute("id") == (string)placemark.Element(kml + "styleUrl"));
        }

        [Fact]
        public void ConvertFile_WritesEachLayerAsFolderWithItsFeatures()
        {
            string output = createFolder();
            // "sample.xml" is resolved against the current directory, and the expected output name
            // swaps .xml for .kml inside the temp folder.
            string kmlFile = FrmTelveRen.ConvertFile("sample.xml", output, false);

            Assert.Equal(Path.Combine(output, "sample.kml"), kmlFile);
            XDocument doc = XDocument.Load(kmlFile);
            XElement line = placemarkOf(doc, "道路.赤線");
            Assert.Equal("139.7,35.6 139.71,35.61 139.72,35.615", (string)line.Element(kml + "LineString").Element(kml + "coordinates"));
            Assert.Contains("<a href=\"http://example.com/road\" target=\"_blank\">", (string)line.Element(kml + "description"));
            // The colour is written as aabbggrr, so "ff0000ff" decodes to alpha ff, blue 00, green
            // 00, red ff: fully opaque red.
            Assert.Equal("ff0000ff", (string)styleOf(doc, line).Element(kml + "LineStyle").Element(kml + "color"));

            XElement point = placemarkOf(doc, "施設.青丸");
            Assert.Equal("139.75,35.68", (string)point.Element(kml + "Point").Element(kml + "coordinates"));
            Assert.Equal("http://example.com/icon.png", (string)styleOf(doc, point).Descendants(kml + "href").Single());

            XElement polygon = placemarkOf(doc, "区域.緑面");
            Assert.Equal("0", (string)polygon.Element(kml + "visibility"));
            // The ring repeats its first pair at the end, giving four pairs for a three-cornered
            // outline.
            Assert.Equal("139,35 139.1,35 139.1,35.1 139,35", (string)polygon.Descendants(kml + "coordinates").Single());
            // "b2ff0000" decodes to alpha b2 (178 of 255), blue ff, green 00, red 00.
            Assert.Equal("b2ff0000", (string)styleOf(doc, polygon).Element(kml + "LineStyle").Element(kml + "color"));

            XElement text = placemarkOf(doc, "注記.黒字");
            Assert.Equal("東京駅", (string)text.Element(kml + "name"));
            Assert.NotNull(styleOf(doc, text).Element(kml + "LabelStyle"));

            XElement circle = placemarkOf(doc, "円.範囲");
            // Coordinates are joined with single spaces, so splitting on ' ' counts the points of
            // the circle's outline.
            Assert.Equal(73, ((string)circle.Descendants(kml + "coordinates").Single()).Split(' ').Length);

            XElement image = placemarkOf(doc, "画像.図", "GroundOverlay");
            Assert.Equal("map.png", (string)image.Element(kml + "Icon").Element(kml + "href"));
            // The expected order, north, south, east, west, is the order in which LatLonBox writes
            // its children; the round-trip "R" format writes 35.5 rather than 35.50 and 35 with no
            // decimals.
            Assert.Equal(new[] { "35.5", "35", "139.5", "139" }, image.Element(kml + "LatLonBox").Elements().Select(e => e.Value));
        }

        [Fact]
        public void ConvertFile_PolygonToLine_WritesLineStringsWithTheirOwnStyle()
        {
            XDocument doc = XDocument.Load(FrmTelveRen.ConvertFile("sample.xml", createFolder(), true));

            XElement polygon = placemarkOf(doc, "区域.緑面");
            Assert.Null(polygon.Element(kml + "Polygon"));
            Assert.NotNull(polygon.Element(kml + "LineString"));
            // 閉じたリングは最後の座標まで書き出され、輪郭が閉じる
            Assert.Equal("139,35 139.1,35 139.1,35.1 139,35", (string)polygon.Element(kml + "LineString").Element(kml + "coordinates"));
            Assert.Equal("b2ff0000", (string)styleOf(doc, polygon).Element(kml + "LineStyle").Element(kml + "color"));
            // 線レイヤとポリゴン(線)レイヤのスタイルIDは、連番がそろっても重ならない
            string[] idPrefixes = doc.Descendants(kml + "Style").Select(s => ((string)s.Attribute("id")).TrimEnd("0123456789".ToCharArray())).ToArray();
            Assert.Equal(idPrefixes.Distinct(), idPrefixes);
        }

        [Theory]
        [InlineData("<root/>", "<GI>タグが無いファイルです。")]
        [InlineData("<GI><dataset><layer datatype=\"PointData\"><style/><point><point><position><coordinate>139.7</coordinate></position></point></point></layer></dataset></GI>", "座標の値が不正です。[139.7]")]
        [InlineData("<GI><dataset><layer datatype=\"MeshData\"/></dataset></GI>", "サポートするレイヤでない種別です。")]
        [InlineData("<GI><dataset><layer><name>空</name></layer></dataset></GI>", "適切なレイヤ情報が見つかりません。")]
        public void ConvertFile_InvalidFile_ThrowsItsMessageAndWritesNothing(string xml, string message)
        {
            string folder = createFolder();
            string xmlFile = Path.Combine(folder, "invalid.xml");
            File.WriteAllText(xmlFile, xml);

            // Assert.Throws checks the exact type, so these cases require a plain Exception rather
            // than a subclass, and the message must match exactly.
            Exception ex = Assert.Throws<Exception>(() => FrmTelveRen.ConvertFile(xmlFile, folder, false));
            Assert.Equal(message, ex.Message);
            Assert.False(File.Exists(Path.Combine(folder, "invalid.kml")));
        }

        [Fact]
        public void ConvertFile_MissingInputOrOutputFolder_IsRefused()
        {
            // The empty input path fails the first check. The second call passes an existing file
            // with an empty folder, so it reaches the folder check.
            Assert.Equal("GI XMLファイルが見つかりません。", Assert.Throws<Exception>(() => FrmTelveRen.ConvertFile("", createFolder(), false)).Message);
            Assert.Equal("出力フォルダが見つかりません。", Assert.Throws<Exception>(() => FrmTelveRen.ConvertFile("sample.xml", "", false)).Message);
        }

        [Theory]
        [InlineData("<layer>")]
        [InlineData("<layer id=\"L1\">")]
        [InlineData("<layer><!-- コメント -->")]
        public void ReadXml_LayerWithoutDatatype_IsReadByItsChildElements(string layerTag)
        {
            string xmlFile = Path.Combine(createFolder(), "nodatatype.xml");
            File.WriteAllText(xmlFile, "<GI><dataset>" + layerTag + "<name>施設</name><style><name>青丸</name></style>"
                + "<point><point><position><coordinate>139.75 35.68</coordinate></position></point></point></layer></dataset></GI>");

            // Single requires exactly one layer, and IsType shows the point children alone were
            // enough to classify it.
            XmlData.XmlLayer layer = GIXmlReader.ReadXml(xmlFile).Single();
            Assert.IsType<XmlData.Point.XmlPointLayer>(layer);
            Assert.Single(layer.Datas);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConvertFile_SurfaceWithoutGMSurfaceAndEmptyLayers_WriteNoPlacemark(bool polygonToLine)
        {
            string folder = createFolder();
            string xmlFile = Path.Combine(folder, "empty.xml");
            string polygonStyle = "<style><name>緑面</name><rgb>0,0,255</rgb><width>2,static</width><brush>1</brush><hrgb>0,255,0</hrgb></style>";
            File.WriteAllText(xmlFile, "<GI><dataset><layer datatype=\"PolygonData\"><name>区域</name>" + polygonStyle + "<surface><name>壊れた面</name></surface></layer>"
                + "<layer datatype=\"PolygonData\"><name>空</name>" + polygonStyle + "</layer>"
                + "<layer datatype=\"TextData\"><name>注記</name><style><name>黒字</name><rgb>0,0,0</rgb></style></layer></dataset></GI>");

            XDocument doc = XDocument.Load(FrmTelveRen.ConvertFile(xmlFile, folder, polygonToLine));
            // An empty layer still produces its Folder, one per layer, but the broken surface and
            // the empty layers yield no Placemark in either mode.
            Assert.Equal(3, doc.Descendants(kml + "Folder").Count());
            Assert.Empty(doc.Descendants(kml + "Placemark"));
        }

        [Fact]
        public void OutputFolder_IsShownAgainAtNextStart()
        {
            // This is set before either form is built, because each form loads Settings in its
            // field initializer.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", createFolder());
            using (FrmTelveRen form = new FrmTelveRen())
            {
                // Assigning Text raises TextChanged, which saves the folder; the second form then
                // loads it in its constructor.
                form.Controls["txtOutputFolder"].Text = "/tmp/kml";
            }
            using (FrmTelveRen form = new FrmTelveRen())
            {
                Assert.Equal("/tmp/kml", form.Controls["txtOutputFolder"].Text);
            }
        }
    }
}
