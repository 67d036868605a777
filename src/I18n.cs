/*
 * Keeps one process-wide UI language and turns text keys into strings for it, using eight
 * hard-coded tables that the static constructor builds once. The language is either automatic or
 * fixed: in automatic mode, InitDefaultLanguage maps the operating system's UI culture to one of
 * the eight codes; otherwise SetLanguage fixes a code and raises OnLanguageChanged so listeners
 * can redraw. T looks a key up in the current table, then in the English table, then returns the
 * key itself. GetLanguageDisplayName and the parallel code and label arrays feed language pickers,
 * and the automatic entry's name follows the currently resolved language. All state is static and
 * shared by every caller.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

namespace LanveVan
{
    /// <summary>
    /// Being static, the type runs its static constructor once before any member is first used, and
    /// every caller in the process shares the tables and the selection it sets up. There is no
    /// instance to reset; after start-up, only InitDefaultLanguage and SetLanguage change the
    /// selection.
    /// </summary>
    public static class I18n
    {
        /// <summary>
        /// Entry 0 is the pseudo-code "auto"; the other eight are the concrete codes that key the
        /// tables in BuildDicts. They use underscores because InitDefaultLanguage rewrites culture
        /// names from hyphens to underscores before comparing. SetLanguage matches against this
        /// array ignoring case and then stores the array's own spelling, so currentLang keeps the
        /// exact case the table keys use. SupportedLangLabels shares this index order, so inserting
        /// or moving a code here means moving its label to the same index there.
        /// </summary>
        public static readonly string[] SupportedLanguages = { "auto", "en", "zh_CN", "zh_TW", "ja", "ko", "es", "de", "fr" };
        /// <summary>
        /// This is the same array instance as SupportedLanguages, not a copy, so both names always
        /// see the same nine elements. readonly only stops the field from being reassigned: writing
        /// an element through either name changes both, and also changes what SetLanguage accepts.
        /// </summary>
        public static readonly string[] SupportedLangCodes = SupportedLanguages;
        /// <summary>
        /// Each label belongs to the SupportedLanguages entry at the same index: index 0 pairs with
        /// "auto", index 1 with "en", and so on up to index 8 with "fr". Each language appears
        /// under its own name in its own script, matching what GetLanguageDisplayName returns for
        /// that code, so the picker reads the same whatever language is active. The auto label here
        /// stays in English; GetLanguageDisplayName localizes it instead through
        /// GetAutoLabelForCurrentLang.
        /// </summary>
        public static readonly string[] SupportedLangLabels = { "Auto (System)", "English", "简体中文", "繁體中文", "日本語", "한국어", "Español", "Deutsch", "Français" };

        /// <summary>
        /// True while the language follows the system culture. InitDefaultLanguage sets it back to
        /// true, and SetLanguage clears it only when a concrete code is chosen.
        /// CurrentSelectionCode reads it to report "auto" instead of the resolved code.
        /// </summary>
        private static bool isAutoMode = true;
        /// <summary>
        /// Always one of the eight concrete codes, never "auto". The static constructor replaces
        /// this initial value by calling InitDefaultLanguage, which assigns a code on every path,
        /// including the catch, so no caller outside the type ever reads the initializer's value.
        /// </summary>
        private static string currentLang = "zh_CN";
        /// <summary>
        /// Only SetLanguage raises this event. It runs synchronously on the calling thread, after
        /// both fields hold the new state, so handlers that call T or read CurrentLang already see
        /// the new language. Detection in the static constructor and direct calls to
        /// InitDefaultLanguage do not raise it. It fires even when the chosen code equals the
        /// current one, and if a handler throws, the exception leaves SetLanguage with the change
        /// already applied.
        /// </summary>
        public static event Action OnLanguageChanged;

        /// <summary>
        /// The runtime runs this once, before any static member is first used, so AllDicts is
        /// filled before the first T call. If building throws, type initialization fails and every
        /// later use of I18n throws TypeInitializationException. One way this happens: a table
        /// lists the same key twice, because collection initializers call Add, which rejects
        /// duplicates.
        /// </summary>
        static I18n()
        {
            // The tables come first so that nothing reachable from outside can see AllDicts still
            // null.
            AllDicts = BuildDicts();
            // No event is raised here, and none could reach anyone: subscribing to
            // OnLanguageChanged is itself a use of the type, so it runs this constructor before
            // the handler is added.
            InitDefaultLanguage();
        }

        /// <summary>
        /// The resolved language used for lookups. In automatic mode it is the code detected from
        /// the system, so it is never "auto" itself.
        /// </summary>
        public static string CurrentLang { get { return currentLang; } }
        /// <summary>
        /// Gives the value for preselecting an entry of SupportedLanguages in a picker: "auto"
        /// while following the system, otherwise the stored code. For example, it returns "ja"
        /// after SetLanguage("JA"), because SetLanguage stores the array's spelling rather than the
        /// argument.
        /// </summary>
        public static string CurrentSelectionCode { get { return isAutoMode ? "auto" : currentLang; } }
        /// <summary>
        /// Lets callers tell a system-detected language from one the user fixed, even when both
        /// resolve to the same code.
        /// </summary>
        public static bool IsAutoMode { get { return isAutoMode; } }

        /// <summary>
        /// Gives the automatic entry's name in the currently resolved language, so the picker shows
        /// the auto option in the language the rest of the UI uses. Because currentLang is always
        /// one of the eight codes, the switch covers seven of them explicitly; en has no case and
        /// takes the default branch.
        /// </summary>
        private static string GetAutoLabelForCurrentLang()
        {
            // Compares the stored code with exact case, which works because both assignments to
            // currentLang use the canonical spelling from SupportedLanguages or from the literals
            // in InitDefaultLanguage.
            switch (currentLang)
            {
                case "zh_CN": return "Auto (系统默认)";
                case "zh_TW": return "Auto (系統預設)";
                case "ja": return "Auto (システム既定)";
                case "ko": return "Auto (시스템 기본)";
                case "es": return "Auto (Sistema)";
                case "de": return "Auto (System)";
                case "fr": return "Auto (Système)";
                // Reached for en; it yields the same text as the de case and as index 0 of
                // SupportedLangLabels.
                default: return "Auto (System)";
            }
        }

        /// <summary>
        /// Turns a code into the name to show for it, accepting a few more spellings than
        /// SetLanguage does. Null or empty counts as the automatic entry. The switch compares the
        /// trimmed code with exact case, while the fallbacks after it compare the untrimmed input
        /// ignoring case. Anything unrecognized comes back unchanged and untrimmed, so the method
        /// never returns null.
        /// </summary>
        public static string GetLanguageDisplayName(string langCode)
        {
            // Null or empty maps to the auto label before Trim could be called on null.
            // Whitespace-only input is not empty: it trims to "", matches nothing below, and the
            // original spaces are returned unchanged.
            if (string.IsNullOrEmpty(langCode)) return GetAutoLabelForCurrentLang();
            // Trimming applies only to the switch; the checks in the default branch and after it
            // still use langCode. So " ja " matches the "ja" case, but " AUTO " matches nothing
            // and is returned as given.
            string l = langCode.Trim();
            // Switch matching on strings is ordinal and case-sensitive, so only the nine exact
            // spellings from SupportedLanguages, after trimming, land on a case.
            switch (l)
            {
                // Exact-case match for the canonical pseudo-code; other casings of "auto" are
                // handled in the default branch.
                case "auto": return GetAutoLabelForCurrentLang();
                case "en": return "English";
                case "zh_CN": return "简体中文";
                case "zh_TW": return "繁體中文";
                case "ja": return "日本語";
                case "ko": return "한국어";
                case "es": return "Español";
                case "de": return "Deutsch";
                case "fr": return "Français";
                // Reached when the trimmed code is not one of the nine exact spellings, for
                // example "AUTO", "EN" or "zh-CN". Only the "auto" spelling is handled here:
                // "AUTO" gets the localized auto label, while "EN" or "Ja" skip every later check
                // and are returned as they are.
                default:
                    if (string.Equals(langCode, "auto", StringComparison.OrdinalIgnoreCase)) return GetAutoLabelForCurrentLang();
                    break;
            }
            // Accepts the hyphenated Chinese tags in any case, such as "zh-CN" or "ZH-TW", which
            // the underscore-based switch cannot match. "ZH_CN", with an underscore but the wrong
            // case, matches neither check and is returned unchanged. Only these two hyphenated
            // forms are mapped; "ja-JP" comes back as given.
            if (string.Equals(langCode, "zh-cn", StringComparison.OrdinalIgnoreCase)) return "简体中文";
            if (string.Equals(langCode, "zh-tw", StringComparison.OrdinalIgnoreCase)) return "繁體中文";
            // A code outside the list, such as "pt", is shown as its raw text rather than as an
            // empty label.
            return langCode;
        }

        /// <summary>
        /// Puts the class back into automatic mode and picks the resolved language from
        /// CultureInfo.CurrentUICulture, the UI culture of the calling thread. It does not raise
        /// OnLanguageChanged; SetLanguage("auto") calls it and then raises the event, so listeners
        /// are only told when the change goes through SetLanguage. isAutoMode is set before the
        /// try, so the class stays in automatic mode even if reading the culture fails, in which
        /// case the catch resolves to en.
        /// </summary>
        public static void InitDefaultLanguage()
        {
            isAutoMode = true;
            try
            {
                // Culture names use hyphens, for example "zh-TW" or "pt-BR". Rewriting them with
                // underscores lets the prefix tests below use the same spelling as the table
                // codes. The invariant culture's name is empty, so it matches no prefix and
                // resolves to en.
                string cul = CultureInfo.CurrentUICulture.Name.Replace("-", "_");
                // The Traditional Chinese regions are tested before the general "zh" prefix;
                // otherwise "zh_TW", "zh_HK" and "zh_MO" would all be caught by the zh test and
                // get Simplified Chinese. Other Chinese names, such as "zh_SG" or bare "zh",
                // resolve to zh_CN. For the remaining languages only the prefix counts, so "fr_CA"
                // gives fr and "es_MX" gives es, while anything unlisted, such as "pt_BR", gives
                // en.
                if (cul.StartsWith("zh_TW") || cul.StartsWith("zh_HK") || cul.StartsWith("zh_MO")) currentLang = "zh_TW";
                else if (cul.StartsWith("zh")) currentLang = "zh_CN";
                else if (cul.StartsWith("ja")) currentLang = "ja";
                else if (cul.StartsWith("ko")) currentLang = "ko";
                else if (cul.StartsWith("es")) currentLang = "es";
                else if (cul.StartsWith("de")) currentLang = "de";
                else if (cul.StartsWith("fr")) currentLang = "fr";
                else currentLang = "en";
            }
            catch { currentLang = "en"; }
        }

        /// <summary>
        /// Selects a language from a UI choice. "auto", in any case and with surrounding spaces,
        /// re-runs detection. Any other value must equal a SupportedLanguages entry ignoring case,
        /// and it is not trimmed. So "ZH_tw" selects zh_TW, but " en" or "zh-TW" match nothing and
        /// leave the state and listeners untouched. On a match or on "auto", the event is raised
        /// even if the language did not change.
        /// </summary>
        public static void SetLanguage(string langCode)
        {
            // Nothing changes and no event fires. A whitespace-only string is not empty, so it
            // continues, trims to "" for the auto test, and then fails every comparison in the
            // loop.
            if (string.IsNullOrEmpty(langCode)) return;
            // This test trims, unlike the loop below, so " Auto " still counts as the automatic
            // choice.
            if (string.Equals(langCode.Trim(), "auto", StringComparison.OrdinalIgnoreCase))
            {
                // Detection reads the UI culture again at this moment, so the resolved language
                // can differ from the one found at start-up. The event is raised whether or not it
                // did.
                InitDefaultLanguage();
                // Listeners are notified only after InitDefaultLanguage has stored both fields, so
                // they observe the detected language and automatic mode together.
                if (OnLanguageChanged != null) OnLanguageChanged();
                return;
            }
            // Entry 0 is "auto", but any input equal to it ignoring case has already returned
            // above, so only the eight concrete codes can match here. The loop stops at the first
            // match.
            for (int i = 0; i < SupportedLanguages.Length; i++)
            {
                // OrdinalIgnoreCase compares character by character without the current culture's
                // casing rules, so the match does not change with the system culture.
                if (string.Equals(SupportedLanguages[i], langCode, StringComparison.OrdinalIgnoreCase))
                {
                    // Automatic mode is left only on a valid code; an unknown code keeps whichever
                    // mode was active.
                    isAutoMode = false;
                    // Stores the array's spelling instead of langCode because AllDicts uses
                    // case-sensitive keys. Storing "ZH_TW" would make every T lookup miss the
                    // Traditional Chinese table and fall through to English.
                    currentLang = SupportedLanguages[i];
                    // Raised after both fields are updated, so a handler that calls
                    // CurrentSelectionCode or T sees the finished state.
                    if (OnLanguageChanged != null) OnLanguageChanged();
                    return;
                }
            }
        }

        /// <summary>
        /// Looks a key up in three steps: the current language's table, then the English table,
        /// then the key itself. So the result is never null for a non-null key, and a missing
        /// translation shows English or, failing that, the raw key; for example, T("no_such_key")
        /// returns "no_such_key". Keys are compared with exact case. A null key throws
        /// ArgumentNullException from the dictionary instead of falling back. Placeholders such as
        /// {0} in keys ending in _fmt come back unformatted.
        /// </summary>
        public static string T(string key)
        {
            Dictionary<string, string> dict;
            // currentLang is only ever assigned one of the eight table codes, so this lookup finds
            // a table. If a code were added to SupportedLanguages without a table in BuildDicts,
            // selecting it would still work here, with every text coming from the English
            // fallback.
            if (AllDicts.TryGetValue(currentLang, out dict))
            {
                string val;
                // A key present in the current table wins, even if the English table has a
                // different text for it.
                if (dict.TryGetValue(key, out val)) return val;
            }
            // English is the fallback source, so a key added only to the English table shows
            // English in every language until its translations are added. When the current
            // language is already en, this repeats the first lookup and gives the same answer.
            Dictionary<string, string> enDict;
            if (AllDicts.TryGetValue("en", out enDict))
            {
                string val2;
                // Hit only when the key is missing from the current table but present in the
                // English one.
                if (enDict.TryGetValue(key, out val2)) return val2;
            }
            // A missing entry shows on screen as its identifier instead of as blank text, which
            // makes untranslated keys easy to spot.
            return key;
        }

        /// <summary>
        /// Maps a language code to its key-to-text table, with the default case-sensitive string
        /// comparer at both levels. It is assigned once in the static constructor; readonly stops
        /// the field from being reassigned, not the tables from being edited. It is declared below
        /// the constructor but has no initializer, so its position does not affect when it is set.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> AllDicts;

        /// <summary>
        /// Builds a fresh map with one table per concrete code in SupportedLanguages. "auto" gets
        /// no table because it never becomes currentLang. The tables group entries by UI area:
        /// badges, power and hotkey hints, promotional texts, pin and zoom, render engine, frame,
        /// reading guide, seven skins numbered 0 to 6, activation and edition texts, tray menu,
        /// welcome and trial screens, referral screen, and license and referral messages. Texts
        /// whose keys end in _fmt carry a {0} placeholder, and the tier descriptions contain \n
        /// line breaks.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> BuildDicts()
        {
            // The outer dictionary is filled with the indexer, so listing the same language code
            // twice silently keeps the later table. By contrast, a repeated key inside one table's
            // initializer throws when the type is initialized.
            var r = new Dictionary<string, Dictionary<string, string>>();

            // Simplified Chinese table, used when currentLang is zh_CN, including for a system
            // culture such as zh_SG. Its prefix-style entries, such as ref_err_failed_prefix, end
            // in a full-width colon with no trailing space. Keys missing here are looked up in the
            // English table by T.
            r["zh_CN"] = new Dictionary<string, string> {
                { "badge_trial", "试用" }, { "badge_trial_fmt", "试用 {0}h" }, { "badge_expired", "试用已结束" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "关闭高清阅读" }, { "power_off", "开启高清阅读" }, { "hotkey_esc_hint", "Alt+Z 启停 / ESC 退出" }, { "btn_refer_friend", "★ 一键推荐给好友 (免费升 Ultra)" },
                { "btn_exit_system", "退出本阅读系统" },
                { "footer_custom_banner", "欢迎定制专属你的高清阅读系统（支持更高倍率与个性化定制）" },
                { "promo_card_title", "★ 欢迎定制专属高清阅读系统" },
                { "promo_card_sub", "支持更高倍率与企业/个人个性化定制" },
                { "promo_card_download", "➤ 官网免费下载与购买：magnifier-app.example" },
                { "promo_card_email", "✉ 定制与合作：help@magnifier-app.example" },
                { "promo_email_copied", "✓ 已复制邮箱：help@magnifier-app.example" },
                { "pin_on", "已固定边框 (滚轮缩放)" }, { "pin_off", "固定边框 + 滚轮缩放" }, { "zoom_label", "倍率" }, { "wheel_zoom_hint", "滚轮直接缩放" },
                { "sec_engine", "光学画质引擎" }, { "engine_crisp", "高清原彩" }, { "engine_pixel", "光学锐度" }, { "engine_ink", "浓墨加深" }, { "ink_depth_label", "浓墨深度" },
                { "sec_frame", "镜框形状" }, { "frame_square", "标准方框" }, { "frame_circle", "经典圆框" },
                { "sec_guide", "导读辅助" }, { "guide_off", "标尺:关" }, { "guide_amber", "荧光尺" }, { "guide_spot", "聚光灯" }, { "anchor_br", "鼠右下" }, { "anchor_center", "鼠居中" },
                { "sec_skin", "边框皮肤主题" }, { "skin_0", "深空灰 / 曜石黑" }, { "skin_1", "纯净白" }, { "skin_2", "琥珀亮黄" }, { "skin_3", "科技电光蓝" }, { "skin_4", "护眼森林绿" }, { "skin_5", "极客暗夜紫" }, { "skin_6", "暖阳珊瑚红" },
                { "btn_activate", "激活正版授权 / 升级 Ultra" }, { "btn_activate_now", "立即激活绑定本机" }, { "btn_buy_online", "前往官网获取授权" }, { "btn_close", "关闭" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "操作指南" }, { "hw_id_label", "硬件指纹" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "此功能为 Ultra 高级版专属（1.2x-10x、浓墨加深、固定滚轮、圆框、7色皮肤）。升级 Ultra 或推荐好友购买即可免费将您的版本升级至 Ultra！" },
                { "act_win_title", "ClearRead Zoom Desktop · 版本对比与正版激活" }, { "act_expired_banner", "24 小时满血免费试用已到期 — 请激活正版授权继续使用" },
                { "act_subtitle", "先试后买 · 严格限 1 码 1 机硬件绑定 · 100% 本地隐私零上传" }, { "legal_win_title", "Legal & Privacy（法律合规与隐私声明）" },
                { "tier_std_title", "Standard 基础版 $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x 无极光学放大\n• 高清原彩 & 光学锐度引擎\n• 标准方框 + 2 款基础皮肤" },
                { "tier_ult_title", "Ultra 高级版 $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x 极限清晰放大\n• 浓墨加深 + 固定框滚轮缩放\n• 经典光学圆框全面解锁" },
                { "tier_bdl_title", "Bundle 全家桶 $34.90" }, { "tier_bdl_desc", "• 一码解锁全生态双端：" },
                { "tray_autostart", "开机自动启动" }, { "tray_exit", "退出程序" }, { "tray_expand", "展开 ClearRead 仪表盘" }, { "tray_collapse", "收起为 110×110 Clear/Read 图标" }, { "tray_lang_menu", "❖ 语言 / Language (Auto + 8)" },
                { "welcome_title", "欢迎使用全局高清辅助阅读系统" }, { "welcome_subtitle", "欢迎定制专属于你的高清阅读系统" }, { "welcome_guide_fmt", "{0} 秒后自动收起至右上角 Clear/Read 图标  ↗" }, { "welcome_click_hint", "单击卡片立即进入" },
                { "trial_welcome_title", "已为您开启 24 小时全功能免费试用" }, { "trial_welcome_body", "实际效果远比介绍惊艳，请珍惜这 24 小时亲自体验" }, { "trial_welcome_countdown_fmt", "{0} 秒后自动收起至右上角 Clear/Read 图标 ↗（点击进入）" }, { "trial_welcome_hover_paused", "鼠标悬停已暂停倒计时 · 移开继续 / 点击立即进入" },
                { "ref_win_title", "★ 推荐给好友 · 免费升级您的版本至 Ultra" }, { "ref_pitch_text", "嘿！我发现了一个超轻量的电脑桌面全局神器叫 ClearRead Zoom (PC版)——免安装单文件、几乎不占任何电脑资源，100% 纯本地运行严格保护隐私（绝不追踪或上传数据），能把电脑任何软件、PDF 和图片里的微缩文字最高 10 倍光学放大，还自带浓墨加深和防眩光阅读标尺。打开就送 24 小时全功能免费试用，不用注册也不用绑卡，试了完全不亏、不装白不装！点这里可以直接下载安装：https://magnifier-app.example/#install （也可以先在官网看演示：https://magnifier-app.example ）" }, { "ref_copy_btn", "一键复制推荐语发给好友" }, { "ref_copied_btn", "✓ 已复制推荐语到剪贴板！快发给好友吧" }, { "ref_rule_title", "【仅推荐人单方免费升级至 Ultra 高级版说明】" }, { "ref_rule_desc", "好友通过您的推荐购买任意正版后，仅为您（推荐人）免费升级至 Ultra 高级版：输入您的 Standard 激活码 + 好友新购激活码即可升级（直省 $10，10x / 浓墨可调深度 / 圆框永久解锁）！" }, { "ref_open_act_btn", "去输入您的激活码 + 好友新购码升级 ->" }, { "ref_custom_aff_note", "如需专属系统定制或分销合作（Affiliate），请联系官网与官方邮箱：help@magnifier-app.example" },
                { "act_header_title", "正版激活与升级兑换" }, { "act_label_license", "正版激活码（支持 CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-）：" }, { "act_label_redeem", "兑换码 / 好友新购码（用于仅为您免费升级 Ultra）：" },
                { "act_default_hint", "请输入上方正版激活码或兑换码，点击下方按钮立即激活。" }, { "act_btn_activate_big", "立即激活" }, { "act_footer_site_link", "前往官网查看版本详情与购买 ->" },
                { "lic_err_empty", "请输入正版激活码。" }, { "lic_err_blacklisted", "该激活码已被永久封禁，无法激活。" }, { "lic_err_format", "激活码格式无效（应以 CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT- 开头）。" },
                { "lic_err_signature", "激活码签名校验失败，请检查是否输入有误。" }, { "lic_err_expired_fmt", "该激活码已于 {0} 到期。" }, { "lic_err_device_mismatch", "激活失败：该激活码已绑定其他电脑（严格限 1 码 1 机）！" }, { "lic_err_revoked", "激活失败：该激活码因退款或违规已被吊销。" },
                { "lic_ok_ultra", "★ Ultra 高级版已成功激活并绑定本机！全部 10x、可调浓墨加深、固定滚轮与圆框已解锁。" }, { "lic_ok_standard", "✓ Standard 基础版已成功激活并绑定本机硬件指纹！" },
                { "ref_err_need_both", "请完整填写您的 Standard 激活码与好友新购激活码。" }, { "ref_err_same_key", "不能使用同一枚激活码自荐升级。" }, { "ref_err_std_invalid", "推荐人激活码无效（需为已生效的 Standard 基础版激活码）。" },
                { "ref_err_friend_invalid", "好友激活码格式或签名校验失败，请确认好友输入的是正版激活码。" }, { "ref_ok_ultra_fmt", "★ 推荐验真成功！已仅为您本人签发并自动激活终身 Ultra 高级版：{0}" }, { "ref_err_failed_prefix", "推荐升级失败：" }, { "ref_err_failed", "推荐升级校验未通过，请稍后重试。" }
            };

            // Traditional Chinese table, chosen for zh_TW, zh_HK and zh_MO system cultures and for
            // an explicit zh_TW selection. A key left out of it falls back to English, not to
            // Simplified Chinese, because T only consults the current table and en.
            r["zh_TW"] = new Dictionary<string, string> {
                { "badge_trial", "試用" }, { "badge_trial_fmt", "試用 {0}h" }, { "badge_expired", "試用已結束" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "關閉高清閱讀" }, { "power_off", "開啟高清閱讀" }, { "hotkey_esc_hint", "Alt+Z 啟停 / ESC 退出" }, { "btn_refer_friend", "★ 一鍵推薦給好友 (免費升 Ultra)" },
                { "btn_exit_system", "退出本閱讀系統" },
                { "footer_custom_banner", "歡迎客製專屬於你的高清閱讀系統（支援更高倍率與個人化客製）" },
                { "promo_card_title", "★ 歡迎客製專屬高清閱讀系統" },
                { "promo_card_sub", "支援更高倍率與企業/個人個人化客製" },
                { "promo_card_download", "➤ 官網免費下載與購買：magnifier-app.example" },
                { "promo_card_email", "✉ 客製與合作：help@magnifier-app.example" },
                { "promo_email_copied", "✓ 已複製信箱：help@magnifier-app.example" },
                { "pin_on", "已固定邊框 (滾輪縮放)" }, { "pin_off", "固定邊框 + 滾輪縮放" }, { "zoom_label", "倍率" }, { "wheel_zoom_hint", "滾輪直接縮放" },
                { "sec_engine", "光學畫質引擎" }, { "engine_crisp", "高清原彩" }, { "engine_pixel", "光學銳度" }, { "engine_ink", "濃墨加深" }, { "ink_depth_label", "濃墨深度" },
                { "sec_frame", "鏡框形狀" }, { "frame_square", "標準方框" }, { "frame_circle", "經典圓框" },
                { "sec_guide", "導讀輔助" }, { "guide_off", "標尺:關" }, { "guide_amber", "螢光尺" }, { "guide_spot", "聚光燈" }, { "anchor_br", "鼠右下" }, { "anchor_center", "鼠居中" },
                { "sec_skin", "邊框皮膚主題" }, { "skin_0", "深空灰 / 曜石黑" }, { "skin_1", "純淨白" }, { "skin_2", "琥珀亮黃" }, { "skin_3", "科技電光藍" }, { "skin_4", "護眼森林綠" }, { "skin_5", "極客暗夜紫" }, { "skin_6", "暖陽珊瑚紅" },
                { "btn_activate", "啟用正版授權 / 升級 Ultra" }, { "btn_activate_now", "立即啟用綁定本機" }, { "btn_buy_online", "前往官網購買授權" }, { "btn_close", "關閉" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "操作指南" }, { "hw_id_label", "硬體指紋" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "此功能為 Ultra 高級版專屬（1.2x-10x、濃墨加深、固定滾輪、圓框、7色皮膚）。升級 Ultra 或推薦好友購買即可免費將您的版本升級至 Ultra！" },
                { "act_win_title", "ClearRead Zoom Desktop · 版本對比與正版啟用" }, { "act_expired_banner", "24 小時完整免費試用已到期 — 請啟用正版授權繼續使用" },
                { "act_subtitle", "先試後買 · 嚴格限 1 碼 1 機硬體綁定 · 100% 本地隱私零上傳" }, { "legal_win_title", "Legal & Privacy（法律合規與隱私聲明）" },
                { "tier_std_title", "Standard 基礎版 $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x 無極光學放大\n• 高清原彩 & 光學銳度引擎\n• 標準方框 + 2 款基礎皮膚" },
                { "tier_ult_title", "Ultra 高級版 $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x 極限清晰放大\n• 濃墨加深 + 固定框滾輪縮放\n• 經典光學圓框全面解鎖" },
                { "tier_bdl_title", "Bundle 全家桶 $34.90" }, { "tier_bdl_desc", "• 一碼解鎖全生態雙端：" },
                { "tray_autostart", "開機自動啟動" }, { "tray_exit", "結束程式" }, { "tray_expand", "展開 ClearRead 儀表板" }, { "tray_collapse", "收起為 110×110 Clear/Read 圖示" }, { "tray_lang_menu", "❖ 語言 / Language (Auto + 8)" },
                { "welcome_title", "歡迎使用全域高清輔助閱讀系統" }, { "welcome_subtitle", "歡迎客製專屬於你的高清閱讀系統" }, { "welcome_guide_fmt", "{0} 秒後自動收起至右上角 Clear/Read 圖示  ↗" }, { "welcome_click_hint", "單擊卡片立即進入" },
                { "trial_welcome_title", "已為您開啟 24 小時全功能免費試用" }, { "trial_welcome_body", "實際效果遠比介紹驚豔，請珍惜這 24 小時親自體驗" }, { "trial_welcome_countdown_fmt", "{0} 秒後自動收起至右上角 Clear/Read 圖示 ↗（點擊進入）" }, { "trial_welcome_hover_paused", "滑鼠懸停已暫停倒數 · 移開繼續 / 點擊立即進入" },
                { "ref_win_title", "★ 推薦給好友 · 免費升級您的版本至 Ultra" }, { "ref_pitch_text", "嘿！我發現了一個超輕量的電腦桌面全域神器叫 ClearRead Zoom (PC版)——免安裝單文件、幾乎不佔任何電腦資源，100% 純本地執行嚴格保護隱私（絕不追蹤或上傳資料），能把電腦任何軟體、PDF 與圖片裡的微縮文字最高 10 倍光學放大，還內建濃墨加深和防眩光閱讀標尺。打開就送 24 小時全功能免費試用，免註冊免綁卡，試了完全不虧、不裝白不裝！點這裡直接下載安裝：https://magnifier-app.example/#install （也可先於官網看演示：https://magnifier-app.example ）" }, { "ref_copy_btn", "一鍵複製推薦語發給好友" }, { "ref_copied_btn", "✓ 已複製推薦語到剪貼簿！快分享給好友吧" }, { "ref_rule_title", "【僅推薦人單方免費升級至 Ultra 高級版說明】" }, { "ref_rule_desc", "好友購買任意正版後，僅為您（推薦人）免費升級至 Ultra 高級版：輸入您的 Standard 啟用碼 + 好友新購啟用碼即可免費升級終身 Ultra（全功能 10x 與可調濃墨加深永久解鎖）！" }, { "ref_open_act_btn", "前往輸入您的啟用碼 + 好友新購碼升級 ->" }, { "ref_custom_aff_note", "如需專屬系統客製或分銷合作（Affiliate），請聯繫官網與官方信箱：help@magnifier-app.example" },
                { "act_header_title", "正版啟用與升級兌換" }, { "act_label_license", "正版啟用碼（支援 CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-）：" }, { "act_label_redeem", "兌換碼 / 好友新購碼（僅供為您免費升級 Ultra）：" },
                { "act_default_hint", "請輸入上方正版啟用碼或兌換碼，點擊下方按鈕立即啟用。" }, { "act_btn_activate_big", "立即啟用" }, { "act_footer_site_link", "前往官網查看版本詳情與購買 ->" },
                { "lic_err_empty", "請輸入正版啟用碼。" }, { "lic_err_blacklisted", "此啟用碼已被永久封鎖，無法啟用。" }, { "lic_err_format", "啟用碼格式無效（應以 CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT- 開頭）。" },
                { "lic_err_signature", "啟用碼簽章驗證失敗，請確認是否輸入錯誤。" }, { "lic_err_expired_fmt", "此啟用碼已於 {0} 到期。" }, { "lic_err_device_mismatch", "啟用失敗：此啟用碼已綁定其他電腦（嚴格限 1 碼 1 機）！" }, { "lic_err_revoked", "啟用失敗：此啟用碼因退款或違規已被撤銷。" },
                { "lic_ok_ultra", "★ Ultra 高級版已成功啟用並綁定本機！全部 10x、濃墨深度與圓框已解鎖。" }, { "lic_ok_standard", "✓ Standard 基礎版已成功啟用並綁定本機硬體指紋！" },
                { "ref_err_need_both", "請完整填寫您的 Standard 啟用碼與好友新購啟用碼。" }, { "ref_err_same_key", "不可使用同一組啟用碼自薦升級。" }, { "ref_err_std_invalid", "推薦人啟用碼無效（需為已生效的 Standard 基礎版啟用碼）。" },
                { "ref_err_friend_invalid", "好友啟用碼格式或簽章驗證失敗，請確認輸入的是正版啟用碼。" }, { "ref_ok_ultra_fmt", "★ 推薦驗真成功！已僅為您本人簽發並自動啟用終身 Ultra 高級版：{0}" }, { "ref_err_failed_prefix", "推薦升級失敗：" }, { "ref_err_failed", "推薦升級驗證未通過，請稍後再試。" }
            };

            // English table. T also consults it as the fallback for every other language, and
            // InitDefaultLanguage picks it when the system culture matches none of the other
            // prefixes or cannot be read. Add a key here before using it, since a key missing from
            // both this table and the current one shows up as the raw key.
            r["en"] = new Dictionary<string, string> {
                { "badge_trial", "Trial" }, { "badge_trial_fmt", "Trial {0}h" }, { "badge_expired", "Expired" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "Stop ClearRead" }, { "power_off", "Start ClearRead" }, { "hotkey_esc_hint", "Alt+Z Toggle / ESC Exit" }, { "btn_refer_friend", "★ Refer a Friend (Free Ultra)" },
                { "btn_exit_system", "Exit ClearRead System" },
                { "footer_custom_banner", "Custom HD reading systems available (higher zoom & tailored features)" },
                { "promo_card_title", "★ Custom HD Reading Systems" },
                { "promo_card_sub", "Higher zoom & bespoke team/personal features" },
                { "promo_card_download", "➤ Download & Buy: magnifier-app.example" },
                { "promo_card_email", "✉ Inquiries: help@magnifier-app.example" },
                { "promo_email_copied", "✓ Copied: help@magnifier-app.example" },
                { "pin_on", "Frame Pinned (Wheel Zoom)" }, { "pin_off", "Pin Frame + Wheel Zoom" }, { "zoom_label", "Zoom" }, { "wheel_zoom_hint", "Wheel Zoom Active" },
                { "sec_engine", "Optical Render Engine" }, { "engine_crisp", "Crisp HD" }, { "engine_pixel", "Sharp Px" }, { "engine_ink", "Ink Bold" }, { "ink_depth_label", "Ink Depth" },
                { "sec_frame", "Lens Frame" }, { "frame_square", "Square" }, { "frame_circle", "Circle" },
                { "sec_guide", "Guide" }, { "guide_off", "Guide:Off" }, { "guide_amber", "Amber" }, { "guide_spot", "Spotlight" }, { "anchor_br", "Offset BR" }, { "anchor_center", "Center" },
                { "sec_skin", "Border Theme Skins" }, { "skin_0", "Obsidian Gray" }, { "skin_1", "Pure White" }, { "skin_2", "Amber Gold" }, { "skin_3", "Electric Blue" }, { "skin_4", "Forest Green" }, { "skin_5", "Cyber Purple" }, { "skin_6", "Warm Coral" },
                { "btn_activate", "Activate License / Upgrade Ultra" }, { "btn_activate_now", "Activate This PC" }, { "btn_buy_online", "Purchase Online" }, { "btn_close", "Close" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "User Guide" }, { "hw_id_label", "HW ID" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Ultra Exclusive (1.2x-10x, Ink Bold, Pin+Wheel Zoom, Round Loupe & 7 Skins). Upgrade to Ultra or refer a friend purchase to upgrade your license for free!" },
                { "act_win_title", "ClearRead Zoom Desktop · Edition Comparison & Activation" }, { "act_expired_banner", "Your 24-Hour Full Trial Has Ended — Activate to Continue" },
                { "act_subtitle", "Try First · Strict 1-Key = 1-PC Hardware Lock · 100% Local Privacy" }, { "legal_win_title", "Legal & Privacy Compliance" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x Smooth Optical Zoom\n• Crisp HD & Sharp Pixel Engines\n• Square Frame + 2 Core Skins" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x Extreme Clarity\n• Ink Bold + Pin & Wheel Zoom\n• Round Loupe Unlocked" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• One Key for Desktop + Chrome:" },
                { "tray_autostart", "Launch on Startup" }, { "tray_exit", "Exit" }, { "tray_expand", "Open ClearRead Dashboard" }, { "tray_collapse", "Minimize to Clear/Read Orb" }, { "tray_lang_menu", "❖ Language (Auto + 8)" },
                { "welcome_title", "Welcome to Global HD Assisted Reading System" }, { "welcome_subtitle", "Welcome to Customize Your Exclusive HD Reading System" }, { "welcome_guide_fmt", "Minimizing to top-right Clear/Read orb in {0}s  ↗" }, { "welcome_click_hint", "Click card to start now" },
                { "trial_welcome_title", "24-Hour Full-Feature Free Trial Is Active" }, { "trial_welcome_body", "Actual optical clarity is far more stunning than any description—enjoy these 24 hours firsthand!" }, { "trial_welcome_countdown_fmt", "Minimizing to top-right Clear/Read orb in {0}s ↗ (Click to enter)" }, { "trial_welcome_hover_paused", "Paused while hovering · Move cursor out or click to enter" },
                { "ref_win_title", "★ Refer a Friend · Upgrade Your License to Ultra for Free" }, { "ref_pitch_text", "Hey! I found an ultra-lightweight Windows tool called ClearRead Zoom PC — zero-install portable app, uses virtually zero system resources, and runs 100% locally for strict privacy (never tracks data). It magnifies tiny text and images across any app or PDF up to 10x with Ink-Bold enhancement and an anti-glare reading ruler. It gives you a 24-hour full-feature free trial instantly — no signup or credit card needed! Direct download: https://magnifier-app.example/#install (Live demo: https://magnifier-app.example )" }, { "ref_copy_btn", "Copy Recommendation to Clipboard" }, { "ref_copied_btn", "✓ Copied! Share it with your friend now" }, { "ref_rule_title", "[Referrer-Only Free Upgrade to Lifetime Ultra]" }, { "ref_rule_desc", "When your friend purchases any paid edition via your referral, ONLY YOUR (the referrer's) license is upgraded to lifetime Ultra for free—enter your Standard key + your friend's new key!" }, { "ref_open_act_btn", "Enter Your Key + Friend's Key to Upgrade ->" }, { "ref_custom_aff_note", "For tailored custom reading systems or Affiliate partnerships, contact our website & email: help@magnifier-app.example" },
                { "act_header_title", "License Activation & Redeem" }, { "act_label_license", "License Key (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-):" }, { "act_label_redeem", "Redeem / Friend's New Key (Upgrades YOUR License to Ultra):" },
                { "act_default_hint", "Enter your key or code above and click Activate Now." }, { "act_btn_activate_big", "Activate Now" }, { "act_footer_site_link", "Visit Official Website for Plans & Purchase ->" },
                { "lic_err_empty", "Please enter a valid license key." }, { "lic_err_blacklisted", "This license key has been permanently blacklisted." }, { "lic_err_format", "Invalid key format (must start with CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-)." },
                { "lic_err_signature", "License key signature check failed. Please verify for typos." }, { "lic_err_expired_fmt", "This license key expired on {0}." }, { "lic_err_device_mismatch", "Activation failed: key is already bound to another PC (strictly 1-Key = 1-PC)!" }, { "lic_err_revoked", "Activation failed: key revoked due to refund or policy violation." },
                { "lic_ok_ultra", "★ Ultra Edition activated & bound to this PC! 10x zoom, adjustable Ink Bold & round lens unlocked." }, { "lic_ok_standard", "✓ Standard Edition activated & bound to this PC's hardware ID!" },
                { "ref_err_need_both", "Please enter both your Standard key and your friend's newly purchased key." }, { "ref_err_same_key", "Cannot use the exact same key to self-refer." }, { "ref_err_std_invalid", "Referrer key is invalid (must be a valid Standard Edition key)." },
                { "ref_err_friend_invalid", "Friend's license key failed format or signature check." }, { "ref_ok_ultra_fmt", "★ Referral verified! YOUR license has been upgraded to lifetime Ultra: {0}" }, { "ref_err_failed_prefix", "Referral upgrade failed: " }, { "ref_err_failed", "Referral upgrade check failed. Please try again shortly." }
            };

            // Japanese table, selected for ja-prefixed system cultures such as ja_JP or by
            // SetLanguage("ja"). The {0} placeholders in its _fmt entries sit inside the sentence,
            // with the seconds before the rest of the phrase, so the number must be inserted by
            // formatting, not appended to the end of the text.
            r["ja"] = new Dictionary<string, string> {
                { "badge_trial", "試用" }, { "badge_trial_fmt", "試用 {0}h" }, { "badge_expired", "期間終了" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "ClearRead 停止" }, { "power_off", "ClearRead 開始" }, { "hotkey_esc_hint", "Alt+Z 切替 / ESC 終了" }, { "btn_refer_friend", "★ 友達紹介 (無料Ultra昇格)" },
                { "btn_exit_system", "システムを終了" },
                { "footer_custom_banner", "専用HD閲覧システムのカスタマイズに対応（超高倍率・個別最適化可）" },
                { "promo_card_title", "★ 専用HD閲覧システムの構築" },
                { "promo_card_sub", "超高倍率や企業・個人の個別最適化に対応" },
                { "promo_card_download", "➤ 無料DL・購入：magnifier-app.example" },
                { "promo_card_email", "✉ 開発・提携：help@magnifier-app.example" },
                { "promo_email_copied", "✓ コピー済：help@magnifier-app.example" },
                { "pin_on", "枠固定中 (ホイール拡大)" }, { "pin_off", "枠固定 + ホイール拡大" }, { "zoom_label", "倍率" }, { "wheel_zoom_hint", "ホイール拡大" },
                { "sec_engine", "光学画質エンジン" }, { "engine_crisp", "高画質HD" }, { "engine_pixel", "光学精細" }, { "engine_ink", "濃墨強調" }, { "ink_depth_label", "濃墨深さ" },
                { "sec_frame", "フレーム" }, { "frame_square", "四角枠" }, { "frame_circle", "丸型枠" },
                { "sec_guide", "ガイド" }, { "guide_off", "ガイド:切" }, { "guide_amber", "蛍光尺" }, { "guide_spot", "スポット" }, { "anchor_br", "右下追従" }, { "anchor_center", "中央追従" },
                { "sec_skin", "枠テーマスキン" }, { "skin_0", "黒曜石グレー" }, { "skin_1", "ピュアホワイト" }, { "skin_2", "アンバーゴールド" }, { "skin_3", "エレクトリックブルー" }, { "skin_4", "フォレストグリーン" }, { "skin_5", "サイバーパープル" }, { "skin_6", "ウォームコーラル" },
                { "btn_activate", "ライセンス認証 / Ultra 昇格" }, { "btn_activate_now", "このPCで認証" }, { "btn_buy_online", "公式サイトで購入" }, { "btn_close", "閉じる" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "操作ガイド" }, { "hw_id_label", "端末ID" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Ultra版限定機能（10倍ズーム・濃墨強調・位置固定ホイール拡大・丸型・7色スキン）。Ultra購入または友達紹介でご自身の版を無料昇格できます！" },
                { "act_win_title", "ClearRead Zoom Desktop · エディション比較と認証" }, { "act_expired_banner", "24時間無料トライアルが終了しました — 認証して続行" },
                { "act_subtitle", "1ライセンス1PC厳格ロック · 100%ローカル処理で完全プライバシー保護" }, { "legal_win_title", "Legal & Privacy（法的事項・プライバシー）" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x 光学ズーム\n• 高画質HD & 光学精細モード\n• 四角枠 + 基本2色スキン" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x 超高倍率ズーム\n• 濃墨強調 + 固定ホイール拡大\n• クラシック丸型ルーペ解放" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• Desktop版 + Chrome版セット：" },
                { "tray_autostart", "Windows起動時に自動実行" }, { "tray_exit", "終了" }, { "tray_expand", "ダッシュボードを開く" }, { "tray_collapse", "Clear/Read アイコンへ格納" }, { "tray_lang_menu", "❖ 言語 / Language (Auto + 8)" },
                { "welcome_title", "グローバル高精細閲覧支援システムへようこそ" }, { "welcome_subtitle", "あなた専用の高精細閲覧システムをカスタマイズしましょう" }, { "welcome_guide_fmt", "{0} 秒後に右上の Clear/Read アイコンへ収納されます  ↗" }, { "welcome_click_hint", "クリックしてすぐ開始" },
                { "trial_welcome_title", "24時間フル機能無料トライアルを開始しました" }, { "trial_welcome_body", "実際の見え方は説明以上に鮮明です。ぜひこの24時間で全機能をお試しください。" }, { "trial_welcome_countdown_fmt", "{0} 秒後に右上の Clear/Read アイコンへ収納 ↗（クリックで開始）" }, { "trial_welcome_hover_paused", "カーソル停止中は一時停止中 · 離すかクリックで開始" },
                { "ref_win_title", "★ 友達紹介であなたの版を無料 Ultra 昇格" }, { "ref_pitch_text", "超軽量のWindowsデスクトップ神ツール「ClearRead Zoom PC版」を見つけました！インストール不要の単一ファイルでPC負荷ほぼゼロ、100％ローカル動作でプライバシー完全保護（データ追跡・送信なし）。あらゆるソフト・PDF・画像の小さい文字を最大10倍光学拡大し、濃墨強調＆防眩ルーラーも搭載。起動だけで24時間全機能無料お試し（登録やカード不要）！今すぐ入手：https://magnifier-app.example/#install （公式サイト：https://magnifier-app.example ）" }, { "ref_copy_btn", "紹介メッセージをコピーして友達に送る" }, { "ref_copied_btn", "✓ コピーしました！友達に共有しましょう" }, { "ref_rule_title", "【紹介者ご本人限定の無料 Ultra アップグレード】" }, { "ref_rule_desc", "お友達が任意の有料版をご購入後、紹介者（あなた）の Standard 版のみを無料で永久 Ultra へ昇格します！ご自身のキー＋お友達の新規キーをご入力ください。" }, { "ref_open_act_btn", "あなたのキー＋友達のキーで無料昇格 ->" }, { "ref_custom_aff_note", "専用システム開発・カスタマイズやアフィリエイト提携のご相談：help@magnifier-app.example" },
                { "act_header_title", "ライセンス認証 & アップグレード" }, { "act_label_license", "ライセンスキー (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-)：" }, { "act_label_redeem", "引き換え / 友達の新規キー (あなたの版のみUltra昇格)：" },
                { "act_default_hint", "キーまたはコードを入力し、下の認証ボタンを押してください。" }, { "act_btn_activate_big", "今すぐ認証する" }, { "act_footer_site_link", "公式サイトでプラン詳細と購入を見る ->" },
                { "lic_err_empty", "ライセンスキーを入力してください。" }, { "lic_err_blacklisted", "このライセンスキーは無効化されています。" }, { "lic_err_format", "キー形式が不正です（CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT- で開始）。" },
                { "lic_err_signature", "署名チェックに失敗しました。入力ミスがないか確認してください。" }, { "lic_err_expired_fmt", "このライセンスキーは {0} に期限切れとなりました。" }, { "lic_err_device_mismatch", "認証失敗：このキーは別のPCに既に紐付けられています（1キー1PC制限）。" }, { "lic_err_revoked", "認証失敗：返金または規約違反により失効しています。" },
                { "lic_ok_ultra", "★ Ultra 版の認証に成功しました！10倍ズーム・濃墨調整・丸枠が解放されました。" }, { "lic_ok_standard", "✓ Standard 版の認証および端末登録が完了しました！" },
                { "ref_err_need_both", "ご自身の Standard キーとお友達の新規キーの両方を入力してください。" }, { "ref_err_same_key", "同一のキーで自己紹介アップグレードはできません。" }, { "ref_err_std_invalid", "紹介者のキーが無効です（有効な Standard キーが必要です）。" },
                { "ref_err_friend_invalid", "お友達のキーの形式または署名が一致しません。" }, { "ref_ok_ultra_fmt", "★ 紹介確認完了！あなたのライセンスを永久 Ultra 版へ昇格しました：{0}" }, { "ref_err_failed_prefix", "昇格エラー：" }, { "ref_err_failed", "紹介アップグレード検証に失敗しました。時間をおいてお試しください。" }
            };

            // Korean table, chosen for ko-prefixed system cultures such as ko_KR. Its
            // welcome_guide_fmt and trial_welcome_countdown_fmt put {0} directly against the unit
            // for seconds with no space between them, so the inserted value becomes part of that
            // word.
            r["ko"] = new Dictionary<string, string> {
                { "badge_trial", "체험" }, { "badge_trial_fmt", "체험 {0}h" }, { "badge_expired", "만료됨" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "ClearRead 끄기" }, { "power_off", "ClearRead 켜기" }, { "hotkey_esc_hint", "Alt+Z 전환 / ESC 종료" }, { "btn_refer_friend", "★ 친구 추천 (무료 Ultra)" },
                { "btn_exit_system", "읽기 시스템 종료" },
                { "footer_custom_banner", "맞춤형 HD 읽기 시스템 제작 지원 (초고배율 및 개인화 커스텀)" },
                { "promo_card_title", "★ 맞춤형 HD 읽기 시스템 제작" },
                { "promo_card_sub", "초고배율 및 기업·개인 맞춤형 기능 지원" },
                { "promo_card_download", "➤ 무료 다운로드·구매: magnifier-app.example" },
                { "promo_card_email", "✉ 맞춤·제휴: help@magnifier-app.example" },
                { "promo_email_copied", "✓ 복사됨: help@magnifier-app.example" },
                { "pin_on", "프레임 고정됨 (휠 줌)" }, { "pin_off", "프레임 고정 + 휠 줌" }, { "zoom_label", "배율" }, { "wheel_zoom_hint", "휠 줌 활성" },
                { "sec_engine", "광학 화질 엔진" }, { "engine_crisp", "선명 HD" }, { "engine_pixel", "광학샤프" }, { "engine_ink", "진한잉크" }, { "ink_depth_label", "잉크 농도" },
                { "sec_frame", "창 모양" }, { "frame_square", "사각틀" }, { "frame_circle", "원형틀" },
                { "sec_guide", "가이드" }, { "guide_off", "가이드:끔" }, { "guide_amber", "형광바" }, { "guide_spot", "스포트" }, { "anchor_br", "우측하단" }, { "anchor_center", "중앙추적" },
                { "sec_skin", "테두리 스킨 테마" }, { "skin_0", "옵시디언 그레이" }, { "skin_1", "퓨어 화이트" }, { "skin_2", "앰버 골드" }, { "skin_3", "일렉트릭 블루" }, { "skin_4", "포레스트 그린" }, { "skin_5", "사이버 퍼플" }, { "skin_6", "웜 코랄" },
                { "btn_activate", "라이선스 인증 / Ultra 업그레이드" }, { "btn_activate_now", "이 PC에 인증" }, { "btn_buy_online", "공식 홈페이지 구매" }, { "btn_close", "닫기" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "사용 안내" }, { "hw_id_label", "하드웨어 ID" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Ultra 전용 기능입니다(10x 배율, 진한 잉크, 고정 휠 줌, 원형 렌즈, 7종 스킨). Ultra 업그레이드 또는 친구 추천 구매 시 본인 버전을 무료로 업그레이드할 수 있습니다!" },
                { "act_win_title", "ClearRead Zoom Desktop · 버전 비교 및 정품 인증" }, { "act_expired_banner", "24시간 무료 체험이 종료되었습니다 — 계속하려면 인증하세요" },
                { "act_subtitle", "1키 1PC 하드웨어 귀속 · 100% 로컬 처리 및 개인정보 보호" }, { "legal_win_title", "Legal & Privacy (법적 고지 및 개인정보 처리방침)" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x 선명한 확대\n• 선명 HD & 광학 샤프 엔진\n• 사각 프레임 + 기본 스킨 2종" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x 초고배율 확대\n• 진한 잉크 + 고정 휠 줌\n• 클래식 원형 돋보기 잠금 해제" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• Windows + Chrome 통합 키:" },
                { "tray_autostart", "Windows 시작 시 자동 실행" }, { "tray_exit", "종료" }, { "tray_expand", "대시보드 열기" }, { "tray_collapse", "Clear/Read 아이콘으로 접기" }, { "tray_lang_menu", "❖ 언어 / Language (Auto + 8)" },
                { "welcome_title", "글로벌 HD 보조 읽기 시스템에 오신 것을 환영합니다" }, { "welcome_subtitle", "나만의 맞춤형 HD 읽기 시스템을 설정해 보세요" }, { "welcome_guide_fmt", "{0}초 후 우측 상단 Clear/Read 아이콘으로 이동합니다  ↗" }, { "welcome_click_hint", "카드를 클릭하면 바로 시작합니다" },
                { "trial_welcome_title", "24시간 모든 기능 무료 체험이 시작되었습니다" }, { "trial_welcome_body", "실제 화질은 설명보다 훨씬 선명합니다. 24시간 동안 직접 체험해 보세요!" }, { "trial_welcome_countdown_fmt", "{0}초 후 우측 상단 Clear/Read로 축소 ↗ (클릭 시 시작)" }, { "trial_welcome_hover_paused", "마우스 올림: 카운트다운 일시정지 · 이동/클릭 시 계속" },
                { "ref_win_title", "★ 친구 추천 · 내 라이선스 무료 Ultra 업그레이드" }, { "ref_pitch_text", "정말 가벼운 Windows 데스크톱 꿀템 ClearRead Zoom (PC버전)을 추천합니다! 무설치 단일 파일로 PC 자원을 거의 쓰지 않으며 100% 로컬 동작으로 프라이버시를 완벽 보호(추적·업로드 없음)합니다. 어떤 앱·PDF·이미지의 작은 글씨도 최대 10배 광학 확대하며 진한 잉크 강조와 눈부심 방지 자를 제공합니다. 가입이나 카드 없이 24시간 전 기능 무료 체험! 바로 받기: https://magnifier-app.example/#install (데모 보기: https://magnifier-app.example )" }, { "ref_copy_btn", "추천 문구 복사해서 친구에게 보내기" }, { "ref_copied_btn", "✓ 클립보드에 복사되었습니다! 지금 공유하세요" }, { "ref_rule_title", "[추천인 본인 한정 평생 Ultra 무료 업그레이드]" }, { "ref_rule_desc", "친구가 정품을 구매하면 추천인(본인)의 버전만 무료로 평생 Ultra로 업그레이드됩니다! 본인의 Standard 키 + 친구의 신규 키를 입력하세요." }, { "ref_open_act_btn", "내 키 + 친구 키 입력해 무료 Ultra 승급 ->" }, { "ref_custom_aff_note", "전용 시스템 맞춤 제작 및 제휴(Affiliate) 문의: help@magnifier-app.example" },
                { "act_header_title", "정품 인증 및 업그레이드" }, { "act_label_license", "정품 인증 키 (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-):" }, { "act_label_redeem", "교환 / 친구 신규 키 (본인 버전 무료 Ultra 승급용):" },
                { "act_default_hint", "위 입력란에 키 또는 코드를 입력하고 아래 버튼을 누르세요." }, { "act_btn_activate_big", "지금 인증하기" }, { "act_footer_site_link", "공식 홈페이지에서 버전 상세 및 구매 보기 ->" },
                { "lic_err_empty", "정품 인증 키를 입력해 주세요." }, { "lic_err_blacklisted", "영구 차단된 인증 키입니다." }, { "lic_err_format", "키 형식이 올바르지 않습니다(CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-)." },
                { "lic_err_signature", "키 서명 검증에 실패했습니다. 오타가 없는지 확인해 주세요." }, { "lic_err_expired_fmt", "이 키는 {0}에 만료되었습니다." }, { "lic_err_device_mismatch", "인증 실패: 이미 다른 PC에 등록된 키입니다(1키 1PC 제한)." }, { "lic_err_revoked", "인증 실패: 환불 또는 정책 위반으로 해지된 키입니다." },
                { "lic_ok_ultra", "★ Ultra 등급 인증 완료! 10배 줌, 진한 잉크 깊이 조절 및 원형 프레임이 잠금 해제되었습니다." }, { "lic_ok_standard", "✓ Standard 에디션 인증 및 하드웨어 귀속이 완료되었습니다!" },
                { "ref_err_need_both", "본인의 Standard 키와 친구의 신규 구매 키를 모두 입력하세요." }, { "ref_err_same_key", "동일한 키로 본인 추천 업그레이드를 할 수 없습니다." }, { "ref_err_std_invalid", "추천인 키가 유효하지 않습니다(유효한 Standard 키 필요)." },
                { "ref_err_friend_invalid", "친구의 키 형식 또는 서명 검증에 실패했습니다." }, { "ref_ok_ultra_fmt", "★ 추천 확인 완료! 본인 라이선스가 평생 Ultra 등급으로 승급되었습니다: {0}" }, { "ref_err_failed_prefix", "업그레이드 실패: " }, { "ref_err_failed", "추천 업그레이드 검증에 실패했습니다. 잠시 후 다시 시도하세요." }
            };

            // Spanish table, chosen for es-prefixed cultures such as es_ES or es_MX. Some values,
            // such as ref_err_failed_prefix, end with a trailing space so that text appended after
            // them stays separated. That space is part of the entry and should be kept when
            // editing.
            r["es"] = new Dictionary<string, string> {
                { "badge_trial", "Prueba" }, { "badge_trial_fmt", "Prueba {0}h" }, { "badge_expired", "Expirado" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "Detener ClearRead" }, { "power_off", "Iniciar ClearRead" }, { "hotkey_esc_hint", "Alt+Z Alternar / ESC Salir" }, { "btn_refer_friend", "★ Recomendar (Ultra Gratis)" },
                { "btn_exit_system", "Salir del Sistema" },
                { "footer_custom_banner", "Sistemas de lectura HD a medida (mayor zoom y personalización)" },
                { "promo_card_title", "★ Sistemas de Lectura a Medida" },
                { "promo_card_sub", "Mayor zoom y funciones para empresas o usuarios" },
                { "promo_card_download", "➤ Descargar y Comprar: magnifier-app.example" },
                { "promo_card_email", "✉ Contacto: help@magnifier-app.example" },
                { "promo_email_copied", "✓ Copiado: help@magnifier-app.example" },
                { "pin_on", "Marco Fijo (Zoom Rueda)" }, { "pin_off", "Fijar Marco + Zoom Rueda" }, { "zoom_label", "Zoom" }, { "wheel_zoom_hint", "Zoom con Rueda" },
                { "sec_engine", "Motor Óptico" }, { "engine_crisp", "HD Nítido" }, { "engine_pixel", "Píxel Puro" }, { "engine_ink", "Tinta Negra" }, { "ink_depth_label", "Intensidad" },
                { "sec_frame", "Forma" }, { "frame_square", "Cuadro" }, { "frame_circle", "Círculo" },
                { "sec_guide", "Guía" }, { "guide_off", "Guía:Off" }, { "guide_amber", "Ámbar" }, { "guide_spot", "Foco" }, { "anchor_br", "Inf. Der" }, { "anchor_center", "Centro" },
                { "sec_skin", "Temas de Borde" }, { "skin_0", "Gris Obsidiana" }, { "skin_1", "Blanco Puro" }, { "skin_2", "Oro Ámbar" }, { "skin_3", "Azul Eléctrico" }, { "skin_4", "Verde Bosque" }, { "skin_5", "Púrpura Cyber" }, { "skin_6", "Coral Cálido" },
                { "btn_activate", "Activar Licencia / Mejorar a Ultra" }, { "btn_activate_now", "Activar en este PC" }, { "btn_buy_online", "Comprar en Web" }, { "btn_close", "Cerrar" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "Guía" }, { "hw_id_label", "ID Hardware" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Exclusivo de Ultra (10x, Tinta Negra, Fijar+Rueda, Lupa Circular y 7 Temas). ¡Actualiza o recomienda a un amigo para subir tu licencia gratis!" },
                { "act_win_title", "ClearRead Zoom Desktop · Comparación y Activación" }, { "act_expired_banner", "Su prueba gratuita de 24 h ha expirado — Active para continuar" },
                { "act_subtitle", "1 Clave = 1 PC · 100% Privacidad Local sin Subida a la Nube" }, { "legal_win_title", "Legal & Privacy (Aviso Legal y Privacidad)" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• Zoom óptico suave 1.2x – 3.0x\n• Motores HD Nítido y Píxel Puro\n• Marco cuadrado + 2 temas base" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• Zoom extremo 1.2x – 10.0x\n• Tinta Negra + Fijar con Rueda\n• Lupa circular clásica incluida" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• Escritorio Windows + Chrome:" },
                { "tray_autostart", "Iniciar con Windows" }, { "tray_exit", "Salir" }, { "tray_expand", "Abrir Panel ClearRead" }, { "tray_collapse", "Minimizar a Lupa Clear/Read" }, { "tray_lang_menu", "❖ Idioma / Language (Auto + 8)" },
                { "welcome_title", "Bienvenido al Sistema Global de Lectura Asistida HD" }, { "welcome_subtitle", "Bienvenido a personalizar su sistema exclusivo de lectura HD" }, { "welcome_guide_fmt", "Se contraerá a Clear/Read arriba a la derecha en {0}s  ↗" }, { "welcome_click_hint", "Clic para comenzar ahora" },
                { "trial_welcome_title", "Prueba gratuita de 24 h con todo activado" }, { "trial_welcome_body", "El efecto real supera cualquier descripción: disfrute estas 24 horas probando todas las funciones." }, { "trial_welcome_countdown_fmt", "Se minimizará a Clear/Read en {0}s ↗ (Clic para iniciar)" }, { "trial_welcome_hover_paused", "Pausa al pasar el ratón · Mueva o haga clic para iniciar" },
                { "ref_win_title", "★ Recomendar · Sube Tu Licencia a Ultra Gratis" }, { "ref_pitch_text", "¡Descubrí una herramienta ultraligera para Windows llamada ClearRead Zoom PC! Es portátil sin instalación, casi no consume recursos y funciona 100% local protegiendo tu privacidad (sin rastreo ni subidas). Amplía texto diminuto en cualquier app, PDF o imagen hasta 10x con Tinta Negra y regla antirreflejos. ¡Prueba gratis completa de 24h sin registro ni tarjeta! Descarga directa: https://magnifier-app.example/#install (Demo en vivo: https://magnifier-app.example )" }, { "ref_copy_btn", "Copiar mensaje para enviar a un amigo" }, { "ref_copied_btn", "✓ ¡Copiado al portapapeles! Compártelo ahora" }, { "ref_rule_title", "[Mejora Gratuita a Ultra Solo para Quien Recomienda]" }, { "ref_rule_desc", "Tras la compra de tu amigo, SOLO TU licencia (recomendador) sube gratis a Ultra de por vida: introduce tu clave Standard + la nueva clave de tu amigo." }, { "ref_open_act_btn", "Introducir Tu Clave + la de Tu Amigo ->" }, { "ref_custom_aff_note", "Para sistemas a medida o afiliación (Affiliate), contáctanos en: help@magnifier-app.example" },
                { "act_header_title", "Activación y Canje de Licencia" }, { "act_label_license", "Clave de licencia (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-):" }, { "act_label_redeem", "Canje / Clave nueva del amigo (mejora SOLO tu licencia):" },
                { "act_default_hint", "Escribe tu clave arriba y pulsa Activar ahora." }, { "act_btn_activate_big", "Activar ahora" }, { "act_footer_site_link", "Ir al sitio oficial para ver planes y comprar ->" },
                { "lic_err_empty", "Introduce una clave de licencia." }, { "lic_err_blacklisted", "Esta clave ha sido bloqueada permanentemente." }, { "lic_err_format", "Formato inválido (debe empezar por CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-)." },
                { "lic_err_signature", "Error de firma en la clave. Revisa si hay errores al escribirla." }, { "lic_err_expired_fmt", "Esta clave expiró el {0}." }, { "lic_err_device_mismatch", "Error: esta clave ya está vinculada a otro PC (1 Clave = 1 PC)." }, { "lic_err_revoked", "Error: clave revocada por reembolso o infracción." },
                { "lic_ok_ultra", "★ ¡Edición Ultra activada! Zoom 10x, Tinta Negra ajustable y Lupa Circular desbloqueados." }, { "lic_ok_standard", "✓ ¡Edición Standard activada y vinculada a este PC!" },
                { "ref_err_need_both", "Introduce tanto tu clave Standard como la nueva clave de tu amigo." }, { "ref_err_same_key", "No puedes usar la misma clave para auto-recomendarte." }, { "ref_err_std_invalid", "Tu clave de recomendador no es válida (debe ser Standard activa)." },
                { "ref_err_friend_invalid", "La clave de tu amigo no superó la validación." }, { "ref_ok_ultra_fmt", "★ ¡Validado! SOLO tu licencia ha subido gratis a Ultra: {0}" }, { "ref_err_failed_prefix", "Error al subir a Ultra: " }, { "ref_err_failed", "No se pudo verificar el upgrade por recomendación. Inténtalo de nuevo." }
            };

            // German table, chosen for de-prefixed cultures such as de_DE, de_AT or de_CH. Its
            // entries are reached only through T, so each key must be spelled exactly as in the
            // English table; a misspelled key leaves the German text unused and shows the English
            // text instead.
            r["de"] = new Dictionary<string, string> {
                { "badge_trial", "Test" }, { "badge_trial_fmt", "Test {0}h" }, { "badge_expired", "Abgelaufen" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "ClearRead Stopp" }, { "power_off", "ClearRead Start" }, { "hotkey_esc_hint", "Alt+Z Ein/Aus / ESC Beenden" }, { "btn_refer_friend", "★ Freund werben (Gratis Ultra)" },
                { "btn_exit_system", "System beenden" },
                { "footer_custom_banner", "Maßgeschneiderte HD-Lesesysteme (höherer Zoom & Anpassung)" },
                { "promo_card_title", "★ Individuelle HD-Lesesysteme" },
                { "promo_card_sub", "Höherer Zoom & maßgeschneiderte Funktionen" },
                { "promo_card_download", "➤ Download & Kauf: magnifier-app.example" },
                { "promo_card_email", "✉ Kontakt: help@magnifier-app.example" },
                { "promo_email_copied", "✓ Kopiert: help@magnifier-app.example" },
                { "pin_on", "Rahmen Fixiert (Rad-Zoom)" }, { "pin_off", "Rahmen Fix + Rad-Zoom" }, { "zoom_label", "Zoom" }, { "wheel_zoom_hint", "Mausrad-Zoom" },
                { "sec_engine", "Optik-Engine" }, { "engine_crisp", "Klar HD" }, { "engine_pixel", "Pixel Pur" }, { "engine_ink", "Tinte Fett" }, { "ink_depth_label", "Tintenstärke" },
                { "sec_frame", "Form" }, { "frame_square", "Eckig" }, { "frame_circle", "Rund" },
                { "sec_guide", "Hilfe" }, { "guide_off", "Linie:Aus" }, { "guide_amber", "Bernstein" }, { "guide_spot", "Spot" }, { "anchor_br", "Unten R" }, { "anchor_center", "Mittig" },
                { "sec_skin", "Rahmen-Designs" }, { "skin_0", "Obsidian-Grau" }, { "skin_1", "Reinweiß" }, { "skin_2", "Bernsteingold" }, { "skin_3", "Elektroblau" }, { "skin_4", "Waldgrün" }, { "skin_5", "Cyber-Lila" }, { "skin_6", "Korallenrot" },
                { "btn_activate", "Lizenz aktivieren / Ultra-Upgrade" }, { "btn_activate_now", "Auf diesem PC aktivieren" }, { "btn_buy_online", "Online kaufen" }, { "btn_close", "Schließen" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "Anleitung" }, { "hw_id_label", "Hardware-ID" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Exklusiv für Ultra (10x, Tinte Fett, Pin+Mausrad, Rund-Lupe & 7 Designs). Jetzt upgraden oder Freund werben für Ihr gratis Ultra-Upgrade!" },
                { "act_win_title", "ClearRead Zoom Desktop · Editionen & Aktivierung" }, { "act_expired_banner", "Ihre 24-Stunden-Testphase ist beendet — Bitte aktivieren" },
                { "act_subtitle", "Strikte 1-Lizenz-1-PC Hardwarebindung · 100% Lokaler Datenschutz" }, { "legal_win_title", "Legal & Privacy (Rechtliches & Datenschutz)" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• 1.2x – 3.0x Stufenloser Zoom\n• Klar HD & Pixel Pur Engine\n• Rechteckrahmen + 2 Basis-Skins" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• 1.2x – 10.0x Extrem-Zoom\n• Tinte Fett + Pin & Mausrad-Zoom\n• Klassische Rund-Lupe inklusive" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• Windows Desktop + Chrome:" },
                { "tray_autostart", "Mit Windows starten" }, { "tray_exit", "Beenden" }, { "tray_expand", "ClearRead Dashboard öffnen" }, { "tray_collapse", "Als Clear/Read-Symbol minimieren" }, { "tray_lang_menu", "❖ Sprache / Language (Auto + 8)" },
                { "welcome_title", "Willkommen beim globalen HD-Lesehilfesystem" }, { "welcome_subtitle", "Gestalten Sie Ihr individuelles HD-Lesesystem" }, { "welcome_guide_fmt", "Minimiert sich in {0}s zu Clear/Read oben rechts  ↗" }, { "welcome_click_hint", "Klicken zum sofortigen Start" },
                { "trial_welcome_title", "Ihr 24-Stunden-Vollzugang ist jetzt aktiviert" }, { "trial_welcome_body", "Die echte Klarheit übertrifft jede Beschreibung – erleben Sie die 24 Std. selbst!" }, { "trial_welcome_countdown_fmt", "Minimiert in {0}s zu Clear/Read oben rechts ↗ (Klicken)" }, { "trial_welcome_hover_paused", "Countdown bei Mauskontakt pausiert · Klicken für Start" },
                { "ref_win_title", "★ Freund werben · Kostenloses Ultra-Upgrade für Sie" }, { "ref_pitch_text", "Tipp: Ich nutze jetzt ClearRead Zoom PC – eine ultraleichte Windows-App ohne Installation, die fast keine Systemressourcen verbraucht und zu 100 % lokal ohne Tracking arbeitet. Vergrößert winzige Schriften in jeder App, PDF & jedem Bild optisch bis 10x mit Tinte-Fett-Modus und Leselineal. Sofort 24 Std. gratis Volltest ohne Anmeldung oder Kreditkarte! Direkt-Download: https://magnifier-app.example/#install (Demo: https://magnifier-app.example )" }, { "ref_copy_btn", "Empfehlungstext kopieren & senden" }, { "ref_copied_btn", "✓ Kopiert! Jetzt an Freunde weiterleiten" }, { "ref_rule_title", "[Kostenloses Ultra-Upgrade Nur für den Empfehler]" }, { "ref_rule_desc", "Nach dem Kauf eines Freundes wird NUR IHRE Lizenz (Empfehler) kostenlos auf lebenslanges Ultra hochgestuft: Ihren Standard-Key + den neuen Key Ihres Freundes eingeben!" }, { "ref_open_act_btn", "Ihren Key + Freundes-Key eingeben ->" }, { "ref_custom_aff_note", "Für individuelle Lesesysteme oder Affiliate-Partnerschaften: help@magnifier-app.example" },
                { "act_header_title", "Lizenzaktivierung & Einlösung" }, { "act_label_license", "Lizenzschlüssel (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-):" }, { "act_label_redeem", "Einlöse- / Freundes-Key (Stuft NUR Ihre Lizenz hoch):" },
                { "act_default_hint", "Schlüssel oben eingeben und auf Jetzt aktivieren klicken." }, { "act_btn_activate_big", "Jetzt aktivieren" }, { "act_footer_site_link", "Zur offiziellen Website für Details & Kauf ->" },
                { "lic_err_empty", "Bitte geben Sie einen Lizenzschlüssel ein." }, { "lic_err_blacklisted", "Dieser Schlüssel wurde dauerhaft gesperrt." }, { "lic_err_format", "Ungültiges Format (muss mit CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT- beginnen)." },
                { "lic_err_signature", "Signaturprüfung fehlgeschlagen. Bitte Eingabe überprüfen." }, { "lic_err_expired_fmt", "Dieser Schlüssel ist am {0} abgelaufen." }, { "lic_err_device_mismatch", "Fehler: Schlüssel bereits an einen anderen PC gebunden (1 Lizenz = 1 PC)." }, { "lic_err_revoked", "Fehler: Schlüssel wegen Rückerstattung oder Verstoß widerrufen." },
                { "lic_ok_ultra", "★ Ultra-Edition aktiviert! 10x Zoom, Tinte-Stärke 1-5 & Rund-Lupe freigeschaltet." }, { "lic_ok_standard", "✓ Standard-Edition erfolgreich aktiviert & an diesen PC gebunden!" },
                { "ref_err_need_both", "Bitte Standard-Key und den neuen Key Ihres Freundes eingeben." }, { "ref_err_same_key", "Eigenempfehlung mit demselben Schlüssel nicht möglich." }, { "ref_err_std_invalid", "Ihr Empfehler-Key ist ungültig (gültiger Standard-Key erforderlich)." },
                { "ref_err_friend_invalid", "Schlüssel des Freundes konnte nicht verifiziert werden." }, { "ref_ok_ultra_fmt", "★ Geprüft! IHRE Lizenz wurde kostenlos auf Ultra hochgestuft: {0}" }, { "ref_err_failed_prefix", "Upgrade fehlgeschlagen: " }, { "ref_err_failed", "Empfehlungs-Prüfung fehlgeschlagen. Bitte später erneut versuchen." }
            };

            // French table, chosen for fr-prefixed cultures such as fr_FR or fr_CA. Following
            // French typography, entries put a space before colons and exclamation marks, so
            // ref_err_failed_prefix ends in a colon followed by a space. These spaces are part of
            // the strings and should be kept when editing.
            r["fr"] = new Dictionary<string, string> {
                { "badge_trial", "Essai" }, { "badge_trial_fmt", "Essai {0}h" }, { "badge_expired", "Expiré" }, { "badge_standard", "✦ Standard" }, { "badge_ultra", "✦ Ultra" },
                { "power_on", "Arrêter ClearRead" }, { "power_off", "Lancer ClearRead" }, { "hotkey_esc_hint", "Alt+Z Basculer / ESC Quitter" }, { "btn_refer_friend", "★ Parrainer (Ultra Gratuit)" },
                { "btn_exit_system", "Quitter le système" },
                { "footer_custom_banner", "Systèmes de lecture HD sur mesure (zoom supérieur & personnalisation)" },
                { "promo_card_title", "★ Systèmes HD Sur Mesure" },
                { "promo_card_sub", "Zoom étendu & options pro/perso dédiées" },
                { "promo_card_download", "➤ Télécharger & Acheter : magnifier-app.example" },
                { "promo_card_email", "✉ Contact : help@magnifier-app.example" },
                { "promo_email_copied", "✓ Copié : help@magnifier-app.example" },
                { "pin_on", "Cadre Fixé (Zoom Mol.)" }, { "pin_off", "Fixer Cadre + Zoom Mol." }, { "zoom_label", "Zoom" }, { "wheel_zoom_hint", "Zoom Molette" },
                { "sec_engine", "Moteur Optique" }, { "engine_crisp", "HD Net" }, { "engine_pixel", "Pixel Pur" }, { "engine_ink", "Encre +" }, { "ink_depth_label", "Intensité" },
                { "sec_frame", "Forme" }, { "frame_square", "Carré" }, { "frame_circle", "Ronde" },
                { "sec_guide", "Guide" }, { "guide_off", "Règle:Off" }, { "guide_amber", "Ambre" }, { "guide_spot", "Faisceau" }, { "anchor_br", "Bas-Dr." }, { "anchor_center", "Centré" },
                { "sec_skin", "Thèmes de Bordure" }, { "skin_0", "Gris Obsidienne" }, { "skin_1", "Blanc Pur" }, { "skin_2", "Or Ambré" }, { "skin_3", "Bleu Électrique" }, { "skin_4", "Vert Forêt" }, { "skin_5", "Violet Cyber" }, { "skin_6", "Corail Chaud" },
                { "btn_activate", "Activer la licence / Passer à Ultra" }, { "btn_activate_now", "Activer ce PC" }, { "btn_buy_online", "Acheter en ligne" }, { "btn_close", "Fermer" }, { "btn_legal", "ℹ Legal & Privacy" }, { "btn_manual", "Guide" }, { "hw_id_label", "ID Matériel" },
                { "trust_badge", "8-Language UI · 100% Local Privacy · Portable Zero-Install" },
                { "locked_ultra_msg", "Réservé à Ultra (10x, Encre Forte, Épingle+Molette, Loupe Ronde et 7 Thèmes). Passez à Ultra ou parrainez 1 ami pour passer votre licence à Ultra gratuitement !" },
                { "act_win_title", "ClearRead Zoom Desktop · Comparatif & Activation" }, { "act_expired_banner", "Votre essai complet de 24h est terminé — Activez pour continuer" },
                { "act_subtitle", "1 Clé = 1 PC strictement · 100% Confidentialité Locale" }, { "legal_win_title", "Legal & Privacy (Mentions Légales & Confidentialité)" },
                { "tier_std_title", "Standard $14.90" }, { "tier_std_desc", "• Zoom optique fluide 1.2x – 3.0x\n• Moteurs HD Net & Pixel Pur\n• Cadre carré + 2 thèmes de base" },
                { "tier_ult_title", "Ultra $24.90" }, { "tier_ult_desc", "• Zoom extrême 1.2x – 10.0x\n• Encre Forte + Épingle & Molette\n• Loupe ronde classique incluse" },
                { "tier_bdl_title", "Bundle $34.90" }, { "tier_bdl_desc", "• Clé unique Bureau + Chrome :" },
                { "tray_autostart", "Lancer au démarrage" }, { "tray_exit", "Quitter" }, { "tray_expand", "Ouvrir le panneau ClearRead" }, { "tray_collapse", "Réduire en icône Clear/Read" }, { "tray_lang_menu", "❖ Langue / Language (Auto + 8)" },
                { "welcome_title", "Bienvenue dans le système global de lecture assistée HD" }, { "welcome_subtitle", "Personnalisez votre système de lecture HD exclusif" }, { "welcome_guide_fmt", "Réduction vers Clear/Read en haut à droite dans {0}s  ↗" }, { "welcome_click_hint", "Cliquez pour démarrer maintenant" },
                { "trial_welcome_title", "Votre essai gratuit complet de 24 h est activé" }, { "trial_welcome_body", "La clarté réelle dépasse toute description : profitez pleinement de ces 24 heures." }, { "trial_welcome_countdown_fmt", "Réduction vers Clear/Read dans {0}s ↗ (Cliquer)" }, { "trial_welcome_hover_paused", "Compte à rebours en pause au survol · Cliquer pour entrer" },
                { "ref_win_title", "★ Parrainer un ami · Passez Votre Licence à Ultra Gratuitement" }, { "ref_pitch_text", "Astuce ! J'ai découvert un utilitaire Windows ultraléger appelé ClearRead Zoom PC : exécutable portable sans installation, ressources quasi nulles et 100 % local pour votre confidentialité (aucun suivi ni envoi de données). Agrandit les petits textes jusqu'à 10x avec Encre Forte et règle anti-reflet. Essai gratuit complet 24h immédiat sans inscription ni carte ! Télécharger : https://magnifier-app.example/#install (Démo : https://magnifier-app.example )" }, { "ref_copy_btn", "Copier le message pour l'envoyer à un ami" }, { "ref_copied_btn", "✓ Copié dans le presse-papiers !" }, { "ref_rule_title", "[Mise à niveau Ultra Gratuite Réservée au Parrain]" }, { "ref_rule_desc", "Après l'achat d'un ami, SEULE VOTRE licence (parrain) passe gratuitement à Ultra à vie : saisissez votre clé Standard + la nouvelle clé de votre ami !" }, { "ref_open_act_btn", "Saisir Votre Clé + Celle de Votre Ami ->" }, { "ref_custom_aff_note", "Développement sur mesure ou partenariat Affiliate : help@magnifier-app.example" },
                { "act_header_title", "Activation & Échange de Licence" }, { "act_label_license", "Clé de licence (CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-) :" }, { "act_label_redeem", "Code parrainage / clé ami (passe VOTRE licence en Ultra) :" },
                { "act_default_hint", "Saisissez votre clé ci-dessus puis cliquez sur Activer." }, { "act_btn_activate_big", "Activer maintenant" }, { "act_footer_site_link", "Voir les offres et acheter sur le site officiel ->" },
                { "lic_err_empty", "Veuillez saisir une clé de licence." }, { "lic_err_blacklisted", "Cette clé a été bloquée définitivement." }, { "lic_err_format", "Format invalide (doit commencer par CRZ-DESK-STD- / CRZ-DESK-ULT- / CRZ-ALL-ULT-)." },
                { "lic_err_signature", "Échec de vérification de signature. Vérifiez la saisie." }, { "lic_err_expired_fmt", "Cette clé a expiré le {0}." }, { "lic_err_device_mismatch", "Échec : clé déjà liée à un autre PC (1 Clé = 1 PC)." }, { "lic_err_revoked", "Échec : clé révoquée suite à un remboursement ou infraction." },
                { "lic_ok_ultra", "★ Édition Ultra activée ! Zoom 10x, Encre Forte réglable 1-5 et Loupe Ronde débloqués." }, { "lic_ok_standard", "✓ Édition Standard activée et liée à cet ordinateur !" },
                { "ref_err_need_both", "Veuillez saisir votre clé Standard et la nouvelle clé de votre ami." }, { "ref_err_same_key", "Impossible d'utiliser la même clé en autoparrainage." }, { "ref_err_std_invalid", "Votre clé de parrain est invalide (clé Standard active requise)." },
                { "ref_err_friend_invalid", "La clé de votre ami n'a pas passé la validation." }, { "ref_ok_ultra_fmt", "★ Parrainage validé ! VOTRE licence est passée à vie en Ultra : {0}" }, { "ref_err_failed_prefix", "Échec de la mise à niveau : " }, { "ref_err_failed", "Échec de validation. Veuillez réessayer plus tard." }
            };

            // The finished map holds eight tables, one for each concrete code in
            // SupportedLanguages. Only the static constructor calls this method, so the tables are
            // built once per process and edits to the texts take effect at the next start.
            return r;
        }
    }
}
