using System;
using System.Drawing;
using System.Drawing.Imaging;
namespace Quavaza
{
    public class ImageConvert
    {
        /// <summary>
        /// Same as ToYUV with type 0: every pixel gets its luma in all three bytes.
        /// </summary>
        public static bool ToGray(Bitmap b)
        {
            return ToYUV(b, 0);
        }
        /// <summary>
        /// type selects the output. 0 writes luma Y = 0.299R + 0.587G + 0.114B to all three bytes,
        /// so R255 G0 B0 gives 76. 1 keeps only U, in byte 0. 2 keeps only V plus 127, in byte 2. 3
        /// packs Y, U and V into bytes 0, 1 and 2 with no offset, which is the layout ToRGB reads
        /// back. Any other type leaves the pixels unchanged.
        /// </summary>
        public static unsafe bool ToYUV(Bitmap b, int type)
        {
            // Locking as Format24bppRgb presents every pixel as three bytes in blue, green, red
            // order, whatever format the bitmap is stored in.
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int pixelSize = 3;
            int stride = data.Stride;
            IntPtr ptrFirstPixel = data.Scan0;
            byte* nc = (byte*)ptrFirstPixel;
            byte r, g, b2, y = 0, u = 0, v = 0;
            // These are the padding bytes after the last pixel of a row. Stride is rounded up to
            // whole 4-byte units, so a 5-pixel row of 15 bytes has stride 16 and nOffset 1.
            int nOffset = stride - b.Width * pixelSize;
            for (int j = 0; j < b.Height; ++j)
            {
                for (int i = 0; i < b.Width; ++i)
                {
                    // All three bytes are read first because the branches below overwrite them in
                    // place.
                    b2 = nc[0];
                    g = nc[1];
                    r = nc[2];

                    if (type == 0)
                    {
                        nc[2] = nc[1] = nc[0] = y = (byte)(0.299 * r + 0.587 *
g + 0.114 * b2);
                    }
                    if (type == 1)
                    {
                        nc[0] = u = (byte)(-0.169 * r - 0.331 * g + 0.5 * b2);
                        nc[1] = nc[2] = 0;
                    }
                    if (type == 2)
                    {
                        nc[1] = nc[0] = 0;
                        nc[2] = v = (byte)(0.5 * r - 0.419 * g - 0.081 * b2 +
127);
                    }
                    if (type == 3)
                    {
                        nc[0] = y = (byte)(0.299 * r + 0.587 * g + 0.114 * b2);
                        nc[1] = u = (byte)(-0.169 * r - 0.331 * g + 0.5 * b2);
                        nc[2] = v = (byte)(0.5 * r - 0.419 * g - 0.081 * b2);
                    }
                    nc += 3;
                }
                nc += nOffset;
            }
            b.UnlockBits(data);
            return true;
        }
        /// <summary>
        /// Thresholds luma. Pixels whose Y is strictly above m become white (255) and the rest
        /// become black. With m = 128, a Y of 128 gives 0 and 129 gives 255. An m of 255 or more
        /// makes every pixel black, and a negative m makes every pixel white.
        /// </summary>
        public static unsafe bool ToBynary(Bitmap bm, int m)
        {
            BitmapData data = bm.LockBits(new Rectangle(0, 0, bm.Width,
bm.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int pixelSize = 3;
            int stride = data.Stride;
            IntPtr ptrFirstPixel = data.Scan0;
            byte* nc = (byte*)ptrFirstPixel;
            byte r, g, b, n;
            int Offset = stride - bm.Width * pixelSize;
            for (int j = 0; j < bm.Height; ++j)
            {
                for (int i = 0; i < bm.Width; ++i)
                {
                    b = nc[0];
                    g = nc[1];
                    r = nc[2];
                    n = (byte)(0.299 * r + 0.587 * g + 0.114 * b);
                    if (n > m) n = 255; else n = 0;
                    nc[2] = nc[1] = nc[0] = n;
                    nc += 3;
                }
                nc += Offset;
            }
            bm.UnlockBits(data);
            return true;
        }
        /// <summary>
        /// Reverses the packing of ToYUV type 3. Byte 0 is taken as Y, and bytes 1 and 2 are read
        /// as signed U and V, so a stored 250 reads as -6. R, G and B are then rebuilt with the
        /// matching coefficients.
        /// </summary>
        public static unsafe bool ToRGB(Bitmap b)
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int pixelSize = 3;
            int stride = data.Stride;
            IntPtr ptrFirstPixel = data.Scan0;
            byte* nc = (byte*)ptrFirstPixel;
            int y, u, v;
            int Offset = stride - b.Width * pixelSize;
            for (int j = 0; j < b.Height; ++j)
            {
                for (int i = 0; i < b.Width; ++i)
                {
                    // All three inputs are read before any write, since the outputs land in the
                    // same bytes.
                    y = nc[0];
                    u = (sbyte)nc[1];
                    v = (sbyte)nc[2];
                    nc[2] = (byte)(y + 1.402 * v);
                    nc[1] = (byte)(y - 0.344 * u - 0.714 * v);
                    nc[0] = (byte)(y + 1.772 * u);
                    nc += 3;
                }
                nc += Offset;
            }
            b.UnlockBits(data);
            return true;
        }
        /// <summary>
        /// Scales saturation by c. Each output channel is A times itself plus B times each of the
        /// other two, with A = 1 + c/10 and B = -c/20. The weights sum to 1, so grays stay gray.
        /// With c = 10 (A = 2, B = -0.5), R150 G100 B100 becomes R200 G75 B75. With c = -10, A is
        /// 0, so each channel becomes half the sum of the other two.
        /// </summary>
        public static unsafe bool ToColor(Bitmap b, int c)    // 彩度増減
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width,
b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int pixelSize = 3;
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;
            double A = 1.0 + c / 10.0;
            double B = -c / 20.0;
            byte* nc = (byte*)Scan0;
            byte r, g, nb;
            int nOffset = Offset - b.Width * pixelSize;
            for (int j = 0; j < b.Height; ++j)
            {
                for (int i = 0; i < b.Width; ++i)
                {
                    // The original bytes are kept because all three formulas need them after the
                    // first write.
                    nb = nc[0];
                    g = nc[0 + 1];
                    r = nc[0 + 2];
                    nc[0 + 2] = (byte)(A * r + B * g + B * nb);
                    nc[0 + 1] = (byte)(B * r + A * g + B * nb);
                    nc[0] = (byte)(B * r + B * g + A * nb);
                    nc += pixelSize;
                }
                nc += nOffset;
            }
            b.UnlockBits(data);
            return true;
        }
        /// <summary>
        /// Inverts every color byte, so x becomes 255 - x. It walks each row byte by byte rather
        /// than pixel by pixel, and the padding bytes are skipped unchanged.
        /// </summary>
        public static unsafe bool ToReverse(Bitmap b)                            // 反転
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;
            int t;
            byte* nc = (byte*)Scan0;
            int XByte = b.Width * 3;
            int nOffset = Offset - XByte;
            for (int j = 0; j < b.Height; ++j)
            {
                for (int i = 0; i < XByte; ++i)
                {
                    t = 255 - nc[0];
                    nc[0] = (byte)t;
                    ++nc;
                }
                nc += nOffset;
            }
            b.UnlockBits(data);
            return true;
        }
        /// <summary>
        /// Applies a 3×3 weighted filter to each channel separately, or only to byte 0 when yuv is
        /// true. Mode 0 smooths with weight 12 at the center and a kernel sum of 24, divided by
        /// total. For example, a center of 120 among neighbours of 100 gives (12·120 + 12·100)/24 =
        /// 110. Mode 1 is an outline kernel divided by 9. Neighbours outside the image take the
        /// edge pixel's own value.
        /// </summary>
        public static unsafe bool ToMxop(Bitmap b, int mode, bool yuv)
        {
            //Mode フィルタのモード
            //　　yuv  	false: RGB true: Y
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;
            byte* nc;
            // Results are written in place, so later pixels must read unfiltered neighbours from
            // somewhere. temp holds the original values of the row above for columns not yet
            // reached, and this row's originals for columns already done.
            int[] temp = new int[b.Width];
            // The window is indexed p[column, row]: the first index 0/1/2 means left/center/right,
            // and the second 0/1/2 means above/current/below.
            int[,] p = new int[3, 3];
            int[,] filter = new int[3, 3];
            int total = 1;
            int ii;
            int x = b.Width - 1;
            int y = b.Height - 1;

            //デフォルト
            if (mode == 0)
            {
                filter[0, 0] = 1;
                filter[0, 1] = 2;
                filter[0, 2] = 1;
                filter[1, 0] = 2;
                filter[1, 1] = 12;
                filter[1, 2] = 2;
                filter[2, 0] = 1;
                filter[2, 1] = 2;
                filter[2, 2] = 1;
                total = 24;
            }
            // アウトライン2
            if (mode == 1)
            {
                filter[0, 0] = -1;
                filter[0, 1] = -1;
                filter[0, 2] = -1;
                filter[1, 0] = -1;
                filter[1, 1] = 8;
                filter[1, 2] = -1;
                filter[2, 0] = -1;
                filter[2, 1] = -1;
                filter[2, 2] = -1;
                total = 9;
            }

            // With yuv set only byte 0 of each pixel, where ToYUV type 3 puts Y, is filtered.
            for (int pass = 0; pass < 3; pass++)
            {
                // Forcing pass to 0 selects the first byte; the break at the loop end stops it
                // after that one channel.
                if (yuv) pass = 0;
                // The pointer starts at the first pixel's byte for this channel and then steps 3
                // bytes per pixel.
                nc = (byte*)data.Scan0 + pass;
                // Before the first row, the row above is the first row itself, which repeats the
                // top edge.
                for (ii = 0; ii < b.Width; ii++) temp[ii] = nc[ii * 3];
                p[1, 0] = p[2, 0] = nc[0];
                for (int yy = 0; yy < b.Height; yy++)
                {
                    // For the first pixel of each row, the left column copies the pixel itself,
                    // which repeats the left edge.
                    p[0, 1] = p[0, 0] = p[0, 2] = nc[0];
                    for (int xx = 0; xx < b.Width; xx++)
                    {
                        // The original is saved before it is filtered, because the next row reads
                        // it as its above value.
                        temp[xx] = p[1, 1] = nc[0]; //Y
                        if (xx < x)
                        {
                            // temp[xx + 1] is not overwritten yet in this row, so it still holds
                            // the above-right original.
                            p[2, 0] = temp[xx + 1]; //Y
                            p[2, 1] = nc[3];
                        }
                        else
                        {
                            // At the last column, the right column repeats the pixel itself.
                            p[2, 1] = p[2, 0] = p[2, 2] = nc[0];
                        }
                        if (yy < y)
                        {
                            // The row below is still unfiltered. On the last row, the pixel's own
                            // value is used instead.
                            p[1, 2] = nc[Offset];
                            if (xx < x) p[2, 2] = nc[Offset + 3];
                        }
                        else
                        {
                            p[1, 2] = p[2, 2] = nc[0];
                        }
                        int valueR = 0;
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                // p[i, j] meets filter[j, i], so the kernel arrays are laid out as
                                // [row, column].
                                valueR += p[i, j] * filter[j, i];
                            }
                        }
                        // Integer division truncates the weighted sum.
                        nc[0] = (byte)(valueR / total);//単色
                        nc += 3;
                        // The window shifts one column left. The new right column is filled at the
                        // next pixel.
                        for (int i = 0; i < 3; i++) p[0, i] = p[1, i];

                        for (int i = 0; i < 3; i++) p[1, i] = p[2, i];
                    }
                    // The next row's start is recomputed from Scan0 and the stride rather than
                    // continued from nc, so the padding is skipped.
                    nc = (byte*)data.Scan0 + Offset * (yy + 1) + pass;
                    // temp now holds this row's originals, which are the above values for the next
                    // row.
                    p[1, 0] = temp[0];
                    p[2, 0] = temp[1];
                }
                if (yuv) break;
            }
            b.UnlockBits(data);
            return true;
        }

        /// <summary>
        /// Computes gradient magnitude per channel, or only for byte 0 when yuv is true. The two
        /// kernels give the responses r and g, and the output is sqrt(r² + g²), truncated and
        /// divided by total. Mode 0 takes right minus center and below minus center, so center 100,
        /// right 130 and below 140 give sqrt(900 + 1600) = 50. Modes 1 and 2 are the Prewitt and
        /// Sobel pairs, divided by 3. Traversal, buffering and edge handling match ToMxop.
        /// </summary>
        public static unsafe bool ToEdge1(Bitmap b, int mode, bool yuv)               //  mode 0 ~2 yuv-0/1 yuv 差分
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite,
PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;

            byte* nc; // NewColor
            int[] temp = new int[b.Width];
            int[,] dataP = new int[3, 3];
            int[,] aFilter0 = new int[3, 3];
            int[,] aFilter1 = new int[3, 3];
            int total = 1;                                                          // total の初期値は 1

            if (mode == 0)
            {
                aFilter0[0, 0] = 0; aFilter0[0, 1] = 0; aFilter0[0, 2] = 0;
                aFilter0[1, 0] = 0; aFilter0[1, 1] = -1; aFilter0[1, 2] = 1;
                aFilter0[2, 0] = 0; aFilter0[2, 1] = 0; aFilter0[2, 2] = 0;
                aFilter1[0, 0] = 0; aFilter1[0, 1] = 0; aFilter1[0, 2] = 0;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = -1; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 0; aFilter1[2, 1] = 1; aFilter1[2, 2] = 0;
            }
            if (mode == 1)
            {
                aFilter0[0, 0] = -1; aFilter0[0, 1] = 0; aFilter0[0, 2] = 1;
                aFilter0[1, 0] = -1; aFilter0[1, 1] = 0; aFilter0[1, 2] = 1;
                aFilter0[2, 0] = -1; aFilter0[2, 1] = 0; aFilter0[2, 2] = 1;
                aFilter1[0, 0] = -1; aFilter1[0, 1] = -1; aFilter1[0, 2] = -1;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = 0; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 1; aFilter1[2, 1] = 1; aFilter1[2, 2] = 1;
                total = 3;
            }
            if (mode == 2)
            {
                aFilter0[0, 0] = -1; aFilter0[0, 1] = 0; aFilter0[0, 2] = 1;
                aFilter0[1, 0] = -2; aFilter0[1, 1] = 0; aFilter0[1, 2] = 2;
                aFilter0[2, 0] = -1; aFilter0[2, 1] = 0; aFilter0[2, 2] = 1;
                aFilter1[0, 0] = -1; aFilter1[0, 1] = -2; aFilter1[0, 2] = -1;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = 0; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 1; aFilter1[2, 1] = 2; aFilter1[2, 2] = 1;
                total = 3;
            }
            // m and n are the last column and last row indices; they decide when the right and
            // below neighbours fall outside the image.
            int m = b.Width - 1, n = b.Height - 1;

            for (int pass = 0; pass < 3; pass++)
            {
                if (yuv) pass = 0;
                nc = (byte*)data.Scan0 + pass; // これはポインタ
                for (int ii = 0; ii < b.Width; ii++)//  画像データを temp[ii]に保存
                {
                    temp[ii] = nc[ii * 3];//  nc の値を temp[ii]に保存
                }
                dataP[1, 0] = dataP[2, 0] = nc[0];
                for (int j = 0; j < b.Height; j++)
                {
                    dataP[0, 1] = dataP[0, 0] = dataP[0, 2] = nc[0];
                    for (int i = 0; i < b.Width; i++)
                    {
                        temp[i] = dataP[1, 1] = nc[0];
                        if (i < m)
                        {
                            dataP[2, 0] = temp[i + 1];
                            dataP[2, 1] = nc[3];
                        }
                        else
                        {
                            dataP[2, 1] = dataP[2, 0] = dataP[2, 2] = nc[0];
                        }
                        if (j < n)
                        {
                            dataP[1, 2] = nc[Offset];
                            if (i < m) dataP[2, 2] = nc[Offset + 3];
                        }
                        else
                        {
                            dataP[1, 2] = dataP[2, 2] = nc[0];
                        }
                        double r = 0;
                        double g = 0;

                        for (int ii = 0; ii < 3; ii++)
                        {
                            for (int jj = 0; jj < 3; jj++)
                            {
                                // dataP[ii, jj] meets aFilter0[jj, ii], so both kernels are
                                // written as [row, column].
                                r += dataP[ii, jj] * aFilter0[jj, ii];
                            }
                        }
                        for (int ii = 0; ii < 3; ii++)
                        {
                            for (int jj = 0; jj < 3; jj++)
                            {
                                g += dataP[ii, jj] * aFilter1[jj, ii];
                            }
                        }   // Y / V / U 別

                        // The magnitude is truncated to int before the integer division, so 50
                        // with total 3 gives 16.
                        nc[0] = (byte)((int)Math.Sqrt(r * r + g * g) / total); // モノクロ
                        nc += 3;
                        for (int k = 0; k < 3; k++) dataP[0, k] = dataP[1, k];
                        for (int k = 0; k < 3; k++) dataP[1, k] = dataP[2, k];
                    }
                    nc = (byte*)data.Scan0 + Offset * (j + 1) + pass;
                    dataP[1, 0] = temp[0];
                    dataP[2, 0] = temp[1];
                }
                if (yuv) break;
            }
            b.UnlockBits(data);
            return true;
        }



        /// <summary>
        /// Detects edges in a single pass over byte 0 and copies the result to all three bytes, so
        /// the output is gray. On an ordinary color image byte 0 is blue; after ToGray it holds
        /// luma. Modes 0 to 2 match ToEdge1. Mode 3 is the Roberts cross: center minus below-right,
        /// and right minus below. Mode 4 leaves r at 0 and uses the 8-neighbour Laplacian, so the
        /// output is its absolute value; a center of 100 among neighbours of 110 gives |880 - 800|
        /// = 80.
        /// </summary>
        public static unsafe bool ToEdge(Bitmap b, int mode)
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite,
PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;

            byte* nc; // NewColor
            int[] temp = new int[b.Width];
            int[,] dataP = new int[3, 3];
            int[,] aFilter0 = new int[3, 3];
            int[,] aFilter1 = new int[3, 3];
            int total = 1;                                                          // total の初期値は 1

            if (mode == 0)
            {
                aFilter0[0, 0] = 0; aFilter0[0, 1] = 0; aFilter0[0, 2] = 0;
                aFilter0[1, 0] = 0; aFilter0[1, 1] = -1; aFilter0[1, 2] = 1;
                aFilter0[2, 0] = 0; aFilter0[2, 1] = 0; aFilter0[2, 2] = 0;
                aFilter1[0, 0] = 0; aFilter1[0, 1] = 0; aFilter1[0, 2] = 0;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = -1; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 0; aFilter1[2, 1] = 1; aFilter1[2, 2] = 0;
            }
            if (mode == 1)
            {
                aFilter0[0, 0] = -1; aFilter0[0, 1] = 0; aFilter0[0, 2] = 1;
                aFilter0[1, 0] = -1; aFilter0[1, 1] = 0; aFilter0[1, 2] = 1;
                aFilter0[2, 0] = -1; aFilter0[2, 1] = 0; aFilter0[2, 2] = 1;
                aFilter1[0, 0] = -1; aFilter1[0, 1] = -1; aFilter1[0, 2] = -1;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = 0; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 1; aFilter1[2, 1] = 1; aFilter1[2, 2] = 1;
                total = 3;
            }
            if (mode == 2)
            {
                aFilter0[0, 0] = -1; aFilter0[0, 1] = 0; aFilter0[0, 2] = 1;
                aFilter0[1, 0] = -2; aFilter0[1, 1] = 0; aFilter0[1, 2] = 2;
                aFilter0[2, 0] = -1; aFilter0[2, 1] = 0; aFilter0[2, 2] = 1;
                aFilter1[0, 0] = -1; aFilter1[0, 1] = -2; aFilter1[0, 2] = -1;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = 0; aFilter1[1, 2] = 0;
                aFilter1[2, 0] = 1; aFilter1[2, 1] = 2; aFilter1[2, 2] = 1;
                total = 3;
            }
            if (mode == 3)
            {
                aFilter0[0, 0] = 0; aFilter0[0, 1] = 0; aFilter0[0, 2] = 0;
                aFilter0[1, 0] = 0; aFilter0[1, 1] = 1; aFilter0[1, 2] = 0;
                aFilter0[2, 0] = 0; aFilter0[2, 1] = 0; aFilter0[2, 2] = -1;
                aFilter1[0, 0] = 0; aFilter1[0, 1] = 0; aFilter1[0, 2] = 0;
                aFilter1[1, 0] = 0; aFilter1[1, 1] = 0; aFilter1[1, 2] = 1;
                aFilter1[2, 0] = 0; aFilter1[2, 1] = -1; aFilter1[2, 2] = 0;
            }
            if (mode == 4)
            {
                aFilter0[0, 0] = 0; aFilter0[0, 1] = 0; aFilter0[0, 2] = 0;
                aFilter0[1, 0] = 0; aFilter0[1, 1] = 0; aFilter0[1, 2] = 0;
                aFilter0[2, 0] = 0; aFilter0[2, 1] = 0; aFilter0[2, 2] = 0;
                aFilter1[0, 0] = 1; aFilter1[0, 1] = 1; aFilter1[0, 2] = 1;
                aFilter1[1, 0] = 1; aFilter1[1, 1] = -8; aFilter1[1, 2] = 1;
                aFilter1[2, 0] = 1; aFilter1[2, 1] = 1; aFilter1[2, 2] = 1;
            }
            int m = b.Width - 1, n = b.Height - 1;

            // With no channel offset, only byte 0 of each pixel is read and filtered.
            nc = (byte*)data.Scan0; // これはポインタ
            for (int ii = 0; ii < b.Width; ii++)//  画像データを temp[ii]に保存
            {
                temp[ii] = nc[ii * 3];//  nc の値を temp[ii]に保存
            }
            dataP[1, 0] = dataP[2, 0] = nc[0];
            for (int j = 0; j < b.Height; j++)
            {
                dataP[0, 1] = dataP[0, 0] = dataP[0, 2] = nc[0];
                for (int i = 0; i < b.Width; i++)
                {
                    temp[i] = dataP[1, 1] = nc[0];
                    if (i < m)
                    {
                        dataP[2, 0] = temp[i + 1];
                        dataP[2, 1] = nc[3];
                    }
                    else
                    {
                        dataP[2, 1] = dataP[2, 0] = dataP[2, 2] = nc[0];
                    }
                    if (j < n)
                    {
                        dataP[1, 2] = nc[Offset];
                        if (i < m) dataP[2, 2] = nc[Offset + 3];
                    }
                    else
                    {
                        dataP[1, 2] = dataP[2, 2] = nc[0];
                    }
                    double r = 0;
                    double g = 0;

                    for (int ii = 0; ii < 3; ii++)
                    {
                        for (int jj = 0; jj < 3; jj++)
                        {
                            r += dataP[ii, jj] * aFilter0[jj, ii];
                        }
                    }
                    for (int ii = 0; ii < 3; ii++)
                    {
                        for (int jj = 0; jj < 3; jj++)
                        {
                            g += dataP[ii, jj] * aFilter1[jj, ii];
                        }
                    }   // Y / V / U 別

                    nc[0] = (byte)((int)Math.Sqrt(r * r + g * g) / total); // モノクロ
                    // Bytes 1 and 2 are overwritten with the result, which makes the pixel gray.
                    nc[1] = nc[2] = nc[0];
                    nc += 3;
                    for (int k = 0; k < 3; k++) dataP[0, k] = dataP[1, k];
                    for (int k = 0; k < 3; k++) dataP[1, k] = dataP[2, k];
                }
                // The row start is rebuilt from Scan0 so the stride padding is skipped.
                nc = (byte*)data.Scan0 + Offset * (j + 1);
                dataP[1, 0] = temp[0];
                dataP[2, 0] = temp[1];
            }
            b.UnlockBits(data);
            return true;

        }

        /// <summary>
        /// Builds a mosaic per channel. The image is split into d×d blocks from the top-left
        /// corner, and every value in a block is replaced with the block's truncated integer mean.
        /// Blocks at the right and bottom edges shrink to fit, so width 10 with d = 4 gives blocks
        /// 4, 4 and 2 wide. d must be at least 1.
        /// </summary>
        public static unsafe bool ToMozaiku(Bitmap b, int d) // モザイク効果
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;

            byte* nc; // NewColor

            int XB, YB, k;

            for (int pass = 0; pass < 3; pass++)
            {
                byte p;
                int YS, XS, x, y, t1;

                nc = (byte*)data.Scan0 + pass; // これはポインタ

                YS = d; // y のブロックサイズ
                for (YB = 0; YB < b.Height; YB += d)
                {
                    k = b.Height - YB;
                    // YS only shrinks, and that happens on the last block row only.
                    if (k < d) YS = k;
                    // XS resets for each block row because the last block of the previous row may
                    // have shrunk it.
                    XS = d; // x のブロックサイズ
                    for (XB = 0; XB < b.Width; XB += d)
                    {
                        k = b.Width - XB;
                        if (k < d) XS = k;
                        t1 = 0;
                        for (x = 0; x < XS; x++)
                        {
                            // (nc + x * 3)[Offset * y] steps x pixels right and y rows down from
                            // the block's top-left byte.
                            for (y = 0; y < YS; y++) t1 += (nc + x * 3)[Offset * y];
                        }
                        // The sum is divided by the actual block area, so a 2×4 edge block
                        // averages its 8 values.
                        p = (byte)(t1 / (XS * YS));
                        for (x = 0; x < XS; x++)
                        {
                            for (y = 0; y < YS; y++) (nc + x * 3)[Offset * y] = p;
                        }
                        // This moves to the same channel's byte in the next block to the right.
                        nc += 3 * XS;
                    }
                    // The start of the next block row is recomputed from Scan0, which skips both
                    // the padding and the rest of this block's rows.
                    nc = (byte*)data.Scan0 + Offset * (YB + d) + pass;
                }
            }
            b.UnlockBits(data);
            return true;
        }

        /// <summary>
        /// Adds brightness to every color byte and clamps the result to 0..255, so 250 + 10 gives
        /// 255 and 5 - 10 gives 0.
        /// </summary>
        public static unsafe bool ToBrightness(Bitmap b, int brightness) // 明るさ調整
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int Offset = data.Stride;
            IntPtr Scan0 = data.Scan0;

            int k;
            byte* nc = (byte*)Scan0; // NewColor

            int XByte = b.Width * 3;
            int nOffset = Offset - XByte;

            for (int YB = 0; YB < b.Height; ++YB)
            {
                for (int XB = 0; XB < XByte; ++XB)
                {
                    // The sum is computed in int so values outside the byte range can be clamped
                    // instead of wrapping.
                    k = nc[0] + brightness;
                    if (k < 0) k = 0;
                    if (k > 255) k = 255;
                    nc[0] = (byte)k;
                    ++nc;
                }
                nc += nOffset;
            }
            b.UnlockBits(data);
            return true;
        }

        /// <summary>
        /// Enlarges the image by the integer factor d, copying each source pixel into a d×d square
        /// of a new bitmap. The caller receives and owns that bitmap, and the source is only read.
        /// A 3×2 image with d = 2 becomes 6×4, with source pixel (1,0) filling output columns 2 and
        /// 3 of rows 0 and 1.
        /// </summary>
        public static unsafe Bitmap ToDot(Bitmap b, int d) // ドット絵化
        {
            BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            IntPtr Scan0 = data.Scan0;

            Bitmap outBitmap = new Bitmap(b.Width * d, b.Height * d);
            BitmapData ndata = outBitmap.LockBits(new Rectangle(0, 0,
outBitmap.Width, outBitmap.Height), ImageLockMode.ReadWrite,
PixelFormat.Format24bppRgb);
            IntPtr Scan1 = ndata.Scan0;

            byte* aPixels;
            byte* bPixels;
            for (int YB = 0; YB < b.Height; YB++)
            {
                // Each source row is written out d times, and both pointers restart from the
                // current row starts Scan0 and Scan1.
                for (int i = 0; i < d; i++)
                {
                    aPixels = (byte*)Scan0;
                    bPixels = (byte*)Scan1;
                    for (int XB = 0; XB < b.Width; XB++, aPixels += 3)
                    {
                        // The same source pixel is copied into d consecutive output pixels.
                        for (int j = 0; j < d; j++, bPixels += 3)
                        {
                            for (int m = 0; m < 3; m++) bPixels[m] = aPixels[m];
                        }
                    }
                    // Scan1 advances one output row per copy, by the output bitmap's own stride.
                    Scan1 += ndata.Stride;
                }
                // Scan0 advances to the next source row only after all d copies of this one are
                // written.
                Scan0 += data.Stride;
            }
            b.UnlockBits(data);
            outBitmap.UnlockBits(ndata);
            return outBitmap;
        }
    }
}
