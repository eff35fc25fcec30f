/*
 * Six stat values that can be enumerated as ints, compared, cloned, and read or written by
 * StatType through the indexer.
 */
using System;
using System.Collections.Generic;

namespace PBO.Data
{
	/// <summary>
	/// 能力值接口（身高体重点数PP）
	/// </summary>
	public interface IStats : IEnumerable<int>, IEquatable<IStats>, ICloneable
	{
		int Hp { get; }
		int Atk { get; }
		int Def { get; }
		int Speed { get; }
		int SpAtk { get; }
		int SpDef { get; }

		/// <summary>
		/// 通过属性类型读取或设置或设置点数
		/// </summary>
		int this[StatType statType] { get; set; }

		
	}
}
