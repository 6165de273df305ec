/*
 * Builds one shared catalogue of fifteen UI languages, each a Language record holding a culture
 * key, a Chinese description, a flag image file name and the language's own name. The private
 * constructor fills languageItems by reading langs by index, so both lists must stay in the same
 * order and the same length. Language equality and hashing use Key alone, so records with the same
 * key but different display text count as the same language.
 */
using System.Collections.Generic;

namespace ObroVel
{
    /// <summary>
    /// 多语言管理
    /// </summary>
    public class MulLang
    {
        /// <summary>
        /// Field initializers run before the constructor body, so langs and languageItems already
        /// exist here; entry i takes its Key from langs[i], and an index past the last key would
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private MulLang()
        {
            languageItems.Add(new Language { Key = langs[0], Dec = "中文", Image = "cn.png", Name = "中文" });
            languageItems.Add(new Language { Key = langs[1], Dec = "英语", Image = "us.png", Name = "English" });
            languageItems.Add(new Language { Key = langs[2], Dec = "德语", Image = "de.png", Name = "Deutsch" });
            languageItems.Add(new Language { Key = langs[3], Dec = "阿拉伯语", Image = "sa.png", Name = "العربية" });
            languageItems.Add(new Language { Key = langs[4], Dec = "波斯语", Image = "ir.png", Name = "فارسی" });
            languageItems.Add(new Language { Key = langs[5], Dec = "俄语", Image = "ru.png", Name = "русский" });
            languageItems.Add(new Language { Key = langs[6], Dec = "法语", Image = "fr.png", Name = "Le français" });
            languageItems.Add(new Language { Key = langs[7], Dec = "韩语", Image = "kr.png", Name = "한국어" });
            languageItems.Add(new Language { Key = langs[8], Dec = "葡萄牙语", Image = "pt.png", Name = "Português" });
            languageItems.Add(new Language { Key = langs[9], Dec = "日语", Image = "jp.png", Name = "日本語" });
            languageItems.Add(new Language { Key = langs[10], Dec = "泰语", Image = "th.png", Name = "ไทย" });
            languageItems.Add(new Language { Key = langs[11], Dec = "土耳其", Image = "tr.png", Name = "Türkiye" });
            languageItems.Add(new Language { Key = langs[12], Dec = "西班牙语", Image = "es.png", Name = "Español" });
            languageItems.Add(new Language { Key = langs[13], Dec = "意大利", Image = "it.png", Name = "Italia" });
            languageItems.Add(new Language { Key = langs[14], Dec = "越南语", Image = "vn.png", Name = "Tiếng việt" });
        }

        /// <summary>
        /// The CLR runs LazyHolder's type initializer once, so every caller gets the same MulLang
        /// and the list is built a single time.
        /// </summary>
        public static MulLang Instance { get { return LazyHolder.Instance; } }


        /// <summary>
        /// Filled in langs order, so languageItems[i].Key equals langs[i].
        /// </summary>
        public List<Language> languageItems = new List<Language>();


        List<string> langs = new List<string> { "zh-CN", "en-US", "de-DE", "ar-SA", "fa-IR", "ru-RU", "fr-FR", "ko-KR", "pt-PT", "ja-JP", "th-TH", "tr-TR", "es-ES", "it-IT", "vi-VN" };

        /// <summary>
        /// 语言
        /// </summary>
        public class Language
        {
            public string Key { get; set; }
            public string Dec { get; set; }
            public string Image { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Hashes on Key only, in line with Equals, so sets and dictionaries see same-key
            /// languages as one entry.
            /// </summary>
            public override int GetHashCode()
            {
                return Key.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (obj is Language a)
                {
                    // string.Compare is culture-sensitive and case-sensitive, so "zh-CN" and
                    // "zh-cn" differ, while two null keys compare as equal.
                    if (string.Compare(a.Key, Key) == 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    // Null and any non-Language object are never equal.
                    return false;
                }

            }
        }

        /// <summary>
        /// 线程安全初始化Instance
        /// </summary>
        private static class LazyHolder
        {
            internal static readonly MulLang Instance = new MulLang();
        }
    }
}
