/*
 * A pair of methods that load an object from a binary reader and save it to a binary writer.
 */
using System.IO;

namespace PBO.Data
{
	/// <summary>
	/// 二进制序列化接口
	/// </summary>
	public interface IBinaryIO
	{
		void BinaryLoad(BinaryReader reader);

		void BinarySave(BinaryWriter writer);
	}

	
}
