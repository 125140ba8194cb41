/*
 * Chooses between two given texts: any UI culture name other than exactly zh-CN, including zh or
 * zh-TW, yields the English one.
 */
using System.Threading;

namespace MultiLanguage
{
    public static class Language
    {
        /// <summary>
        /// 界面语言为 zh-CN 时返回中文，否则返回英文
        /// </summary>
        public static string GetString(string chinese, string english)
        {
            return Thread.CurrentThread.CurrentUICulture.Name == "zh-CN" ? chinese : english;
        }
    }
}
