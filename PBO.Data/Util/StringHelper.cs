/*
 * Helpers that check a nickname, renumber {...} placeholders and parse numbers with a fallback
 * default.
 */
using System;
using System.Text.RegularExpressions;

namespace PBO.Data.Util
{
	public static class StringHelper
	{

		public static bool ValidatePmName(string name)
		{
			// Accepts 1 to 10 .NET word characters, which include Unicode letters, digits and
			// underscore, so any space fails.
			return Regex.IsMatch(name, @"^\w{1,10}$", RegexOptions.Compiled);
		}

		public static string BW_MSG_REPLACE(string bwpbo_text)
		{
			if (!bwpbo_text.Contains("{")) return bwpbo_text;
			// Each {...} becomes a marker character that is then split on, so "a{x}b{y}" becomes
			// "a{0}b{1}".
			string str = Regex.Replace(bwpbo_text, @"\{[^}]+\}", "咩", RegexOptions.Compiled);
			string[] strs = str.Split('咩');
			str = "";
			for (int i = 0; i < strs.Length; i++)
			{ 
				str += strs[i];
				if (i != strs.Length - 1)
					str += "{" + i + "}";
			}
			return str;
		}

		#region 转化
		public static int ToInt(this string s, int def = 0)
		{
			int value = def;
			// TryParse writes 0 when it fails, so def is returned then.
			return int.TryParse(s, out value) ? value : def;
		}

		public static long ToLong(this string s, long def = 0)
		{
			long value = def;
			return long.TryParse(s, out value) ? value : def;
		}

		public static double ToDouble(this string s, double def = 0)
		{
			double value = def;
			return double.TryParse(s, out value) ? value : def;
		}
		#endregion
	}
}
