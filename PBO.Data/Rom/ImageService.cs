/*
 * Keeps the tail of an image pack file in memory and decodes single images from it. LoadData must
 * run first to fill the buffer. GetImage then reads a length-prefixed image from a position in
 * that buffer.
 */
using System;
using System.Drawing;
using System.IO;

namespace PBO.Data.Rom
{
    /// <summary>
    /// 图片服务：images.pgd 中每个位置存放一个Int32长度和其后的图片文件数据
    /// </summary>
    public class ImageService
    {
        private byte[] data;

        /// <summary>
        /// 从偏移处加载图片包
        /// </summary>
        public void LoadData(string path, long offset)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                // Buffer index 0 is the file byte at offset, so positions passed to GetImage count
                // from offset, not from the start of the file.
                data = new byte[fs.Length - offset];
                fs.Read(data, 0, data.Length);
            }
        }

        /// <summary>
        /// 获取位置处的图片
        /// </summary>
        public Bitmap GetImage(long position)
        {
            // The length is read in the machine's byte order; for example, position 100 reads the
            // length from bytes 100 to 103 and the image from byte 104 on.
            int length = BitConverter.ToInt32(data, (int)position);
            using (var ms = new MemoryStream(data, (int)position + 4, length))
            using (var image = Image.FromStream(ms))
            {
                // Copying into a new Bitmap lets the stream and the decoded image be disposed
                // while the returned bitmap stays usable.
                return new Bitmap(image);
            }
        }
    }
}
