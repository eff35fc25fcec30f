/*
 * Holds three data classes for a battle game: a player-built team member (PokemonCustomInfo),
 * species data (PokemonData) and a battle type record (PokemonType). PokemonCustomInfo.BinarySave
 * and BinaryLoad write and read the same field order, and both stop after the identity when it is
 * zero. Load0791 reads a different layout: it looks up the species through GameService, turns a
 * stored trait index into a Trait with PokemonData.GetTrait, and turns stored move names into ids
 * through DALMoveData. The move list is always handled as four slots, where 0 marks an empty slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PBO.Data.SQLite.DAL;

namespace PBO.Data
{
	public class PokemonCustomInfo : DataStream, ICloneable, IEquatable<PokemonCustomInfo>
	{
		private PokemonNature nature;
		private PokemonGender gender;
		private int identity;
		private Item item;
		private byte level;
		private string nickName;
		private Trait ability;
		private BaseStats ev;
		private BaseStats iv;
		private int[] moves;

		/// <summary>
		/// A shared instance with identity 0, which IsEmpty treats as empty. Load0791 returns this
		/// same object for unknown species, so every caller that gets it holds one instance.
		/// </summary>
		public static readonly PokemonCustomInfo EmptyPokemon = new PokemonCustomInfo { Identity = 0 };

		/// <summary>
		/// Load0791 reads EV and IV bytes in this order. BinaryLoad and BinarySave use
		/// BaseStats.Types instead, so the two layouts are read with separate order tables.
		/// </summary>
		private static readonly StatType[] TYPES = {
		                                           	StatType.Atk,
		                                           	StatType.Def,
		                                           	StatType.Speed,
		                                           	StatType.SpAtk,
		                                           	StatType.SpDef,
		                                           	StatType.Hp
		                                           };

		/// <summary>
		/// 判断当前精灵属性是否为空
		/// </summary>
		public bool IsEmpty
		{
			get { return Identity == 0; }
		}

		/// <summary>
		/// 初始化 <see cref="PokemonCustomInfo"/> 类的新实例。
		/// </summary>
		public PokemonCustomInfo()
		{
			// Exactly four slots, all 0 (empty). Equals indexes slots 0 to 3 directly, and
			// AddMove, RemoveMove and SortMoves all assume four.
			Moves = Enumerable.Repeat(0, 4).ToArray();
			// New instances start with Ev built from 85 and Iv built from 31. When BinaryLoad
			// reads a zero identity, it leaves these starting values in place.
			Ev = new BaseStats(85);
			Iv = new BaseStats(31);
		}

		/// <summary>
		/// 获取或设置当前精灵的性格
		/// </summary>
		public PokemonNature Nature
		{
			get { return nature; }
			set { nature = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的性别
		/// </summary>
		public PokemonGender Gender
		{
			get { return gender; }
			set { gender = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的识别ID
		/// </summary>
		public int Identity
		{
			get { return identity; }
			set { identity = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵携带的物品ID
		/// </summary>
		public Item Item
		{
			get { return item; }
			set { item = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的等级
		/// </summary>
		public byte LV
		{
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的昵称
		/// </summary>
		public string NickName
		{
			get { return nickName; }
			set { nickName = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的特性
		/// </summary>
		public Trait Ability
		{
			get { return ability; }
			set { ability = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的努力值
		/// </summary>
		public BaseStats Ev
		{
			get { return ev; }
			set { ev = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的个体值
		/// </summary>
		public BaseStats Iv
		{
			get { return iv; }
			set { iv = value; }
		}

		/// <summary>
		/// 获取或设置当前精灵的招式列表
		/// </summary>
		public int[] Moves
		{
			get { return moves; }
			set { moves = value; }
		}

		internal static PokemonCustomInfo Load0791(BinaryReader reader)
		{
			var id = reader.ReadInt32();
			// If no species is found for the id, the shared EmptyPokemon is returned instead of a
			// new instance.
			var pokemon = GameService.GetPokemon(id);
			if (pokemon == null) return EmptyPokemon;
			var result = new PokemonCustomInfo();
			result.Identity = id;
			result.NickName = reader.ReadString();
			result.LV = reader.ReadByte();
			foreach (var t in TYPES)
			{
				result.Ev[t] = reader.ReadByte();
			}
			foreach (var t in TYPES)
			{
				result.Iv[t] = reader.ReadByte();
			}
			result.Gender = (PokemonGender)reader.ReadInt32();
			// The trait is stored as a one-byte choice index, not a Trait value. For a species
			// with two traits, 0 or 1 gives the first trait and 2 gives the second.
			var trait = reader.ReadByte();
			result.Ability = pokemon.GetTrait(trait);
			result.Nature = (PokemonNature)reader.ReadInt32();
			result.Item = (Item)reader.ReadInt32();
			for (var i = 0; i < result.Moves.Length; i++)
			{
				// Moves are stored as four name strings, and each one is turned into a move id.
				// Four strings are read because the constructor made Moves four long.
				result.Moves[i] = DALMoveData.GetMoveIdByOldName(reader.ReadString());
			}
			return result;
		}

		#region ICloneable 成员

		/// <summary>
		/// 创建当前实例的浅表副本。
		/// </summary>
		/// <returns>
		/// 作为此实例的副本的新对象。
		/// </returns>
		public PokemonCustomInfo Clone()
		{
			// The copy is shallow, so the clone and the original share the Ev, Iv and Moves
			// objects. AddMove or RemoveMove on one changes the other's moves. SortMoves assigns a
			// new array, which separates them.
			return (PokemonCustomInfo)MemberwiseClone();
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		#region IEquatable<PokemonCustomInfo> 成员

		/// <summary>
		/// 示示当前对象是否等于同一类型的另一个对象。
		/// </summary>
		/// <param name="other">与此对象进行比较的对象。</param>
		/// <returns>
		/// 如果当前对象等于 other 参数，则为 true；否则为 false。
		/// </returns>
		public bool Equals(PokemonCustomInfo other)
		{
			// Moves are compared slot by slot, so [5,7,0,0] and [7,5,0,0] are not equal. Ev and Iv
			// are compared with their own Equals, and NickName with string ==.
			return Identity == other.Identity
				   && NickName == other.NickName
				   && LV == other.LV
				   && Ev.Equals(other.Ev)
				   && Iv.Equals(other.Iv)
				   && Gender == other.Gender
				   && Nature == other.Nature
				   && Ability == other.Ability
				   && Item == other.Item
				   && Moves[0] == other.Moves[0]
				   && Moves[1] == other.Moves[1]
				   && Moves[2] == other.Moves[2]
				   && Moves[3] == other.Moves[3];
		}

		#endregion

		/// <summary>
		/// 当在派生类中重写时，从二进制流中还原当前对象的状态。
		/// </summary>
		/// <param name="reader">一个用于读取二进制流的 <see cref="T:System.IO.BinaryReader"/>。</param>
		/// <filterpriority>2</filterpriority>
		public override void BinaryLoad(BinaryReader reader)
		{
			// The identity is read first, matching BinarySave. A zero identity means no other
			// field follows in the stream, and every other field keeps its current value.
			Identity = reader.ReadInt32();
			if (Identity != 0)
			{
				NickName = reader.ReadString();
				LV = reader.ReadByte();
				foreach (var t in BaseStats.Types)
				{
					Ev[t] = reader.ReadByte();
				}
				foreach (var t in BaseStats.Types)
				{
					Iv[t] = reader.ReadByte();
				}
				Gender = (PokemonGender)reader.ReadInt32();
				// Here the ability is read as a full Trait int, unlike the byte index that
				// Load0791 reads.
				Ability = (Trait)reader.ReadInt32();
				Nature = (PokemonNature)reader.ReadInt32();
				Item = (Item)reader.ReadInt32();
				for (var i = 0; i < Moves.Length; i++)
				{
					Moves[i] = reader.ReadInt32();
				}
			}
		}

		/// <summary>
		/// 当在派生类中重写时，将当前对象的状态写入二进制流。
		/// </summary>
		/// <param name="writer">一个用于写入二进制流的 <see cref="T:System.IO.BinaryWriter"/>。</param>
		/// <filterpriority>2</filterpriority>
		public override void BinarySave(BinaryWriter writer)
		{
			// Writes fields in the exact order BinaryLoad reads them. Any reordering here must be
			// repeated there.
			writer.Write(Identity);
			if (Identity != 0)
			{
				// Written as a length-prefixed string, which BinaryReader.ReadString reads back.
				writer.Write(NickName);
				writer.Write(LV);
				foreach (var t in BaseStats.Types)
				{
					// The cast keeps only the low eight bits of each stat, so a value of 300 would
					// be written as 44.
					writer.Write((byte)Ev[t]);
				}
				foreach (var t in BaseStats.Types)
				{
					writer.Write((byte)Iv[t]);
				}
				writer.Write((int)Gender);
				writer.Write((int)Ability);
				writer.Write((int)Nature);
				writer.Write((int)Item);
				foreach (int move in Moves)
				{
					writer.Write(move);
				}
			}
		}

		/// <summary>
		/// 向精灵添加技能。
		/// </summary>
		/// <param name="mid">欲添加技能的技能ID。</param>
		public bool AddMove(int mid)
		{
			// Returns false when all four slots are filled or the move is already present. Because
			// of the Contains check, adding 0 never succeeds. Otherwise the move goes into the
			// first empty slot: adding 9 to [5,0,7,0] gives [5,9,7,0].
			if (Moves.All(i => i != 0) || Moves.Contains(mid)) return false;
			for (var i = 0; i < 4; i++)
			{
				if (Moves[i] != 0) continue;
				Moves[i] = mid;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 删除精灵的技能。
		/// </summary>
		/// <param name="mid">欲删除技能的技能ID。</param>
		/// <returns></returns>
		public bool RemoveMove(int mid)
		{
			// Returns false when only one non-zero move remains, so this method never empties the
			// list, or when the move is absent. It zeroes the first matching slot and leaves a
			// gap: removing 9 from [5,9,7,0] gives [5,0,7,0].
			if (Moves.Count(i => i != 0) == 1 || !Moves.Contains(mid)) return false;
			for (var i = 0; i < 4; i++)
			{
				if (Moves[i] != mid) continue;
				Moves[i] = 0;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 对精灵的技能列表进行排序。
		/// </summary>
		public void SortMoves()
		{
			// Compacts the moves rather than sorting by value. Non-zero moves keep their relative
			// order and are padded with zeros to four: [5,0,7,0] becomes [5,7,0,0].
			var list = Moves.Where(i => i != 0).ToList();
			var max = 4 - list.Count;
			for (var i = 0; i < max; i++)
			{
				list.Add(0);
			}
			Moves = list.ToArray();
		}
	}

	/// <summary>
	/// 表示游戏中精灵种族的数据类对象。
	/// </summary>
	[Serializable]
	public class PokemonData : GameElement
	{
		private BaseStats baseStats;
		private int beforeEvolution;
		private EggGroup eggGroup1;
		private EggGroup eggGroup2;
		private int forme;
		private PokemonGenderRestriction genderRestriction;
		private string nameBase;
		private int number;
		private Trait trait1;
		private Trait trait2;
		private BattleType type1;
		private BattleType type2;
		private double weight;
		private int usageCount;

		private long frontImage;
		private long frontImageF;
		private long backImage;
		private long backImageF;
		private long icon;
		private long frame;
		private long frameF;

		/// <summary>
		/// 初始化 <see cref="PokemonData"/> 类的新实例。
		/// </summary>
		public PokemonData()
			: base()
		{
			// Only BaseStats is created here. Every other field keeps its default until it is
			// assigned through the internal setters.
			BaseStats = new BaseStats();
		}

		/// <summary>
		/// 获取或设置精灵数据的种族值
		/// </summary>
		public BaseStats BaseStats
		{
			get { return baseStats; }
			internal set { baseStats = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的进化源精灵种族号
		/// </summary>
		public int BeforeEvolution
		{
			get { return beforeEvolution; }
			internal set { beforeEvolution = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的第一个蛋组类型
		/// </summary>
		public EggGroup EggGroup1
		{
			get { return eggGroup1; }
			internal set { eggGroup1 = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的第二个蛋组类型
		/// </summary>
		public EggGroup EggGroup2
		{
			get { return eggGroup2; }
			internal set { eggGroup2 = value; }
		}

		/// <summary>
		/// 枚举精灵数据的蛋组
		/// </summary>
		public IEnumerable<EggGroup> EggGroups
		{
			get
			{
				yield return EggGroup1;
				// Yields one group, or two when EggGroup2 is anything other than 无.
				if (EggGroup2 == EggGroup.无) yield break;
				yield return EggGroup2;
			}
		}

		/// <summary>
		/// 获取或设置精灵数据的精灵形态
		/// </summary>
		public int Forme
		{
			get { return forme; }
			internal set { forme = value; }
		}

		/// <summary>
		/// 获取当前精灵数据的性别限制
		/// </summary>
		public IEnumerable<PokemonGender> Genders
		{
			get
			{
				// Any restriction value not listed, including one with no restriction, falls
				// through to both genders. Each case returns one of the shared static sequences
				// declared below.
				switch (GenderRestriction)
				{
					case PokemonGenderRestriction.MaleOnly:
						return MALE;
					case PokemonGenderRestriction.FemaleOnly:
						return FEMALE;
					case PokemonGenderRestriction.NoGender:
						return NONE;
					default:
						return BOTH;
				}
			}
		}

		/// <summary>
		/// 获取或设置精灵数据的性别限制代号
		/// </summary>
		public PokemonGenderRestriction GenderRestriction
		{
			get { return genderRestriction; }
			internal set { genderRestriction = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的种族名
		/// </summary>
		public string NameBase
		{
			get { return nameBase; }
			internal set { nameBase = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的种族号
		/// </summary>
		public int Number
		{
			get { return number; }
			internal set { number = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的第一个特性ID
		/// </summary>
		public Trait Trait1
		{
			get { return trait1; }
			internal set { trait1 = value; }
		}

		/// <summary>
		/// 枚举精灵数据的特性
		/// </summary>
		public IEnumerable<Trait> Traits
		{
			get
			{
				yield return Trait1;
				// Yields one trait, or two when Trait2 is not None. GetTrait and GetSelectedTrait
				// rely on this ordering.
				if (Trait2 == Trait.None) yield break;
				yield return Trait2;
			}
		}

		/// <summary>
		/// 枚举精灵数据的特性
		/// </summary>
		public IEnumerable<Domain.Ability> Abilities
		{
			get
			{
				foreach (var trait in Traits)
				{
					// Looks up each ability on every enumeration, because nothing is cached.
					yield return GameService.GetAbility(trait);
				}
			}
		}

		/// <summary>
		/// 获取或设置精灵数据的第二个特性ID
		/// </summary>
		public Trait Trait2
		{
			get { return trait2; }
			internal set { trait2 = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的第一个属性
		/// </summary>
		public BattleType Type1
		{
			get { return type1; }
			internal set { type1 = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的第二个属性
		/// </summary>
		public BattleType Type2
		{
			get { return type2; }
			internal set { type2 = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的重量。
		/// </summary>
		public double Weight
		{
			get { return weight; }
			internal set { weight = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据在测试对战中的出场次数
		/// </summary>
		public int UsageCount
		{
			get { return usageCount; }
			internal set { usageCount = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的正面形象图ID
		/// </summary>
		public long FrontImage
		{
			get { return frontImage; }
			internal set { frontImage = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的正面形象F图ID
		/// </summary>
		public long FrontImageF
		{
			get { return frontImageF; }
			internal set { frontImageF = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的背面形象图ID
		/// </summary>
		public long BackImage
		{
			get { return backImage; }
			internal set { backImage = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的背面形象F图ID
		/// </summary>
		public long BackImageF
		{
			get { return backImageF; }
			internal set { backImageF = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的图标ID
		/// </summary>
		public long Icon
		{
			get { return icon; }
			internal set { icon = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的头像图ID
		/// </summary>
		public long Frame
		{
			get { return frame; }
			internal set { frame = value; }
		}

		/// <summary>
		/// 获取或设置精灵数据的头像F图ID
		/// </summary>
		public long FrameF
		{
			get { return frameF; }
			internal set { frameF = value; }
		}

		/// <summary>
		/// Holds a single default(PokemonGender) value, used for species with no gender.
		/// </summary>
		private static readonly IEnumerable<PokemonGender> NONE = new[] {
		                                                           	default(PokemonGender)
		                                                           };

		private static readonly IEnumerable<PokemonGender> MALE = new[] {
		                                                          	PokemonGender.Male
		                                                          };

		private static readonly IEnumerable<PokemonGender> FEMALE = new[] {
		                                                            	PokemonGender.Female
		                                                            };

		private static readonly IEnumerable<PokemonGender> BOTH = new[] {
		                                                          	PokemonGender.Male,
		                                                          	PokemonGender.Female,
		                                                          };

		/// <summary>
		/// 获取精灵限定携带的物品
		/// </summary>
		public Item ItemRestriction
		{
			// Only species 487 in forme 1 has a required item; every other species returns None.
			get { return Number == 487 && Forme == 1 ? Item.GriseousOrb : Item.None; }
		}

		/// <summary>
		/// 根据特性选择自定义数据结构选择精灵实际用的特性
		/// </summary>
		/// <param name="selectedIndex">特性选择自定义数据结构</param>
		/// <returns>精灵采用的特性</returns>
		public Trait GetTrait(int selectedIndex)
		{
			// The index is one-based. Zero or one gives the first trait, and larger values are
			// clamped to the trait count. With two traits, 5 becomes min(2,5)=2 and gives the
			// second trait. With one trait, 2 becomes 1 and gives the first.
			if (selectedIndex <= 1) return Traits.First();
			var a = Traits.ToArray();
			selectedIndex = Math.Min(a.Length, selectedIndex);
			return a[selectedIndex - 1];
		}

		public byte GetSelectedTrait(Trait trait)
		{
			// The inverse of GetTrait: returns 2 only when the trait matches a non-None Trait2,
			// and 1 otherwise, including for traits this species lacks. So
			// GetTrait(GetSelectedTrait(t)) returns t for any t in Traits.
			return Trait2 != Trait.None && trait == Trait2 ? (byte)2 : (byte)1;
		}
	}

	/// <summary>
	/// 表示游戏中精灵属性的数据类对象。
	/// </summary>
	[Serializable]
	public class PokemonType : GameElement
	{
		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public BattleType Type
		{
			// The Id is cut to its low byte before the cast, so an Id of 257 maps to the same type
			// as 1.
			get { return (BattleType)(byte)Id; }
		}
	}
}
