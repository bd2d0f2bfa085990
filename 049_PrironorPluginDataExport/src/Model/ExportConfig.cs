/*
 * Holds the settings for a data export: whether it runs, how it is scheduled, where and in which
 * format output goes, a list of date-time strings, and five lists of column descriptors for funds,
 * orders, trades, positions and snapshots. The constructor only allocates empty lists, so a new
 * instance is usable but holds no columns. InitDefault then fills every scalar setting and
 * rebuilds the five column lists from fixed values. InitLanguage must run after the lists are
 * filled: it copies either the CnName or the EnName of each entry into ShowName, picked by the
 * current UI language.
 */
namespace Prironor.Plugin.DataExport.Model
{
    using Prironor.Common.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Plain settings holder with no validation: every property has a public setter, so callers can
    /// replace values or whole lists after the Init methods have run. Each entry in the five lists
    /// keeps one column's display text (ShowName), its two language variants (CnName, EnName) and
    /// its ParamName.
    /// </summary>
    public class ExportConfig
    {
        /// <summary>
        /// Set to false by InitDefault; no member of this class reads it, so its effect depends
        /// entirely on the caller.
        /// </summary>
        public bool IsExport { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// InitDefault sets this to TimeModel.Timer; no other case is chosen here.
        /// </summary>
        public TimeModel TimeModel { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Unsigned, so it can never be negative; InitDefault sets it to 60 (0x3c) and no unit is
        /// fixed by this class.
        /// </summary>
        public uint Interval { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Allocated empty by the constructor and never touched by InitDefault, so any strings it
        /// holds survive a reset to defaults.
        /// </summary>
        public List<string> DateTimes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Defaults to the platform's Personal folder from Environment.GetFolderPath; nothing here
        /// checks that the path exists or is writable.
        /// </summary>
        public string OutputDir { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Format string for output, set by InitDefault from an encoded literal through
        /// StringProcessor.to.
        /// </summary>
        public string OutputFmt { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Column descriptors for the funds export; InitDefault refills it with 21 entries in a
        /// fixed order.
        /// </summary>
        public List<ParamInfo> Funds { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Column descriptors for the orders export; InitDefault refills it with 17 entries.
        /// </summary>
        public List<ParamInfo> Orders { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Column descriptors for the trades export; InitDefault refills it with 18 entries.
        /// </summary>
        public List<ParamInfo> Trades { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Column descriptors for the positions export; InitDefault refills it with 15 entries.
        /// </summary>
        public List<ParamInfo> Positions { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Column descriptors for the snapshots export; InitDefault refills it with 11 entries.
        /// </summary>
        public List<ParamInfo> Snapshots { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gives all six list properties non-null, empty instances, so Clear, Add and ForEach work
        /// on a fresh object without null checks. Scalar settings keep their type defaults (false,
        /// 0, null) until InitDefault runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportConfig()
        {
            this.Funds = new List<ParamInfo>();
            this.Orders = new List<ParamInfo>();
            this.Trades = new List<ParamInfo>();
            this.Positions = new List<ParamInfo>();
            this.Snapshots = new List<ParamInfo>();
            // DateTimes is allocated here but not cleared or filled by InitDefault, so this is
            // where it gets its only starting value.
            this.DateTimes = new List<string>();
        }

        /// <summary>
        /// Resets every setting except DateTimes to built-in values. Each list is cleared before it
        /// is refilled, so repeated calls leave the same counts instead of piling up duplicates;
        /// for example, calling it twice still leaves Funds with 21 entries. Each entry gets
        /// ShowName equal to CnName, except for one Trades entry. Call InitLanguage afterwards to
        /// switch ShowName to the language in use. This method replaces the ParamInfo objects, so
        /// any references a caller kept to the old entries are cut off from the lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitDefault()
        {
            // Every default string in this method is produced at run time by StringProcessor.to
            // from a tilde-separated list of numbers; the resulting text comes only from that
            // call.
            this.OutputFmt = StringProcessor.to("957~975~966~957~975~966~957~975~966~957~975~966~957~975~966~957~975~966~957~975");
            // 0x3c is 60 in decimal.
            this.Interval = 0x3c;
            // On each call this re-reads the folder path from the environment, so the result
            // follows the current user rather than a value saved earlier.
            this.OutputDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Clearing first drops any entries a caller added, so the 21 funds columns below are
            // the whole list afterwards.
            this.Funds.Clear();
            // Each funds entry is a new ParamInfo built with an object initializer that sets all
            // four text fields. ShowName and CnName get the same argument, so the Chinese text is
            // shown until InitLanguage runs.
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("967~984~974~967"),
                CnName = StringProcessor.to("967~984~974~967"),
                EnName = StringProcessor.to("975~978~975~986"),
                ParamName = StringProcessor.to("999~999~1019")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1021~1031~1043~1021"),
                CnName = StringProcessor.to("1021~1031~1043~1021"),
                EnName = StringProcessor.to("1031~1035~1046"),
                ParamName = StringProcessor.to("1059~1079~1091")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1075~1087~1099~1075"),
                CnName = StringProcessor.to("1075~1087~1099~1075"),
                EnName = StringProcessor.to("1087~1091~1102"),
                ParamName = StringProcessor.to("1119~1115~1131")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1159~1171~1183~1159"),
                CnName = StringProcessor.to("1159~1171~1183~1159"),
                EnName = StringProcessor.to("1171~1175~1186"),
                ParamName = StringProcessor.to("1199~1219~1231")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1223~1234~1246~1223"),
                CnName = StringProcessor.to("1223~1234~1246~1223"),
                EnName = StringProcessor.to("1235~1239~1250"),
                ParamName = StringProcessor.to("1263~1283~1295")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1295~1307~1319~1295"),
                CnName = StringProcessor.to("1295~1307~1319~1295"),
                EnName = StringProcessor.to("1307~1311~1322"),
                ParamName = StringProcessor.to("1345~1333~1349")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1381~1393~1405~1381"),
                CnName = StringProcessor.to("1381~1393~1405~1381"),
                EnName = StringProcessor.to("1393~1397~1408"),
                ParamName = StringProcessor.to("1429~1423~1439")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1463~1475~1487~1463"),
                CnName = StringProcessor.to("1463~1475~1487~1463"),
                EnName = StringProcessor.to("1473~1477~1490"),
                ParamName = StringProcessor.to("1483~1487~1487")
            });
            // From this entry on, several funds entries pass the same argument to EnName and
            // ParamName, while earlier ones use different arguments for the two.
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1507~1511~1511~1507"),
                CnName = StringProcessor.to("1507~1511~1511~1507"),
                EnName = StringProcessor.to("1517~1521~1529~1517"),
                ParamName = StringProcessor.to("1517~1521~1529~1517")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1535~1539~1547~1535"),
                CnName = StringProcessor.to("1535~1539~1547~1535"),
                EnName = StringProcessor.to("1545~1549~1551~1538"),
                ParamName = StringProcessor.to("1545~1549~1551~1538")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1561~1565~1573~1565"),
                CnName = StringProcessor.to("1561~1565~1573~1565"),
                EnName = StringProcessor.to("1571~1575~1585~1578"),
                ParamName = StringProcessor.to("1593~1609~1613")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1617~1629~1635~1617"),
                CnName = StringProcessor.to("1617~1629~1635~1617"),
                EnName = StringProcessor.to("1631~1635~1650"),
                ParamName = StringProcessor.to("1665~1661~1681")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1699~1711~1717~1699"),
                CnName = StringProcessor.to("1699~1711~1717~1699"),
                EnName = StringProcessor.to("1711~1723~1725~1725"),
                ParamName = StringProcessor.to("1711~1723~1725~1725")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1729~1733~1741~1729"),
                CnName = StringProcessor.to("1729~1733~1741~1729"),
                EnName = StringProcessor.to("1741~1745~1747~1734"),
                ParamName = StringProcessor.to("1741~1745~1747~1734")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1761~1765~1773~1766"),
                CnName = StringProcessor.to("1761~1765~1773~1766"),
                EnName = StringProcessor.to("1773~1777~1787~1770"),
                ParamName = StringProcessor.to("1789~1793~1801~1789")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1819~1831~1837~1830"),
                CnName = StringProcessor.to("1819~1831~1837~1830"),
                EnName = StringProcessor.to("1831~1835~1852~1833"),
                ParamName = StringProcessor.to("1849~1862~1870")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1883~1885~1899~1885"),
                CnName = StringProcessor.to("1883~1885~1899~1885"),
                EnName = StringProcessor.to("1897~1901~1905~1898"),
                ParamName = StringProcessor.to("1897~1901~1905~1898")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1923~1925~1945~1937"),
                CnName = StringProcessor.to("1923~1925~1945~1937"),
                EnName = StringProcessor.to("1943~1947~1957~1940"),
                ParamName = StringProcessor.to("1943~1947~1957~1940")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("1975~1977~1997~1989"),
                CnName = StringProcessor.to("1975~1977~1997~1989"),
                EnName = StringProcessor.to("1995~1999~2009~1992"),
                ParamName = StringProcessor.to("1995~1999~2009~1992")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2027~2029~2049~2041"),
                CnName = StringProcessor.to("2027~2029~2049~2041"),
                EnName = StringProcessor.to("2047~2051~2061~2044"),
                ParamName = StringProcessor.to("2047~2051~2061~2044")
            });
            this.Funds.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2089~2091~2101~2093"),
                CnName = StringProcessor.to("2089~2091~2101~2093"),
                EnName = StringProcessor.to("2109~2113~2123~2096"),
                ParamName = StringProcessor.to("2109~2113~2123~2096")
            });
            // Same clear-then-refill pattern as Funds; afterwards Orders has exactly 17 entries.
            this.Orders.Clear();
            // This first entry takes the same four arguments as the first entry of Trades and of
            // Positions. Each list still gets its own new ParamInfo, so changing ShowName on one
            // list's entry does not change the others.
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("967~984~974~967"),
                CnName = StringProcessor.to("967~984~974~967"),
                EnName = StringProcessor.to("999~999~1019"),
                ParamName = StringProcessor.to("2151~1066")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2177~2045~2057"),
                CnName = StringProcessor.to("2177~2045~2057"),
                EnName = StringProcessor.to("2189~2057~2069"),
                ParamName = StringProcessor.to("2189~2057~2069")
            });
            // The arguments of this entry and the next are repeated in Trades and Positions, and
            // the next one also in Snapshots. Each use builds a separate instance.
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2211~2065~2099"),
                CnName = StringProcessor.to("2211~2065~2099"),
                EnName = StringProcessor.to("2221~2077~2109"),
                ParamName = StringProcessor.to("2241~2093~2125")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2269~2131~2173"),
                CnName = StringProcessor.to("2269~2131~2173"),
                EnName = StringProcessor.to("2277~2141~2188"),
                ParamName = StringProcessor.to("2289~2141~2188")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2315~2179~2181"),
                CnName = StringProcessor.to("2315~2179~2181"),
                EnName = StringProcessor.to("2327~2191~2193"),
                ParamName = StringProcessor.to("2327~2191~2193")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2347~2203~2203"),
                CnName = StringProcessor.to("2347~2203~2203"),
                EnName = StringProcessor.to("2355~2213~2215"),
                ParamName = StringProcessor.to("2355~2213~2215")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2373~2225~2227"),
                CnName = StringProcessor.to("2373~2225~2227"),
                EnName = StringProcessor.to("2381~2237~2231"),
                ParamName = StringProcessor.to("2381~2237~2231")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2403~2235~2239"),
                CnName = StringProcessor.to("2403~2235~2239"),
                EnName = StringProcessor.to("2411~2249~2244"),
                ParamName = StringProcessor.to("2411~2249~2244")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2433~2269~2285"),
                CnName = StringProcessor.to("2433~2269~2285"),
                EnName = StringProcessor.to("2445~2281~2299"),
                ParamName = StringProcessor.to("2445~2281~2299")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2471~2291~2309"),
                CnName = StringProcessor.to("2471~2291~2309"),
                EnName = StringProcessor.to("2483~2295~2315"),
                ParamName = StringProcessor.to("2509~2307~2321")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2529~2333~2337"),
                CnName = StringProcessor.to("2529~2333~2337"),
                EnName = StringProcessor.to("2541~2345~2343"),
                ParamName = StringProcessor.to("2541~2345~2343")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2571~2389~2355"),
                CnName = StringProcessor.to("2571~2389~2355"),
                EnName = StringProcessor.to("2583~2401~2367"),
                ParamName = StringProcessor.to("2583~2401~2367")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2611~2389~2365"),
                CnName = StringProcessor.to("2611~2389~2365"),
                EnName = StringProcessor.to("2623~2401~2377"),
                ParamName = StringProcessor.to("2623~2401~2377")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2653~2419~2373"),
                CnName = StringProcessor.to("2653~2419~2373"),
                EnName = StringProcessor.to("2665~2431~2385"),
                ParamName = StringProcessor.to("2665~2431~2385")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2697~2449~2405"),
                CnName = StringProcessor.to("2697~2449~2405"),
                EnName = StringProcessor.to("2709~2461~2417"),
                ParamName = StringProcessor.to("2709~2461~2417")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2741~2449~2405"),
                CnName = StringProcessor.to("2741~2449~2405"),
                EnName = StringProcessor.to("2753~2461~2417"),
                ParamName = StringProcessor.to("2753~2461~2417")
            });
            this.Orders.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2775~2497~2509"),
                CnName = StringProcessor.to("2775~2497~2509"),
                EnName = StringProcessor.to("2787~2509~2521"),
                ParamName = StringProcessor.to("2787~2509~2521")
            });
            // Refilled to exactly 18 entries. Many of them take the same arguments as entries in
            // Orders, but each is a distinct object.
            this.Trades.Clear();
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("967~984~974~967"),
                CnName = StringProcessor.to("967~984~974~967"),
                EnName = StringProcessor.to("999~999~1019"),
                ParamName = StringProcessor.to("2151~1066")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2815~2815~2827"),
                CnName = StringProcessor.to("2815~2815~2827"),
                EnName = StringProcessor.to("2827~2837~2839"),
                ParamName = StringProcessor.to("2827~2837~2839")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2855~2855~2867"),
                CnName = StringProcessor.to("2855~2855~2867"),
                EnName = StringProcessor.to("2867~2861~2873"),
                ParamName = StringProcessor.to("2867~2861~2873")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2177~2045~2057"),
                CnName = StringProcessor.to("2177~2045~2057"),
                EnName = StringProcessor.to("2189~2057~2069"),
                ParamName = StringProcessor.to("2189~2057~2069")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2211~2065~2099"),
                CnName = StringProcessor.to("2211~2065~2099"),
                EnName = StringProcessor.to("2221~2077~2109"),
                ParamName = StringProcessor.to("2241~2093~2125")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2269~2131~2173"),
                CnName = StringProcessor.to("2269~2131~2173"),
                EnName = StringProcessor.to("2277~2141~2188"),
                ParamName = StringProcessor.to("2289~2141~2188")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2315~2179~2181"),
                CnName = StringProcessor.to("2315~2179~2181"),
                EnName = StringProcessor.to("2327~2191~2193"),
                ParamName = StringProcessor.to("2327~2191~2193")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2347~2203~2203"),
                CnName = StringProcessor.to("2347~2203~2203"),
                EnName = StringProcessor.to("2355~2213~2215"),
                ParamName = StringProcessor.to("2355~2213~2215")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2373~2225~2227"),
                CnName = StringProcessor.to("2373~2225~2227"),
                EnName = StringProcessor.to("2381~2237~2231"),
                ParamName = StringProcessor.to("2381~2237~2231")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2403~2235~2239"),
                CnName = StringProcessor.to("2403~2235~2239"),
                EnName = StringProcessor.to("2411~2249~2244"),
                ParamName = StringProcessor.to("2411~2249~2244")
            });
            // Unlike its neighbours, this entry passes a ParamName argument that differs from its
            // EnName argument.
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2891~2269~2275"),
                CnName = StringProcessor.to("2891~2269~2275"),
                EnName = StringProcessor.to("2899~2281~2287"),
                ParamName = StringProcessor.to("2911~2293~2303")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2571~2389~2355"),
                CnName = StringProcessor.to("2571~2389~2355"),
                EnName = StringProcessor.to("2583~2401~2367"),
                ParamName = StringProcessor.to("2583~2401~2367")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2611~2389~2365"),
                CnName = StringProcessor.to("2611~2389~2365"),
                EnName = StringProcessor.to("2623~2401~2377"),
                ParamName = StringProcessor.to("2623~2401~2377")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2653~2419~2373"),
                CnName = StringProcessor.to("2653~2419~2373"),
                EnName = StringProcessor.to("2665~2431~2385"),
                ParamName = StringProcessor.to("2665~2431~2385")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2939~2493~2493"),
                CnName = StringProcessor.to("2939~2493~2493"),
                EnName = StringProcessor.to("2951~2495~2495"),
                ParamName = StringProcessor.to("2951~2495~2495")
            });
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2981~2517~2489"),
                CnName = StringProcessor.to("2981~2517~2489"),
                EnName = StringProcessor.to("2993~2529~2501"),
                ParamName = StringProcessor.to("2993~2529~2501")
            });
            // Here ShowName and CnName get different arguments, so until InitLanguage runs this
            // entry shows text other than its CnName. InitLanguage overwrites ShowName either way.
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2741~2449~2405"),
                CnName = StringProcessor.to("3017~2501~2513"),
                EnName = StringProcessor.to("2753~2461~2417"),
                ParamName = StringProcessor.to("2753~2461~2417")
            });
            // Last trades entry; its ParamName argument also differs from its EnName argument.
            this.Trades.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3029~2513~2573"),
                CnName = StringProcessor.to("3029~2513~2573"),
                EnName = StringProcessor.to("3041~2525~2585"),
                ParamName = StringProcessor.to("3063~2561~2593")
            });
            // Refilled to exactly 15 entries; the first five reuse the arguments of the first
            // Orders entries.
            this.Positions.Clear();
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("967~984~974~967"),
                CnName = StringProcessor.to("967~984~974~967"),
                EnName = StringProcessor.to("999~999~1019"),
                ParamName = StringProcessor.to("2151~1066")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2211~2065~2099"),
                CnName = StringProcessor.to("2211~2065~2099"),
                EnName = StringProcessor.to("2221~2077~2109"),
                ParamName = StringProcessor.to("2241~2093~2125")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2269~2131~2173"),
                CnName = StringProcessor.to("2269~2131~2173"),
                EnName = StringProcessor.to("2277~2141~2188"),
                ParamName = StringProcessor.to("2289~2141~2188")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2315~2179~2181"),
                CnName = StringProcessor.to("2315~2179~2181"),
                EnName = StringProcessor.to("2327~2191~2193"),
                ParamName = StringProcessor.to("2327~2191~2193")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2347~2203~2203"),
                CnName = StringProcessor.to("2347~2203~2203"),
                EnName = StringProcessor.to("2355~2213~2215"),
                ParamName = StringProcessor.to("2355~2213~2215")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2741~2449~2405"),
                CnName = StringProcessor.to("2741~2449~2405"),
                EnName = StringProcessor.to("2753~2461~2417"),
                ParamName = StringProcessor.to("2753~2461~2417")
            });
            // The entries from here on, apart from the one at 438, have argument combinations not
            // used in Orders or Trades.
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3083~2501~2517"),
                CnName = StringProcessor.to("3083~2501~2517"),
                EnName = StringProcessor.to("3093~2553~2525"),
                ParamName = StringProcessor.to("3093~2553~2525")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3117~2513~2513"),
                CnName = StringProcessor.to("3117~2513~2513"),
                EnName = StringProcessor.to("3127~2537~2529"),
                ParamName = StringProcessor.to("3127~2537~2529")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2373~2225~2227"),
                CnName = StringProcessor.to("2373~2225~2227"),
                EnName = StringProcessor.to("2381~2237~2231"),
                ParamName = StringProcessor.to("2381~2237~2231")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3155~2533~2539"),
                CnName = StringProcessor.to("3155~2533~2539"),
                EnName = StringProcessor.to("3167~2547~2549"),
                ParamName = StringProcessor.to("3167~2547~2549")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3195~2561~2559"),
                CnName = StringProcessor.to("3195~2561~2559"),
                EnName = StringProcessor.to("3205~2571~2563"),
                ParamName = StringProcessor.to("3205~2571~2563")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3227~2595~2573"),
                CnName = StringProcessor.to("3227~2595~2573"),
                EnName = StringProcessor.to("3235~2581~2569"),
                ParamName = StringProcessor.to("3235~2581~2569")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3261~2591~2583"),
                CnName = StringProcessor.to("3261~2591~2583"),
                EnName = StringProcessor.to("3273~2603~2595"),
                ParamName = StringProcessor.to("3273~2603~2595")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3307~2615~2615"),
                CnName = StringProcessor.to("3307~2615~2615"),
                EnName = StringProcessor.to("3321~2627~2629"),
                ParamName = StringProcessor.to("3321~2627~2629")
            });
            this.Positions.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3345~2645~2655"),
                CnName = StringProcessor.to("3345~2645~2655"),
                EnName = StringProcessor.to("3353~2651~2651"),
                ParamName = StringProcessor.to("3353~2651~2651")
            });
            // Refilled to exactly 11 entries. Unlike the other lists, it does not start with the
            // entry shared by Orders, Trades and Positions.
            this.Snapshots.Clear();
            // Unlike the matching entries in Orders, Trades and Positions, this one passes its
            // EnName argument as ParamName too.
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2269~2131~2173"),
                CnName = StringProcessor.to("2269~2131~2173"),
                EnName = StringProcessor.to("2277~2141~2188"),
                ParamName = StringProcessor.to("2277~2141~2188")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2315~2179~2181"),
                CnName = StringProcessor.to("2315~2179~2181"),
                EnName = StringProcessor.to("2327~2191~2193"),
                ParamName = StringProcessor.to("2327~2191~2193")
            });
            // Display text matches a Positions entry, but the ParamName argument is different
            // here.
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3195~2561~2559"),
                CnName = StringProcessor.to("3195~2561~2559"),
                EnName = StringProcessor.to("3205~2571~2563"),
                ParamName = StringProcessor.to("3385~2565")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3401~2689~2687"),
                CnName = StringProcessor.to("3401~2689~2687"),
                EnName = StringProcessor.to("3411~2699~2699"),
                ParamName = StringProcessor.to("3411~2699~2699")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("2347~2203~2203"),
                CnName = StringProcessor.to("2347~2203~2203"),
                EnName = StringProcessor.to("2355~2213~2215"),
                ParamName = StringProcessor.to("2355~2213~2215")
            });
            // This entry and the next three pass one argument to all four fields, so ShowName is
            // the same whichever branch InitLanguage takes.
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3431~2719~2713"),
                CnName = StringProcessor.to("3431~2719~2713"),
                EnName = StringProcessor.to("3431~2719~2713"),
                ParamName = StringProcessor.to("3431~2719~2713")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3445~2721~2687"),
                CnName = StringProcessor.to("3445~2721~2687"),
                EnName = StringProcessor.to("3445~2721~2687"),
                ParamName = StringProcessor.to("3445~2721~2687")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3459~2743~2731"),
                CnName = StringProcessor.to("3459~2743~2731"),
                EnName = StringProcessor.to("3459~2743~2731"),
                ParamName = StringProcessor.to("3459~2743~2731")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3473~2745~2733"),
                CnName = StringProcessor.to("3473~2745~2733"),
                EnName = StringProcessor.to("3473~2745~2733"),
                ParamName = StringProcessor.to("3473~2745~2733")
            });
            // ShowName and CnName are unique to this entry, while EnName and ParamName reuse the
            // arguments of the last Positions entry.
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3483~2745~2745"),
                CnName = StringProcessor.to("3483~2745~2745"),
                EnName = StringProcessor.to("3353~2651~2651"),
                ParamName = StringProcessor.to("3353~2651~2651")
            });
            this.Snapshots.Add(new ParamInfo { 
                ShowName = StringProcessor.to("3495~2761~2777"),
                CnName = StringProcessor.to("3495~2761~2777"),
                EnName = StringProcessor.to("3507~2773~2785"),
                ParamName = StringProcessor.to("3507~2773~2785")
            });
            // Reset after the lists are built; a caller has to set it to true explicitly.
            this.IsExport = false;
            // Written with the full namespace so the name refers to the TimeModel type and not to
            // this class's property of the same name.
            this.TimeModel = Prironor.Plugin.DataExport.Model.TimeModel.Timer;
        }

        /// <summary>
        /// Sets ShowName on every entry of all five lists from one of its stored variants, picking
        /// CnName when LangManager reports Chinese and EnName otherwise. Entries added by callers
        /// are included too. It reads only the two variant fields, so it can be called again after
        /// a language change without losing data, and a null variant becomes a null ShowName. Each
        /// list must be non-null when this runs, because ForEach is called on every one of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitLanguage()
        {
            // The language is checked once per call; all five lists are then updated in the same
            // branch, so they never mix languages.
            if (LangManager.IsChineseLang())
            {
                // List.ForEach passes each ParamInfo reference to the delegate, so the assignment
                // changes the stored object itself. For example, the Trades entry at 377 ends up
                // with ShowName equal to its CnName.
                this.Funds.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.CnName;
                });
                this.Trades.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.CnName;
                });
                this.Orders.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.CnName;
                });
                this.Positions.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.CnName;
                });
                this.Snapshots.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.CnName;
                });
            }
            else
            {
                // The non-Chinese branch covers every other language; EnName is the fallback for
                // all of them.
                this.Funds.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.EnName;
                });
                this.Trades.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.EnName;
                });
                this.Orders.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.EnName;
                });
                this.Positions.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.EnName;
                });
                this.Snapshots.ForEach(delegate (ParamInfo x) {
                    x.ShowName = x.EnName;
                });
            }
        }
    }
}
