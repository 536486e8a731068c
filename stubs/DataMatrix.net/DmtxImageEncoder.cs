// Stand-in for DataMatrix.net's DmtxImageEncoder (not served by any registry): the one member
// OrderCheck calls, drawn by ZXing.Net's DataMatrix writer.
using System.Drawing;
using ZXing;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace DataMatrix.net
{
    public class DmtxImageEncoder
    {
        /// <summary>A square DataMatrix symbol holding the text, as a bitmap.</summary>
        public Bitmap EncodeImage(string val)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.DATA_MATRIX,
                Options = new DatamatrixEncodingOptions { SymbolShape = SymbolShapeHint.FORCE_SQUARE, Width = 300, Height = 300, Margin = 2 }
            };
            return writer.Write(val);
        }
    }
}
