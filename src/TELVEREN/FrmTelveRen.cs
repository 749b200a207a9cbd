/*
 * A Windows Forms window that converts one GI XML file into one KML file in a chosen output
 * folder. ConvertFile checks the input file, then the folder, then write access, reads the layers
 * through GIXmlReader.ReadXml, and hands each layer to the converter that createConverter picks
 * for its type; every converter adds to the same geDocument, which is saved once at the end. The
 * output folder is loaded from Settings when the form is built and saved back on every edit of its
 * text box. The Convert button runs ConvertFile and shows either the written path or the exception
 * message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Google.KML;
using TELVEREN.Converter;
using TELVEREN.XmlData;
using TELVEREN.XmlData.Circle;
using TELVEREN.XmlData.Line;
using TELVEREN.XmlData.Point;
using TELVEREN.XmlData.Polygon;
using TELVEREN.XmlData.Text;

namespace TELVEREN
{
    /// <summary>
    /// メイン画面: GI XMLファイルをKMLファイルに変換する
    /// </summary>
    public class FrmTelveRen : Form
    {
        /// <summary>
        /// Loaded once, in the field initializer, before the constructor runs;
        /// txtOutputFolder_TextChanged writes back into this same instance.
        /// </summary>
        private readonly Settings settings = Settings.Load();
        /// <summary>
        /// The Name values let Controls["txtOutputFolder"] and similar lookups find these boxes,
        /// which the tests rely on.
        /// </summary>
        private readonly TextBox txtXmlFile = new TextBox() { Name = "txtXmlFile" };
        private readonly TextBox txtOutputFolder = new TextBox() { Name = "txtOutputFolder" };
        private readonly CheckBox chkPolygonToLine = new CheckBox() { Name = "chkPolygonToLine" };

        public FrmTelveRen()
        {
            Text = "TELVEREN - GI XML → KML 変換";
            ClientSize = new Size(520, 150);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;

            // Each row gets a label, its text box and a browse button at the given top; the rows
            // are 35 pixels apart.
            addRow("GI XMLファイル", 15, txtXmlFile, btnXmlFile_Click);
            addRow("出力フォルダ", 50, txtOutputFolder, btnOutputFolder_Click);
            chkPolygonToLine.SetBounds(115, 85, 300, 24);
            chkPolygonToLine.Text = "ポリゴンを線として出力する";
            Button btnConvert = new Button() { Name = "btnConvert", Text = "変換", Bounds = new Rectangle(430, 112, 80, 28) };
            btnConvert.Click += btnConvert_Click;
            Controls.AddRange(new Control[] { chkPolygonToLine, btnConvert });

            // The saved folder is assigned before the TextChanged handler is attached, so filling
            // the box at startup does not trigger an immediate Settings.Save.
            txtOutputFolder.Text = settings.OutputFolder;
            txtOutputFolder.TextChanged += txtOutputFolder_TextChanged;
        }

        /// <summary>
        /// GI XMLファイルを読み込み、レイヤごとに変換して出力フォルダにKMLファイルを書き出す
        /// </summary>
        /// <param name="xmlFilePath">GI XMLファイル</param>
        /// <param name="outputFolder">出力フォルダ</param>
        /// <param name="polygonToLine">ポリゴンを線として出力するか</param>
        /// <returns>書き出したKMLファイルのパス</returns>
        public static string ConvertFile(string xmlFilePath, string outputFolder, bool polygonToLine)
        {
            // The checks run in this order, and the first one that fails throws a plain Exception
            // whose message btnConvert_Click shows unchanged; an empty path fails File.Exists and
            // so gives the first message.
            if (!File.Exists(xmlFilePath))
            {
                throw new Exception("GI XMLファイルが見つかりません。");
            }
            if (!Directory.Exists(outputFolder))
            {
                throw new Exception("出力フォルダが見つかりません。");
            }
            if (!hasWritePermission(outputFolder))
            {
                throw new Exception("出力フォルダに書き込み権限がありません。");
            }

            // One document collects the output of every layer, and nothing is written until
            // doc.Save, so an exception from ReadXml or from any converter leaves no .kml file
            // behind.
            geDocument doc = new geDocument();
            foreach (XmlLayer layer in GIXmlReader.ReadXml(xmlFilePath))
            {
                createConverter(layer, polygonToLine).ConvertData(layer, doc);
            }

            // The output name comes from the input name, e.g. input "data/sample.xml" with output
            // "out" gives "out/sample.kml"; XmlWriter.Create replaces an existing file of that
            // name.
            string kmlFilePath = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(xmlFilePath) + ".kml");
            doc.Save(kmlFilePath);
            return kmlFilePath;
        }

        /// <summary>
        /// The type tests run in order, and any layer that matches none of the five types falls
        /// through to KmlImageConverter; polygonToLine only changes the choice for polygon layers.
        /// </summary>
        private static KmlConverter createConverter(XmlLayer layer, bool polygonToLine)
        {
            if (layer is XmlLineLayer)
            {
                return new KmlLineConverter();
            }
            if (layer is XmlPointLayer)
            {
                return new KmlPointConverter();
            }
            if (layer is XmlPolygonLayer)
            {
                // The cast gives both branches of the conditional the common type KmlConverter.
                return polygonToLine ? (KmlConverter)new PolygonToKmlLineConverter() : new KmlPolygonConverter();
            }
            if (layer is XmlTextLayer)
            {
                return new KmlTextConverter();
            }
            if (layer is XmlCircleLayer)
            {
                return new KmlCircleConverter();
            }
            return new KmlImageConverter();
        }

        /// <summary>
        /// 書き込み権限を確認する。WindowsのACLを読めない環境(Mono)では確認しない
        /// </summary>
        private static bool hasWritePermission(string folder)
        {
            // Only these two exceptions count as permission granted, so conversion can go on where
            // the access check cannot run; a real denial then shows up only when doc.Save writes
            // the file. Any other exception propagates.
            try
            {
                return NetUtil.IsGotWriteAccessPermission(folder);
            }
            catch (PlatformNotSupportedException)
            {
                return true;
            }
            catch (NotImplementedException)
            {
                return true;
            }
        }

        private void addRow(string caption, int top, TextBox textBox, EventHandler browse)
        {
            // The label sits 3 pixels lower and the button 2 pixels higher than the text box at
            // top.
            Label label = new Label() { Text = caption, Bounds = new Rectangle(12, top + 3, 100, 20) };
            textBox.SetBounds(115, top, 310, 24);
            Button button = new Button() { Text = "参照", Bounds = new Rectangle(430, top - 2, 80, 28) };
            button.Click += browse;
            Controls.AddRange(new Control[] { label, textBox, button });
        }

        private void btnXmlFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog() { Filter = "GI XMLファイル (*.xml)|*.xml" })
            {
                // Cancelling the dialog leaves the current path untouched.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtXmlFile.Text = dialog.FileName;
                }
            }
        }

        private void btnOutputFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog() { SelectedPath = txtOutputFolder.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Assigning Text raises TextChanged, so the chosen folder is saved right away.
                    txtOutputFolder.Text = dialog.SelectedPath;
                }
            }
        }

        private void txtOutputFolder_TextChanged(object sender, EventArgs e)
        {
            // This runs on every change, so typing a path saves Settings once per keystroke.
            settings.OutputFolder = txtOutputFolder.Text;
            settings.Save();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                string kmlFilePath = ConvertFile(txtXmlFile.Text, txtOutputFolder.Text, chkPolygonToLine.Checked);
                MessageBox.Show(kmlFilePath + " に出力しました。", Text);
            }
            catch (Exception ex)
            {
                // Every exception, including the validation ones from ConvertFile, is shown here
                // with the window title as its caption, so no conversion error escapes the click
                // handler.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
