/*
 * Holds shared static settings: a cached language resource table, the current language (default
 * Key "zh-CN", matching MulLang's first entry, so Language.Equals treats them as one), a push mode
 * number and two flags.
 */
using System.Data;

namespace ObroVel
{
    /// <summary>
    /// 程序配置
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// 国际化语言资源缓存数据
        /// </summary>
        public static DataTable LanguageResuorceData;


        public static readonly bool IsNetVer = false;


        /// <summary>
        /// 语言
        /// </summary>
        public static MulLang.Language Lange = new MulLang.Language { Key = "zh-CN", Dec = "中文", Image = "cn.png", Name = "中文" };

        /// <summary>
        /// 推流模式
        /// </summary>
        public static int PushType = 0;

        public static bool IsDisplayDefaultDevice = false;
    }
}
