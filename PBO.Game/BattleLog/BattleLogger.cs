/*
 * Records battle messages and announces them to a listener. BattleLogger turns plain text or
 * message keys into coloured lines, keeps them in a list that can be enumerated, and raises
 * LogAdded for each after a short pause. LogHelper builds message text by fetching a template by
 * key or id and filling its placeholders with readable names for traits, items, types and stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace PBO.Game.BattleLog
{
    public class BattleLogger : ILogBuilder, IEnumerable<string>
    {
        /// <summary>
        /// Milliseconds the calling thread sleeps before each LogAdded event.
        /// </summary>
        private const int WAIT_TIME = 180;
        private List<string> logList = new List<string>();
        public Color LastColor { get; protected set; }
        public string LastText { get; protected set; }

        public event Action<string, Color> LogAdded;
        /// <summary>
        /// Only acts when LogAdded has a handler; otherwise the text is not stored and LastText and
        /// LastColor keep their old values. The sleep blocks the caller before the event, pacing
        /// successive messages.
        /// </summary>
        protected void OnLogAdded(string text, Color color)
        {
            if (this.LogAdded != null)
            {
                AppendLog(text);
                this.LastColor = color;
                this.LastText = text;
                Thread.Sleep(WAIT_TIME);
                this.LogAdded(text, color);
            }
        }

        /// <summary>
        /// Stores text without raising LogAdded or touching LastText and LastColor.
        /// </summary>
        public void AppendLog(string text)
        {
            this.logList.Add(text);
        }

        public void AppendText(string text)
        {
            this.AppendText(text, Color.Black);
        }

        public void AppendText(string text, Color color)
        {
            this.OnLogAdded(text, color);
        }
        
        /// <summary>
        /// The colour comes from the message's stored ARGB value, and that lookup sits outside the
        /// try, so its exceptions reach the caller. If building throws or yields an empty string,
        /// the text is replaced by a red error line naming the key.
        /// </summary>
        public void AppendMsg(string key, params object[] items)
        {
            string text = string.Empty;
            bool failed = false;
            int argb = Data.SQLite.SQLiteHelper.GetMsgArgb(key);
            Color color = Color.FromArgb(argb);
            try
            { 
                text = LogHelper.BuildLog(key, items); 
                failed = string.IsNullOrEmpty(text); 
            }
            catch { failed = true; }
            if (failed)
            {
                color = Color.Red;
                text = string.Format("error key : {0}", key);
            }
            this.OnLogAdded(text, color);
        }
        

        public IEnumerator<string> GetEnumerator()
        {
            return logList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return logList.GetEnumerator();
        }
    }

    static class LogHelper
    {
        /// <summary>
        /// Lazy sequence, so each item's lookup runs only when BuildLog calls ToArray.
        /// </summary>
        public static IEnumerable<string> ParserText(params object[] items)
        {
            foreach (var item in items)
            {
                string text = string.Empty;
                // Types are matched exactly, so only these five types get names and anything else
                // falls back to ToString.
                if (item.GetType() == typeof(string))
                {
                    text = (string)item;
                }
                else if (item.GetType() == typeof(Data.Trait))
                {
                    text = Data.GameService.GetAbility((Data.Trait)item).Name;
                }
                else if (item.GetType() == typeof(Data.Item))
                {
                    text = Data.GameService.GetItem((Data.Item)item).Name;
                }
                else if (item.GetType() == typeof(Data.BattleType))
                {
                    var t = (Data.BattleType)item;
                    // Type and stat names are read from their tables by the enum's numeric value.
                    text = Data.SQLite.SQLiteHelper.GetSingle("select name from pbo_type where id=" + (int)t).ToString();
                }
                else if (item.GetType() == typeof(Data.StatType))
                {
                    var t = (Data.StatType)item;
                    text = Data.SQLite.SQLiteHelper.GetSingle("select name from pbo_stats where id=" + (byte)t).ToString();
                }
                else 
                {
                    text = item.ToString();
                }
                yield return text;
            }
        }

        /// <summary>
        /// Single-item form with the same conversions as the sequence version.
        /// </summary>
        public static string ParserText(object item)
        {
            if (item.GetType() == typeof(string))
            {
                return (string)item;
            }
            if (item.GetType() == typeof(Data.Trait))
            {
                return Data.GameService.GetAbility((Data.Trait)item).Name;
            }
            else if (item.GetType() == typeof(Data.Item))
            {
                return Data.GameService.GetItem((Data.Item)item).Name;
            }
            else if (item.GetType() == typeof(Data.BattleType))
            {
                var t = (Data.BattleType)item;
                return Data.SQLite.SQLiteHelper.GetSingle("select name from pbo_type where id=" + (int)t).ToString();
            }
            else if (item.GetType() == typeof(Data.StatType))
            {
                var t = (Data.StatType)item;
                return Data.SQLite.SQLiteHelper.GetSingle("select name from pbo_stats where id=" + (byte)t).ToString();
            }
            else
            {
                return item.ToString();
            }
        }

        public static string BuildLog(string key, params object[] items)
        {
            var result = Data.SQLite.SQLiteHelper.GetMsg(key);
            // With no items or no '{' placeholder the template is returned unformatted; e.g. a
            // template "{0} fainted" with one string item becomes that string followed by "
            // fainted".
            if ((items == null || items.Length == 0) || !result.Contains('{')) return result;
            return string.Format(result, ParserText(items).ToArray());
        }

        public static string BuildLog(int id, params object[] items)
        {
            var result = Data.SQLite.SQLiteHelper.GetMsg(id);
            // Unlike the key form there is no '{' check, so any supplied items always go through
            // string.Format.
            if ((items == null || items.Length == 0)) return result;
            return string.Format(result, ParserText(items).ToArray());
        }
    }
}
