/*
 * Sink for battle text: plain text, colored text, or a stored message looked up by key and filled
 * with items.
 */
using System.Drawing;

namespace PBO.Game.BattleLog
{
    /// <summary>
    /// 对战日志
    /// </summary>
    public interface ILogBuilder
    {
        void AppendText(string text);

        void AppendText(string text, Color color);

        void AppendMsg(string key, params object[] items);
    }
}
