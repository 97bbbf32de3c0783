/*
 * Static helpers: one renders text as a QR code bitmap, and the other percent-encodes text one
 * UTF-8 byte at a time.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;

namespace Norronor.Core.Utils
{
    public class CodeEscape
    {
        public static Bitmap createQRCode(String content) {
            Bitmap qrCode;
            ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            // Byte mode encodes the content as raw bytes, and a scale of 4 sets how many pixels
            // each code module is drawn at.
            qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            qrCodeEncoder.QRCodeScale = 4;
            qrCodeEncoder.QRCodeVersion = 0;
            qrCode = qrCodeEncoder.Encode(content);
            return qrCode;
        }

        /// <summary>
        /// Every byte is escaped, letters and digits included, so "A b" becomes "%41%20%62";
        /// multi-byte characters produce one escape per UTF-8 byte. A null str throws in GetBytes.
        /// </summary>
        public static String UrlEncode(String str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                // Each byte is written as two hex digits, so byte 0x0A becomes "%0a".
                sb.Append(@"%" + byStr[i].ToString("x2"));
            }

            return (sb.ToString());
        }
    }
}
