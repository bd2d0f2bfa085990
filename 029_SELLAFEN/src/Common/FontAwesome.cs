namespace SELLAFEN.Common
{
    /// <summary>
    /// FontAwesome内容帮助类
    /// </summary>
    public partial class FontAwesome
    {
        /// <summary>
        /// 500px
        /// </summary>
        public static string Fa500px { get { return $"{(char)0xF26e}"; } }
        /// <summary>
        /// 地址薄
        /// </summary>
        public static string FaAddressBook { get { return $"{(char)0xF2B9}"; } }
        /// <summary>
        /// 地址薄
        /// </summary>
        public static string FaAddressBookO { get { return $"{(char)0xF2Ba}"; } }
        /// <summary>
        /// 地址名片
        /// </summary>
        public static string FaAddressCard { get { return $"{(char)0xF2Bb}"; } }
        /// <summary>
        /// 地址名片
        /// </summary>
        public static string FaAddressCardO { get { return $"{(char)0xF2Bc}"; } }
        /// <summary>
        /// 调整
        /// </summary> 
        public static string FaAdjust { get { return $"{(char)0xF042}"; } }
        /// <summary>
        /// Adn
        /// </summary> 
        public static string FaAdn { get { return $"{(char)0xF170}"; } }
        /// <summary>
        /// 居中对齐
        /// </summary> 
        public static string FaAlignCenter { get { return $"{(char)0xF037}"; } }
        /// <summary>
        /// 左右对齐
        /// </summary> 
        public static string FaAlignJustify { get { return $"{(char)0xF039}"; } }
        /// <summary>
        /// 左对齐
        /// </summary> 
        public static string FaAlignLeft { get { return $"{(char)0xF036}"; } }
        /// <summary>
        /// 右对齐
        /// </summary>
        public static string FaAlignRight { get { return $"{(char)0xF038}"; } }
        /// <summary>
        /// 亚马逊
        /// </summary>
        public static string FaAmazon { get { return $"{(char)0xF270}"; } }
        /// <summary>
        /// 救护车
        /// </summary>
        public static string FaAmbulance { get { return $"{(char)0xF0f9}"; } }
        /// <summary>
        /// 美国手语解释器
        /// </summary> 
        public static string FaAmericanSignLanguageInterpreting { get { return $"{(char)0xF2A3}"; } }

        /// <summary>
        /// 手语解释器
        /// </summary>
        public static string FaAslInterpreting { get { return $"{(char)0xF2A3}"; } }
        /// <summary>
        /// 助听系统
        /// </summary> 
        public static string FaAssistiveListeningSystems { get { return $"{(char)0xF2A2}"; } }
        /// <summary>
        /// 锚
        /// </summary> 
        public static string FaAnchor { get { return $"{(char)0xF13d}"; } }
        /// <summary>
        /// 安卓
        /// </summary>
        public static string FaAndroid { get { return $"{(char)0xF17b}"; } }
        /// <summary>
        /// 天使名单
        /// </summary> 
        public static string FaAngelList { get { return $"{(char)0xF209}"; } }
        /// <summary>
        /// 双箭头
        /// </summary> 
        public static string FaAngleDoubleDown { get { return $"{(char)0xF103}"; } }
        /// <summary>
        /// 双箭头
        /// </summary> 
        public static string FaAngleDoubleLeft { get { return $"{(char)0xF100}"; } }
        /// <summary>
        /// 双箭头
        /// </summary>
        public static string FaAngleDoubleRight { get { return $"{(char)0xF101}"; } }
        /// <summary>
        /// 双箭头
        /// </summary> 
        public static string FaAngleDoubleUp { get { return $"{(char)0xF102}"; } }
        /// <summary>
        /// 单箭头
        /// </summary> 
        public static string FaAngleDown { get { return $"{(char)0xF107}"; } }
        /// <summary>
        /// 单箭头
        /// </summary> 
        public static string FaAngleLeft { get { return $"{(char)0xF104}"; } }
        /// <summary>
        /// 单箭头
        /// </summary> 
        public static string FaAngleRight { get { return $"{(char)0xF105}"; } }
        /// <summary>
        /// 单箭头
        /// </summary> 
        public static string FaAngleUp { get { return $"{(char)0xF106}"; } }
        /// <summary>
        /// 苹果
        /// </summary>
        public static string FaApple { get { return $"{(char)0xF179}"; } }
        /// <summary>
        /// 存档
        /// </summary>
        public static string FaArchive { get { return $"{(char)0xF187}"; } }
        /// <summary>
        /// 区域图表
        /// </summary> 
        public static string FaAreaChart { get { return $"{(char)0xF1FE}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary> 
        public static string FaArrowCircleDown { get { return $"{(char)0xF0ab}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary> 
        public static string FaArrowCircleLeft { get { return $"{(char)0xF0a8}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary> 
        public static string FaArrowCircleODown { get { return $"{(char)0xF01a}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary> 
        public static string FaArrowCircleOLeft { get { return $"{(char)0xF190}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary>
        public static string FaArrowCircleORight { get { return $"{(char)0xF18e}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary>
        public static string FaArrowCircleOUp { get { return $"{(char)0xF01b}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary>
        public static string FaArrowCircleRight { get { return $"{(char)0xF0a9}"; } }
        /// <summary>
        /// 圆箭头
        /// </summary>
        public static string FaArrowCircleUp { get { return $"{(char)0xF0aa}"; } }
        /// <summary>
        /// 箭头
        /// </summary>
        public static string FaArrowDown { get { return $"{(char)0xF063}"; } }
        /// <summary>
        /// 箭头
        /// </summary>
        public static string FaArrowLeft { get { return $"{(char)0xF060}"; } }
        /// <summary>
        /// 箭头
        /// </summary>
        public static string FaArrowRight { get { return $"{(char)0xF061}"; } }
        /// <summary>
        /// 箭头
        /// </summary>
        public static string FaArrowUp { get { return $"{(char)0xF062}"; } }
        /// <summary>
        /// 箭头
        /// </summary> 
        public static string FaArrows { get { return $"{(char)0xF047}"; } }
        /// <summary>
        /// 箭头
        /// </summary> 
        public static string FaArrowsAlt { get { return $"{(char)0xF0b2}"; } }
        /// <summary>
        /// 箭头
        /// </summary> 
        public static string FaArrowsH { get { return $"{(char)0xF07e}"; } }
        /// <summary>
        /// 箭头
        /// </summary>
        public static string FaArrowsV { get { return $"{(char)0xF07d}"; } }
        /// <summary>
        /// *
        /// </summary> 
        public static string FaAsterisk { get { return $"{(char)0xF069}"; } }
        /// <summary>
        /// @
        /// </summary>
        public static string FaAt { get { return $"{(char)0xF1fa}"; } }
        /// <summary>
        /// 音频描述
        /// </summary>
        public static string FaAudioDescription { get { return $"{(char)0xF29e}"; } }
        /// <summary>
        /// 汽车
        /// </summary>
        public static string FaAutomobile { get { return $"{(char)0xF1b9}"; } }
        /// <summary>
        /// 后退
        /// </summary>
        public static string FaBackward { get { return $"{(char)0xF04a}"; } }
        /// <summary>
        /// 天平
        /// </summary> 
        public static string FaBalanceScale { get { return $"{(char)0xF24e}"; } }
        /// <summary>
        /// 禁止
        /// </summary>
        public static string FaBan { get { return $"{(char)0xF05e}"; } }
        /// <summary>
        /// Bandcamp
        /// </summary>
        public static string FaBandcamp { get { return $"{(char)0xF2d5}"; } }
        /// <summary>
        /// 银行
        /// </summary>
        public static string FaBank { get { return $"{(char)0xF19c}"; } }
        /// <summary>
        /// 柱形图
        /// </summary> 
        public static string FaBarChart { get { return $"{(char)0xF080}"; } }
        /// <summary>
        /// 柱形图
        /// </summary> 
        public static string FaBarChartO { get { return $"{(char)0xF080}"; } }
        /// <summary>
        /// 条形码
        /// </summary> 
        public static string FaBarcode { get { return $"{(char)0xF02a}"; } }
        /// <summary>
        /// 条
        /// </summary> 
        public static string FaBars { get { return $"{(char)0xF0c9}"; } }
        /// <summary>
        /// 浴缸
        /// </summary> 
        public static string FaBath { get { return $"{(char)0xF2cd}"; } }
        /// <summary>
        /// 浴缸
        /// </summary> 
        public static string FaBathtub { get { return $"{(char)0xF2cd}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery { get { return $"{(char)0xF240}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery0 { get { return $"{(char)0xF244}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery1 { get { return $"{(char)0xF243}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery2 { get { return $"{(char)0xF242}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery3 { get { return $"{(char)0xF241}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBattery4 { get { return $"{(char)0xF240}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBatteryEmpty { get { return $"{(char)0xF244}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBatteryFull { get { return $"{(char)0xF240}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBatteryHalf { get { return $"{(char)0xF242}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBatteryQuarter { get { return $"{(char)0xF243}"; } }
        /// <summary>
        /// 电池
        /// </summary> 
        public static string FaBatteryThreeQuarters { get { return $"{(char)0xF241}"; } }
        /// <summary>
        /// 床
        /// </summary> 
        public static string FaBed { get { return $"{(char)0xF236}"; } }
        /// <summary>
        /// 啤酒
        /// </summary>
        public static string FaBeer { get { return $"{(char)0xF0fc}"; } }
        /// <summary>
        /// Behance
        /// </summary>
        public static string FaBehance { get { return $"{(char)0xF1b4}"; } }
        /// <summary>
        /// Behance方形
        /// </summary> 
        public static string FaBehanceSquare { get { return $"{(char)0xF1b5}"; } }
        /// <summary>
        /// 铃铛
        /// </summary> 
        public static string FaBell { get { return $"{(char)0xF0f3}"; } }
        /// <summary>
        /// 铃铛
        /// </summary> 
        public static string FaBellO { get { return $"{(char)0xF0a2}"; } }
        /// <summary>
        /// 铃铛
        /// </summary> 
        public static string FaBellSlash { get { return $"{(char)0xF1f6}"; } }
        /// <summary>
        /// 铃铛
        /// </summary> 
        public static string FaBellSlashO { get { return $"{(char)0xF1f7}"; } }
        /// <summary>
        /// 自行车
        /// </summary>
        public static string FaBicycle { get { return $"{(char)0xF206}"; } }
        /// <summary>
        /// 双筒望远镜
        /// </summary> 
        public static string FaBinoculars { get { return $"{(char)0xF1e5}"; } }
        /// <summary>
        /// 生日蛋糕
        /// </summary> 
        public static string FaBirthdayCake { get { return $"{(char)0xF1fd}"; } }
        /// <summary>
        /// 比特桶
        /// </summary> 
        public static string FaBitBucket { get { return $"{(char)0xF171}"; } }
        /// <summary>
        /// 比特桶
        /// </summary> 
        public static string FaBitBucketSquare { get { return $"{(char)0xF172}"; } }
        /// <summary>
        /// 比特币
        /// </summary> 
        public static string FaBitcoin { get { return $"{(char)0xF15a}"; } }
        /// <summary>
        /// 领带
        /// </summary> 
        public static string FaBlackTie { get { return $"{(char)0xF27e}"; } }
        /// <summary>
        /// 盲人
        /// </summary> 
        public static string FaBlind { get { return $"{(char)0xF29d}"; } }
        /// <summary>
        /// 蓝牙
        /// </summary> 
        public static string FaBluetooth { get { return $"{(char)0xF293}"; } }
        /// <summary>
        /// 蓝牙
        /// </summary>
        public static string FaBluetoothB { get { return $"{(char)0xF294}"; } }
        /// <summary>
        /// 粗体
        /// </summary> 
        public static string FaBold { get { return $"{(char)0xF032}"; } }
        /// <summary>
        /// 螺栓
        /// </summary> 
        public static string FaBolt { get { return $"{(char)0xF0e7}"; } }
        /// <summary>
        /// 炸弹
        /// </summary>
        public static string FaBomb { get { return $"{(char)0xF1e2}"; } }
        /// <summary>
        /// 书
        /// </summary>
        public static string FaBook { get { return $"{(char)0xF02d}"; } }
        /// <summary>
        /// 书签
        /// </summary>
        public static string FaBookmark { get { return $"{(char)0xF02e}"; } }
        /// <summary>
        /// 书签
        /// </summary>
        public static string FaBookmarkO { get { return $"{(char)0xF097}"; } }
        /// <summary>
        /// 盲文
        /// </summary>
        public static string FaBraille { get { return $"{(char)0xF2A1}"; } }
        /// <summary>
        /// 公文包
        /// </summary>
        public static string FaBriefcase { get { return $"{(char)0xF0B1}"; } }
        /// <summary>
        /// 比特币
        /// </summary>
        public static string FaBtc { get { return $"{(char)0xF15A}"; } }
        /// <summary>
        /// 虫
        /// </summary>
        public static string FaBug { get { return $"{(char)0xF188}"; } }
        /// <summary>
        /// 大楼
        /// </summary>
        public static string FaBuilding { get { return $"{(char)0xF1ad}"; } }
    }
}
