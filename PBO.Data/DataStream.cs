using System;
using System.IO;
namespace PBO.Data
{
    /// <summary>
    /// 数据的序列化和反序列化（二进制格式）
    /// </summary>
    public abstract class DataStream
    {
        /// <summary>
        /// 从二进制序列加载数据
        /// </summary>
        /// <remarks>
        /// 异常：需要从二进制数据正确地获取实例数据，否则引发异常
        /// </remarks>
        /// <param name="reader">数据加载序列</param>
        public abstract void BinaryLoad(BinaryReader reader);
        /// <summary>
        /// 从流中读取数据
        /// </summary>
        /// <param name="input">输入流</param>
        public void Load(Stream input)
        {
            // The reader is not disposed, so the caller's stream stays open after loading. Reading
            // starts at the stream's current position.
            BinaryReader reader = new BinaryReader(input);
            // Subclasses must throw if the data does not form a valid instance.
            this.BinaryLoad(reader);
        }
        /// <summary>
        /// 将数据保存至二进制序列
        /// </summary>
        /// <param name="writer">数据保存序列</param>
        public abstract void BinarySave(BinaryWriter writer);
        /// <summary>
        /// 保存数据至流中
        /// </summary>
        /// <param name="output">输出流</param>
        public void Save(Stream output)
        {
            // The writer is neither flushed nor disposed here, so the stream stays owned by the
            // caller.
            BinaryWriter writer = new BinaryWriter(output);
            // BinarySave must write fields in exactly the order BinaryLoad reads them.
            this.BinarySave(writer);
        }

        #region 库内调用
        /// <summary>
        /// 从二进制序列中创建新的实例
        /// </summary>
        /// <typeparam name="T">此类型</typeparam>
        /// <param name="reader">数据序列</param>
        /// <returns></returns>
        internal static T FromBinary<T>(BinaryReader reader) where T : DataStream
        {
            // Requires T to have a public parameterless constructor, or CreateInstance throws.
            T ret = Activator.CreateInstance<T>();
            ret.BinaryLoad(reader);
            return ret;
        }
        /// <summary>
        /// 从流中读取数据
        /// </summary>
        /// <typeparam name="T">此类型</typeparam>
        /// <param name="stream">流</param>
        /// <returns></returns>
        internal static T FromStream<T>(Stream stream) where T : DataStream
        {
            // Same constructor rule as FromBinary. The stream is read from its current position
            // and left open.
            T ret = Activator.CreateInstance<T>();
            ret.Load(stream);
            return ret;
        }
        #endregion
    }
}
