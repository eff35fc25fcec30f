/*
 * Converts teams between the PO XML team format (Team and Pokemon, read and written with
 * XmlSerializer) and this library's TeamData and PokemonCustomInfo, and renders a team as text.
 * ReadFile deserializes a file and then maps each PO Pokemon through ToInfo. WriteFile maps the
 * other way through ToPO and ToPokemon and then serializes. Both directions resolve species
 * through SQLiteHelper by PO number plus forme, and items through a PO item id. The shared
 * PO_STATS array fixes which stat each position of the PO EV and DV arrays holds.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using PBO.Data.SQLite;
using PBO.Data.Util;

namespace PBO.Data.PokemonOnline
{
    /// <summary>
    /// PO队伍文件读取帮助类
    /// </summary>
    public static class POHelper
    {
        #region 静态常量
        #region 库内使用
        /// <summary>
        /// Position i of a PO EV or DV array belongs to PO_STATS[i], and both ToInfo and ToPokemon
        /// index through this array, so reordering it changes how every file is read and written.
        /// </summary>
        private static readonly StatType[] PO_STATS = { StatType.Hp, StatType.Atk, StatType.Def, StatType.SpAtk, StatType.SpDef, StatType.Speed };
        #endregion
        #endregion

        #region 路径读取
        /// <summary>
        /// 从PO读取数据
        /// </summary>
        /// <param name="path">队伍文件</param>
        /// <returns></returns>
        public static TeamData ReadFile(string path)
        {
            // Stays null when ReadPOFile could not produce a team, so callers test the result for
            // null.
            TeamData pbo = null;
            Team team = ReadPOFile(path);
            if (team != null)
            {
                pbo = ToPBO(team);
            }
            return pbo;
        }
        /// <summary>
        /// 读取PO文件
        /// </summary>
        /// <param name="path">队伍文件</param>
        public static Team ReadPOFile(string path)
        {
            Team team = null;
            // Any exception here (missing file, access error, malformed XML) is swallowed and
            // leaves team null.
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(Team));
                    team = (Team)xml.Deserialize(stream);
                    stream.Close();
                }
            }
            catch
            {
            }
            return team;
        }
        /// <summary>
        /// 保存PO文件
        /// </summary>
        /// <param name="path">保存路径</param>
        /// <param name="team">PO队伍</param>
        public static void WriteFile(string path, Team team)
        {
            // Failures reach the caller, so a file that was not written is not taken as saved.
            // FileMode.Create truncates an existing file before serializing.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializer xml = new XmlSerializer(typeof(Team));
                xml.Serialize(stream, team);
                stream.Close();
            }
        }
        /// <summary>
        /// 保存PO文件
        /// </summary>
        /// <param name="path">保存路径</param>
        /// <param name="team">PBO队伍</param>
        public static void WriteFile(string path, TeamData team)
        {
            // The library team is converted slot by slot through ToPO before it is serialized.
            WriteFile(path, ToPO(team));
        }
        #endregion

        #region 库间转换
        /// <summary>
        /// PBO队伍转换为PO队伍
        /// </summary>
        /// <param name="data">PBO队伍</param>
        public static Team ToPO(TeamData data)
        {
            Team team = new Team();
            // Every slot is converted, empty ones included: ToPokemon returns a blank Pokemon for
            // identity 0, so the PO team keeps the same slot count.
            team.Pokemons = data.Pokemons.Select(p => ToPokemon(p)).ToArray();
            return team;
        }
        /// <summary>
        /// PO队伍转换为PBO队伍
        /// </summary>
        /// <param name="team">PO队伍</param>
        public static TeamData ToPBO(Team team)
        {
            TeamData data = new TeamData();
            // Bounded by both lengths: for example, with six slots in TeamData and a four-member
            // file, slots 4 and 5 keep what the TeamData constructor put there, and members beyond
            // the slot count are dropped.
            for (int i = 0; i < data.Pokemons.Length && i < team.Pokemons.Length; i++)
            {
                data.Pokemons[i] = ToInfo(team.Pokemons[i]);
            }
            return data;
        }
        #endregion

        #region 转换方法
        /// <summary>
        /// 获取宝可梦信息
        /// </summary>
        /// <param name="pm">PO宝可梦</param>
        public static PokemonCustomInfo ToInfo(this Pokemon pm)
        {
            PokemonData data = SQLiteHelper.Pokemon.GetModel(pm.Num, pm.Forme);
            // An unknown number and forme pair becomes an empty slot instead of an error.
            if (data == null) return PokemonCustomInfo.EmptyPokemon;
            PokemonCustomInfo info = new PokemonCustomInfo();
            info.Identity = data.Id;
            info.NickName = pm.Nickname;
            // Ability, gender and nature are taken over by direct casts of the PO integers, with
            // no lookup table.
            info.Ability = (Trait)pm.Ability;
            // Item ids are translated through the PO item id column, not cast.
            info.Item = SQLiteHelper.Item.GetByPOId(pm.Item).Item;
            info.Gender = (PokemonGender)pm.Gender;
            info.LV = (byte)pm.Lvl;
            info.Nature = (PokemonNature)pm.Nature;
            info.Moves = pm.Move;
            // A short EV or DV array leaves the remaining stats as PokemonCustomInfo set them.
            for (int i = 0; i < pm.EV.Length && i < PO_STATS.Length; i++)
            {
                info.Ev[PO_STATS[i]] = pm.EV[i];
            }
            for (int i = 0; i < pm.DV.Length && i < PO_STATS.Length; i++)
            {
                info.Iv[PO_STATS[i]] = pm.DV[i];
            }
            return info;
        }
        /// <summary>
        /// 获取宝可梦数据
        /// </summary>
        /// <param name="info">宝可梦</param>
        public static Pokemon ToPokemon(this PokemonCustomInfo info)
        {
            Pokemon pm = new Pokemon();
            // Identity 0 marks an empty slot, which gets a blank Pokemon without any database
            // lookup.
            if (info.Identity == 0) return pm;
            PokemonData data = SQLiteHelper.Pokemon.GetModel(info.Identity);
            pm.Nickname = info.NickName;
            pm.Num = data.Number;
            pm.Forme = data.Forme;
            pm.Ability = (int)info.Ability;
            // Generation and happiness are written as fixed values, whatever the info holds.
            pm.Gen = 5;
            // This is the reverse of ToInfo's GetByPOId mapping: library item id to PO item id.
            pm.Item = SQLiteHelper.Item.GetModel((int)info.Item).POId;
            pm.Gender = (int)info.Gender;
            pm.Hapiness = 255;
            pm.Lvl = info.LV;
            pm.Nature = (int)info.Nature;
            // Clone gives the PO Pokemon its own move array.
            pm.Move = (int[])info.Moves.Clone();
            //补全
            pm.EV = new int[6];
            pm.DV = new int[6];
            for (int i = 0; i < 6; i++)
            {
                pm.EV[i] = info.Ev[PO_STATS[i]];
                pm.DV[i] = info.Iv[PO_STATS[i]];
            }
            return pm;
        }
        /// <summary>
        /// 获取字面的PO宝可梦数据
        /// </summary>
        /// <param name="pm">PO宝可梦</param>
        public static string ToString(this PokemonCustomInfo pm)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            PokemonData poke = GameService.GetPokemon(pm.Identity);
            // This fills a missing nickname with the species base name on the passed object
            // itself, so printing changes the info.
            if (string.IsNullOrEmpty(pm.NickName))
            {
                pm.NickName = poke.NameBase;
            }
            sb.Append(pm.NickName);
            // The species name is printed in parentheses only when the nickname differs from it.
            if (pm.NickName != poke.NameBase)
            {
                sb.AppendFormat(" ({0})", poke.NameBase);
            }
            if (pm.Gender != PokemonGender.None)
            {
                // Any gender other than None and Male is printed as F.
                sb.AppendFormat(" ({0})", pm.Gender == PokemonGender.Male ? "M" : "F");
            }
            if (pm.Item != Item.None)
            {
                sb.Append(" @ " + GameService.GetItem(pm.Item).Name);
            }
            sb.AppendLine();
            sb.AppendLine("Trait: " + GameService.GetAbility(pm.Ability).Name);
            sb.Append("EVs: ");
            string[] EV_NAME = { "HP", "Atk", "Def", "Spd", "SAtk", "SDef" };
            int i = 0;
            bool appended = false;
            // Zero EVs are skipped, and separators go only between written entries: 4 at position
            // 0 and 252 at position 1 give "EVs: 4 HP / 252 Atk".
            foreach (int e in pm.Ev)
            {
                if (e != 0)
                {
                    if (appended) sb.Append(" / ");
                    appended = true;
                    sb.Append(e + " " + EV_NAME[i]);
                }
                i++;
            }
            sb.AppendLine();
            sb.Append(pm.Nature.ToString() + " Nature");
            int plus = PokemonNatureHelper.StatBoosted(pm.Nature);
            // A boosted-stat index of 0 prints no modifier; otherwise both indexes are used as
            // positions in EV_NAME.
            if (plus != 0)
            {
                int minus = PokemonNatureHelper.StatHindered(pm.Nature);
                sb.AppendFormat(" (+{0}, -{1})", EV_NAME[plus], EV_NAME[minus]);
            }
            sb.AppendLine();
            //招式
            foreach (int m in pm.Moves)
            {
                // Move id 0 is an empty move slot.
                if (m == 0) continue;
                sb.Append("- " + GameService.GetMove(m).Name);
                if (m == 237)
                {
                    // The hidden type value from the IVs, minus 2, picks one character of the
                    // string, so value 2 selects its first character.
                    sb.AppendFormat(" [{0}]", "斗飞毒地岩虫鬼钢火水草电超冰龙恶".Substring((byte)CalculateHelper.GetHiddenType(pm.Iv) - 2, 1));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取字面的PO队伍数据
        /// </summary>
        /// <param name="team">PO队伍</param>
        public static string ToString(this TeamData team)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (PokemonCustomInfo pm in team.Pokemons)
            {
                if (pm.IsEmpty) continue;
                // Each entry already ends in a newline, so AppendLine leaves a blank line between
                // Pokémon.
                sb.AppendLine(ToString(pm));
            }
            // Only the trailing line breaks are removed.
            return sb.ToString().Trim('\r', '\n');
        }
        #endregion
    }
}
