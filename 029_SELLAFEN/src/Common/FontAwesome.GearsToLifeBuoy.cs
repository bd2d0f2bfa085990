namespace SELLAFEN.Common
{
    /// <summary>
    /// 图标常量
    /// </summary>
    public partial class FontAwesome
    {
        /// <summary>
        /// 齿轮
        /// </summary>
        public static string FaGears
        {
            // Each property returns a one-character string whose code point is in the Unicode
            // Private Use Area. It has no standard meaning, so it shows the icon only where the
            // control's font family is set to the icon font. In any other font it appears as a
            // blank box or a fallback character. The getters hold no state and return a string
            // literal, so every call yields the same interned instance.
            get { return "\uf085"; }
        }

        /// <summary>
        /// 无性别
        /// </summary>
        public static string FaGenderless
        {
            get { return "\uf22d"; }
        }

        /// <summary>
        /// Get pocket
        /// </summary>
        public static string FaGetPocket
        {
            get { return "\uf265"; }
        }

        /// <summary>
        /// Gg
        /// </summary>
        public static string FaGg
        {
            get { return "\uf260"; }
        }

        /// <summary>
        /// 圆环
        /// </summary>
        public static string FaGgCircle
        {
            get { return "\uf261"; }
        }

        /// <summary>
        /// 礼物
        /// </summary>
        public static string FaGift
        {
            get { return "\uf06b"; }
        }

        /// <summary>
        /// Git
        /// </summary>
        public static string FaGit
        {
            get { return "\uf1d3"; }
        }

        /// <summary>
        /// Git方框
        /// </summary>
        public static string FaGitSquare
        {
            get { return "\uf1d2"; }
        }

        /// <summary>
        /// Github
        /// </summary>
        public static string FaGithub
        {
            get { return "\uf09b"; }
        }

        /// <summary>
        /// Github备用
        /// </summary>
        public static string FaGithubAlt
        {
            get { return "\uf113"; }
        }

        /// <summary>
        /// Github方框
        /// </summary>
        public static string FaGithubSquare
        {
            get { return "\uf092"; }
        }

        /// <summary>
        /// Gitlab
        /// </summary>
        public static string FaGitlab
        {
            get { return "\uf296"; }
        }

        /// <summary>
        /// 小费
        /// </summary>
        public static string FaGittip
        {
            // FaGittip and FaGratipay return the same code point, U+F184. If this value changes,
            // change FaGratipay too, or the two names will draw different icons.
            get { return "\uf184"; }
        }

        /// <summary>
        /// 玻璃杯
        /// </summary>
        public static string FaGlass
        {
            get { return "\uf000"; }
        }

        /// <summary>
        /// 滑动
        /// </summary>
        public static string FaGlide
        {
            get { return "\uf2a5"; }
        }

        /// <summary>
        /// 滑动 g
        /// </summary>
        public static string FaGlideG
        {
            get { return "\uf2a6"; }
        }

        /// <summary>
        /// 地球
        /// </summary>
        public static string FaGlobe
        {
            get { return "\uf0ac"; }
        }

        /// <summary>
        /// Google
        /// </summary>
        public static string FaGoogle
        {
            get { return "\uf1a0"; }
        }

        /// <summary>
        /// Google+
        /// </summary>
        public static string FaGooglePlus
        {
            get { return "\uf0d5"; }
        }

        /// <summary>
        /// Google+ 圆圈
        /// </summary>
        public static string FaGooglePlusCircle
        {
            // FaGooglePlusCircle and FaGooglePlusOfficial share U+F2B3. A view may use either
            // name, so both must stay equal to keep a single icon.
            get { return "\uf2b3"; }
        }

        /// <summary>
        /// Google+ 官方
        /// </summary>
        public static string FaGooglePlusOfficial
        {
            // Alias of FaGooglePlusCircle, with the same U+F2B3. This is a different code point
            // from FaGooglePlus (U+F0D5) and FaGooglePlusSquare (U+F0D4).
            get { return "\uf2b3"; }
        }

        /// <summary>
        /// Google+ 方框
        /// </summary>
        public static string FaGooglePlusSquare
        {
            get { return "\uf0d4"; }
        }

        /// <summary>
        /// Google Purse
        /// </summary>
        public static string FaGoogleWallet
        {
            get { return "\uf1ee"; }
        }

        /// <summary>
        /// 学士帽
        /// </summary>
        public static string FaGraduationCap
        {
            get { return "\uf19d"; }
        }

        /// <summary>
        /// 小费
        /// </summary>
        public static string FaGratipay
        {
            // Alias of FaGittip, with the same U+F184. Edit both together.
            get { return "\uf184"; }
        }

        /// <summary>
        /// Grav
        /// </summary>
        public static string FaGrav
        {
            get { return "\uf2d6"; }
        }

        /// <summary>
        /// 组
        /// </summary>
        public static string FaGroup
        {
            get { return "\uf0c0"; }
        }

        /// <summary>
        /// H方框
        /// </summary>
        public static string FaHSquare
        {
            get { return "\uf0fd"; }
        }

        /// <summary>
        /// Hacker新闻
        /// </summary>
        public static string FaHackerNews
        {
            get { return "\uf1d4"; }
        }

        /// <summary>
        /// 手抓 O
        /// </summary>
        public static string FaHandGrabO
        {
            // FaHandGrabO and FaHandRockO share U+F255. Either name draws the same glyph.
            get { return "\uf255"; }
        }

        /// <summary>
        /// 手蜥蜴 O
        /// </summary>
        public static string FaHandLizardO
        {
            get { return "\uf258"; }
        }

        /// <summary>
        /// 手下 O
        /// </summary>
        public static string FaHandODown
        {
            get { return "\uf0a7"; }
        }

        /// <summary>
        /// 左手 O
        /// </summary>
        public static string FaHandOLeft
        {
            get { return "\uf0a5"; }
        }

        /// <summary>
        /// 右手 O
        /// </summary>
        public static string FaHandORight
        {
            get { return "\uf0a4"; }
        }

        /// <summary>
        /// 手上 O
        /// </summary>
        public static string FaHandOUp
        {
            get { return "\uf0a6"; }
        }

        /// <summary>
        /// 手掌 O
        /// </summary>
        public static string FaHandPaperO
        {
            // FaHandPaperO and FaHandStopO share U+F256. Keep them equal when editing.
            get { return "\uf256"; }
        }

        /// <summary>
        /// 手和平 O
        /// </summary>
        public static string FaHandPeaceO
        {
            get { return "\uf25b"; }
        }

        /// <summary>
        /// 手指 O
        /// </summary>
        public static string FaHandPointerO
        {
            get { return "\uf25a"; }
        }

        /// <summary>
        /// 手石头 O
        /// </summary>
        public static string FaHandRockO
        {
            // Alias of FaHandGrabO, with the same U+F255.
            get { return "\uf255"; }
        }

        /// <summary>
        /// 手剪刀 O
        /// </summary>
        public static string FaHandScissorsO
        {
            get { return "\uf257"; }
        }

        /// <summary>
        /// 手斯波克 O
        /// </summary>
        public static string FaHandSpockO
        {
            get { return "\uf259"; }
        }

        /// <summary>
        /// 手停止 O
        /// </summary>
        public static string FaHandStopO
        {
            // Alias of FaHandPaperO, with the same U+F256.
            get { return "\uf256"; }
        }

        /// <summary>
        /// 握手 O
        /// </summary>
        public static string FaHandshakeO
        {
            get { return "\uf2b5"; }
        }

        /// <summary>
        /// 听力障碍
        /// </summary>
        public static string FaHardOfHearing
        {
            get { return "\uf002"; }
        }

        /// <summary>
        /// 标签
        /// </summary>
        public static string FaHashtag
        {
            get { return "\uf292"; }
        }

        /// <summary>
        /// Hdd O
        /// </summary>
        public static string FaHddO
        {
            get { return "\uf0a0"; }
        }

        /// <summary>
        /// Header
        /// </summary>
        public static string FaHeader
        {
            get { return "\uf1dc"; }
        }

        /// <summary>
        /// 耳机
        /// </summary>
        public static string FaHeadphones
        {
            get { return "\uf025"; }
        }

        /// <summary>
        /// 心形
        /// </summary>
        public static string FaHeart
        {
            get { return "\uf004"; }
        }

        /// <summary>
        /// 心形 O
        /// </summary>
        public static string FaHeartO
        {
            get { return "\uf08a"; }
        }

        /// <summary>
        /// 心跳
        /// </summary>
        public static string FaHeartBeat
        {
            get { return "\uf21e"; }
        }

        /// <summary>
        /// 历史
        /// </summary>
        public static string FaHistory
        {
            get { return "\uf1da"; }
        }

        /// <summary>
        /// 家园
        /// </summary>
        public static string FaHome
        {
            get { return "\uf015"; }
        }

        /// <summary>
        /// 医院 O
        /// </summary>
        public static string FaHospitalO
        {
            get { return "\uf0f8"; }
        }

        /// <summary>
        /// 酒店
        /// </summary>
        public static string FaHotel
        {
            get { return "\uf236"; }
        }

        /// <summary>
        /// 沙漏
        /// </summary>
        public static string FaHourglass
        {
            // FaHourglass (U+F254) and FaHourglassO (U+F250) each have their own code point. The
            // numbered hourglass states each share a value with a named alias.
            get { return "\uf254"; }
        }

        /// <summary>
        /// 沙漏 1
        /// </summary>
        public static string FaHourglass1
        {
            // FaHourglass1 and FaHourglassStart are both U+F251. The numbered properties run 1 =
            // U+F251, 2 = U+F252, 3 = U+F253, in step with Start, Half and End. Code that picks a
            // glyph by step number relies on this order.
            get { return "\uf251"; }
        }

        /// <summary>
        /// 沙漏 2
        /// </summary>
        public static string FaHourglass2
        {
            // FaHourglass2 and FaHourglassHalf are both U+F252.
            get { return "\uf252"; }
        }

        /// <summary>
        /// 沙漏 3
        /// </summary>
        public static string FaHourglass3
        {
            // FaHourglass3 and FaHourglassEnd are both U+F253. This is the last of the three
            // numbered states.
            get { return "\uf253"; }
        }

        /// <summary>
        /// 沙漏结束
        /// </summary>
        public static string FaHourglassEnd
        {
            // Alias of FaHourglass3, with the same U+F253.
            get { return "\uf253"; }
        }

        /// <summary>
        /// 沙漏一半
        /// </summary>
        public static string FaHourglassHalf
        {
            // Alias of FaHourglass2, with the same U+F252.
            get { return "\uf252"; }
        }

        /// <summary>
        /// 沙漏 O
        /// </summary>
        public static string FaHourglassO
        {
            get { return "\uf250"; }
        }

        /// <summary>
        /// 沙漏开始
        /// </summary>
        public static string FaHourglassStart
        {
            // Alias of FaHourglass1, with the same U+F251.
            get { return "\uf251"; }
        }

        /// <summary>
        /// 豪兹
        /// </summary>
        public static string FaHouzz
        {
            get { return "\uf27c"; }
        }

        /// <summary>
        /// HTML 5
        /// </summary>
        public static string FaHtml5
        {
            get { return "\uf13b"; }
        }

        /// <summary>
        /// I 型光标
        /// </summary>
        public static string FaICursor
        {
            get { return "\uf246"; }
        }

        /// <summary>
        /// ID徽章
        /// </summary>
        public static string FaIdBadge
        {
            get { return "\uf2c1"; }
        }

        /// <summary>
        /// ID卡
        /// </summary>
        public static string FaIdCard
        {
            get { return "\uf2c2"; }
        }

        /// <summary>
        /// ID卡 O
        /// </summary>
        public static string FaIdCardO
        {
            get { return "\uf2c3"; }
        }

        /// <summary>
        /// 以色列新谢克尔
        /// </summary>
        public static string FaIls
        {
            get { return "\uf20b"; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public static string FaImage
        {
            get { return "\uf03e"; }
        }

        /// <summary>
        /// IMDB
        /// </summary>
        public static string FaImdb
        {
            get { return "\uf2d8"; }
        }

        /// <summary>
        /// 收件箱
        /// </summary>
        public static string FaInbox
        {
            get { return "\uf01c"; }
        }

        /// <summary>
        /// 缩进
        /// </summary>
        public static string FaIndent
        {
            get { return "\uf03c"; }
        }

        /// <summary>
        /// 行业
        /// </summary>
        public static string FaIndustry
        {
            get { return "\uf275"; }
        }

        /// <summary>
        /// 信息
        /// </summary>
        public static string FaInfo
        {
            get { return "\uf129"; }
        }

        /// <summary>
        /// 信息圈
        /// </summary>
        public static string FaInfoCircle
        {
            get { return "\uf05a"; }
        }

        /// <summary>
        /// 印度卢比
        /// </summary>
        public static string FaInr
        {
            get { return "\uf156"; }
        }

        /// <summary>
        /// Instagram
        /// </summary>
        public static string FaInstagram
        {
            get { return "\uf16d"; }
        }

        /// <summary>
        /// 机构
        /// </summary>
        public static string FaInstitution
        {
            get { return "\uf19c"; }
        }

        /// <summary>
        /// Internet探险家
        /// </summary>
        public static string FaInternetExplorer
        {
            get { return "\uf26e"; }
        }

        /// <summary>
        /// 雌雄异体
        /// </summary>
        public static string FaIntersex
        {
            get { return "\uf224"; }
        }

        /// <summary>
        /// Ioxhost
        /// </summary>
        public static string FaIoxhost
        {
            get { return "\uf208"; }
        }

        /// <summary>
        /// 斜体
        /// </summary>
        public static string FaItalic
        {
            get { return "\uf033"; }
        }

        /// <summary>
        /// 乔木拉
        /// </summary>
        public static string FaJoomla
        {
            get { return "\uf1aa"; }
        }

        /// <summary>
        /// 日元
        /// </summary>
        public static string FaJpy
        {
            get { return "\uf157"; }
        }

        /// <summary>
        /// Jsfiddle
        /// </summary>
        public static string FaJsfiddle
        {
            get { return "\uf1cc"; }
        }

        /// <summary>
        /// 钥匙
        /// </summary>
        public static string FaKey
        {
            get { return "\uf084"; }
        }

        /// <summary>
        /// 键盘O
        /// </summary>
        public static string FaKeyboardO
        {
            get { return "\uf11c"; }
        }

        /// <summary>
        /// 韩元
        /// </summary>
        public static string FaKrw
        {
            get { return "\uf159"; }
        }

        /// <summary>
        /// 语言
        /// </summary>
        public static string FaLanguage
        {
            get { return "\uf1ab"; }
        }

        /// <summary>
        /// 笔记本电脑
        /// </summary>
        public static string FaLaptop
        {
            get { return "\uf109"; }
        }

        /// <summary>
        /// Lastfm
        /// </summary>
        public static string FaLastfm
        {
            get { return "\uf202"; }
        }

        /// <summary>
        /// Lastfm方格
        /// </summary>
        public static string FaLastfmSquare
        {
            get { return "\uf203"; }
        }

        /// <summary>
        /// 叶
        /// </summary>
        public static string FaLeaf
        {
            get { return "\uf06c"; }
        }

        /// <summary>
        /// Leanpub
        /// </summary>
        public static string FaLeanpub
        {
            get { return "\uf212"; }
        }

        /// <summary>
        /// 法律
        /// </summary>
        public static string FaLegal
        {
            get { return "\uf0e3"; }
        }

        /// <summary>
        /// 柠檬O
        /// </summary>
        public static string FaLemonO
        {
            get { return "\uf094"; }
        }

        /// <summary>
        /// 向下走
        /// </summary>
        public static string FaLevelDown
        {
            get { return "\uf149"; }
        }

        /// <summary>
        /// 向上走
        /// </summary>
        public static string FaLevelUp
        {
            get { return "\uf148"; }
        }

        /// <summary>
        /// 救生圈
        /// </summary>
        public static string FaLifeBouy
        {
            // FaLifeBouy and FaLifeBuoy differ only in spelling and return the same U+F1CD. Both
            // names are public, so removing either one breaks any caller that uses it.
            get { return "\uf1cd"; }
        }

        /// <summary>
        /// 救生圈
        /// </summary>
        public static string FaLifeBuoy
        {
            // Alias of FaLifeBouy, with the same U+F1CD.
            get { return "\uf1cd"; }
        }
    }
}
