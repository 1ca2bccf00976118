/*
 * Holds one static table of measurement units and the operations on it. Each unit has scaled
 * symbols, such as nV up to GV, and for each symbol a rising ladder of step values. The operations
 * are lookups, binary save and load, WinForms ComboBox filling, and step-up or step-down scale
 * selection. Initial must run before any other member: it allocates every slot's arrays in all 32
 * groups and fills the same tables in each group. The step methods compare symbol factor × step
 * value in base units, so scales must rise with both symbol and step.
 */
using System;
using System.Windows.Forms;


namespace Labdaq7
{
    /// <summary>
    /// All members are static and share the UnitConfig table, indexed [group, slot]. Group is the
    /// ugrp argument, and slot is a UT_ constant or a free slot from UNIT_CHST upward. No member
    /// checks its indexes, so an out-of-range group, slot or symbol throws
    /// IndexOutOfRangeException.
    /// </summary>
    class MsrUnit
    {
        //単位グループ設定
        public static structUnitConfig[,] UnitConfig = new structUnitConfig[32, UNIT_MAX];   
        /// <summary>
        /// One unit slot. SymbolName and SymbolValue are parallel over SYMBOL_MAX symbols, and
        /// IndexValue is [symbol, step]. A SymbolValue of 0 marks an unused symbol and an
        /// IndexValue of 0 an unused step, and the upward scans stop at the first zero. Because the
        /// struct sits in an array, UnitConfig[g, u].Field writes in place; the arrays inside are
        /// references.
        /// </summary>
        public struct structUnitConfig
        {
            /// <summary>
            /// An empty string hides the slot from all three list builders, which skip slots whose
            /// name is "".
            /// </summary>
            public string UnitName;         //単位名
            /// <summary>
            /// Index of the symbol whose SymbolValue is 1 in every table Initial writes, for
            /// example 3 for V in voltage. A negative symbol passed to GetSymbolName or
            /// GetUnitAndSymbolName is replaced by this index.
            /// </summary>
            public int BaseSymbol;          //基本シンボルインデックス
            /// <summary>
            /// "-" marks a unitless symbol; GetSymbolName and GetDefaultSymbolName turn it into an
            /// empty string, while the other readers show it as is.
            /// </summary>
            public string[] SymbolName;     //シンボル名
            /// <summary>
            /// Factor from this symbol to the base symbol, for example 0.001 for mV; a 0 ends the
            /// symbol list for IncUnitSymbolValue, GetUnitSymbolOverMin and GetSymbolList.
            /// </summary>
            public double[] SymbolValue;    //シンボル値
            /// <summary>
            /// Step ladder for each symbol, ascending along the second index and ended by the first
            /// 0, for example 1, 2, 5, 10 up to 500 for voltage; the scale scans compare
            /// SymbolValue × IndexValue across all symbols.
            /// </summary>
            public double[,] IndexValue;        //インデックス値

        }
        //単位種別設定
        public const int UNIT_DGRP = 0;     //単位グループ標準
        /// <summary>
        /// Slots per group. It is the second dimension of UnitConfig, the bound of every per-slot
        /// loop and part of the layout that ConfigToBytebuff writes.
        /// </summary>
        public const int UNIT_MAX = 200;        //単位最大数
        /// <summary>
        /// Slots 100 to 199 are free slots. Initial gives them no name, and GetUnitList2,
        /// SetUnitListIndex2 and GetUnitListIndex2 address them by their offset from this value.
        /// </summary>
        public const int UNIT_CHST = 100;       //用語統合CHST用単位登録スタート

        /// <summary>
        /// Changing this or INDEXVALUE_MAX resizes the arrays and changes the stream layout, so a
        /// buffer written with the old sizes no longer lines up when ConfigFromBytebuff reads it.
        /// </summary>
        public const int SYMBOL_MAX = 10;    //シンボル数最大
        /// <summary>
        /// The free-slot ladder fills all 30 of these steps, so no zero ends its scan before the
        /// loop bound.
        /// </summary>
        public const int INDEXVALUE_MAX = 30;   //インデックス最大

        //単位の種類
        public const int UT_VOLT = 0;
        public const int UT_AMP = 1;
        public const int UT_RESIST = 2;
        public const int UT_FREQ = 3;
        public const int UT_TIME = 4;
        public const int UT_AD = 5;
        public const int UT_INT = 6;
        public const int UT_DBL = 7;
        public const int UT_DIST = 8;
        public const int UT_PRESS_PA = 9;
        public const int UT_PRESS_PSI = 10;
        public const int UT_FORCE_LBF = 11;
        public const int UT_FORCE_GF = 12;
        public const int UT_MAG_G = 13;
        public const int UT_LUX = 14;
        public const int UT_SDLEVEL = 15;
        public const int UT_TEMP = 16;
        public const int UT_HUMM = 17;
        public const int UT_PH = 18;
        public const int UT_ORP = 19;
        public const int UT_PHASE = 20;
        public const int UT_DEG = 21;
        public const int UT_INCH = 22;  //距離inch
        public const int UT_DIST_CM = 23;  //距離cm単位
        public const int UT_ACCEL = 24;  //加速度
        public const int UT_VELOCITY = 25;  //速度
        public const int UT_DISPLACE = 26;  //変位
        public const int UT_NT = 27;  //nT
        public const int UT_MVPM = 28;  //mV/m
        public const int UT_TEMPE = 29;  //温度°C
        public const int UT_RHUM = 30;  //湿度RH
        public const int UT_ALIGHT = 31;  //照度lx
        /// <summary>
        /// Besides naming the hPa slot, this value 32 bounds the group loops in Initial and in both
        /// stream methods, and it equals the first dimension of UnitConfig; the two must stay equal
        /// or groups are skipped or overrun.
        /// </summary>
        public const int UT_BPRESS = 32;  //気圧hPa
        public const int UT_SNOISE = 33;  //音圧dB
        public const int UT_ETVOC = 34;  //eTVOCppb
        public const int UT_ECO2 = 35;  //ECO2ppm
        public const int UT_DISCOM = 36;  //同軸計
        /// <summary>
        /// Highest fixed slot. Initial never fills slots 38 to 99, so they keep blank names and
        /// zero tables and stay out of every list.
        /// </summary>
        public const int UT_HSTROKE = 37;  //補助ストローク付ハンドラ
        // 別名 (時間単位・標準単位グループ)
        public const int UNIT_TIME = UT_TIME, s = UT_TIME, UNITTYPE_BASE = UNIT_DGRP;
        /// <summary>
        /// Unit.time has the underlying value 4, so (int)MsrUnit.Unit.time indexes the same slot as
        /// UT_TIME.
        /// </summary>
        public enum Unit { time = UT_TIME }

        //単位管理初期化
        public static void Initial()
        {
            // Initial works through each of the 32 groups in three passes. The first resets every
            // slot to an empty name, fresh arrays and zeros. The second fills the fixed unit
            // tables for slots 0 to 37. The third sets a common ladder for free slots 100 to 199.
            // Calling it again replaces all arrays and drops anything loaded or edited since. It
            // must run before ConfigFromBytebuff, which stores into these arrays rather than
            // creating them.
            int unit;
            int symbol;
            int index;

            //単位グループ
            for (int ugrp = 0; ugrp < UT_BPRESS; ugrp++)
            {
                // Every slot gets arrays of its own, so no two slots share a SymbolName,
                // SymbolValue or IndexValue array and editing one slot never changes another.
                for (unit = 0; unit < UNIT_MAX; unit++)
                {
                    //数量文字列
                    UnitConfig[ugrp, unit].UnitName = "";
                    //基本シンボル
                    UnitConfig[ugrp, unit].SymbolName = new string[SYMBOL_MAX];
                    //シンボル値
                    UnitConfig[ugrp, unit].SymbolValue = new double[SYMBOL_MAX];
                    //インデックス値
                    UnitConfig[ugrp, unit].IndexValue = new double[SYMBOL_MAX, INDEXVALUE_MAX];
                    //基本シンボル
                    UnitConfig[ugrp, unit].BaseSymbol = 0;

                    // These loops write the same zeros a new array already holds; those zeros are
                    // the end markers for unused symbols and steps.
                    for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
                    {
                        //数量文字列
                        UnitConfig[ugrp, unit].SymbolName[symbol] = "";
                        //シンボル値
                        UnitConfig[ugrp, unit].SymbolValue[symbol] = 0;

                        //インデックス値
                        for (index = 0; index < INDEXVALUE_MAX; index++)
                        {
                            UnitConfig[ugrp, unit].IndexValue[symbol, index] = 0;
                        }
                    }
                }
                //unitupd

                //以下単位詳細テーブル
                //////////////////////
                //voltage      
                //文字列　
                UnitConfig[ugrp, UT_VOLT].UnitName = "電圧";
                // Symbols 0 to 6 run from nV to GV by factors of 1000, and symbol 3 (V) has factor
                // 1, so GetDefaultSymbolName returns "V".
                UnitConfig[ugrp, UT_VOLT].BaseSymbol = 3;
                //--------
                //Gv
                UnitConfig[ugrp, UT_VOLT].SymbolName[6] = "GV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[6] = 1000000000;
                //Mv
                UnitConfig[ugrp, UT_VOLT].SymbolName[5] = "MV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[5] = 1000000;
                //kv
                UnitConfig[ugrp, UT_VOLT].SymbolName[4] = "kV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[4] = 1000;
                //v
                UnitConfig[ugrp, UT_VOLT].SymbolName[3] = "V";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[3] = 1;
                //mv
                UnitConfig[ugrp, UT_VOLT].SymbolName[2] = "mV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[2] = 0.001;
                //uv
                UnitConfig[ugrp, UT_VOLT].SymbolName[1] = "uV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[1] = 0.000001;
                //nv
                UnitConfig[ugrp, UT_VOLT].SymbolName[0] = "nV";
                UnitConfig[ugrp, UT_VOLT].SymbolValue[0] = 0.000000001;

                //--------
                for (int i = 0; i < 7; i++)
                {
                    //index
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 8] = 500;
                    // Each of the seven symbols gets the nine steps 1 to 500 in a 1-2-5 pattern,
                    // and step 9 stays 0 to end the ladder. mV tops out at 500 × 0.001 = 0.5 V,
                    // below the first V step of 1 V, so the products keep rising from one symbol
                    // to the next.
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_VOLT].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //current
                UnitConfig[ugrp, UT_AMP].UnitName = "電流";
                // Same layout as voltage, nA to GA, with base symbol 3 (A).
                UnitConfig[ugrp, UT_AMP].BaseSymbol = 3;
                //Gv
                UnitConfig[ugrp, UT_AMP].SymbolName[6] = "GA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[6] = 1000000000;
                //Mv
                UnitConfig[ugrp, UT_AMP].SymbolName[5] = "MA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[5] = 1000000;
                //kv
                UnitConfig[ugrp, UT_AMP].SymbolName[4] = "kA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[4] = 1000;
                //v
                UnitConfig[ugrp, UT_AMP].SymbolName[3] = "A";
                UnitConfig[ugrp, UT_AMP].SymbolValue[3] = 1;
                //mv
                UnitConfig[ugrp, UT_AMP].SymbolName[2] = "mA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[2] = 0.001;
                //uv
                UnitConfig[ugrp, UT_AMP].SymbolName[1] = "uA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[1] = 0.000001;
                //nv
                UnitConfig[ugrp, UT_AMP].SymbolName[0] = "nA";
                UnitConfig[ugrp, UT_AMP].SymbolValue[0] = 0.000000001;
                //indexのX10切り替え
                for (int i = 0; i < 7; i++)
                {
                    //index
                    UnitConfig[ugrp, UT_AMP].IndexValue[i, 8] = 500;
                    // Same nine-step ladder as voltage for all seven current symbols.
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp,  UT_AMP].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Resister
                UnitConfig[ugrp, UT_RESIST].UnitName = "抵抗";
                // Same layout as voltage, nΩ to GΩ, with base symbol 3 (Ω) and the same ladder.
                UnitConfig[ugrp, UT_RESIST].BaseSymbol = 3;

                //Gv
                UnitConfig[ugrp, UT_RESIST].SymbolName[6] = "GΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[6] = 1000000000;
                //Mv
                UnitConfig[ugrp, UT_RESIST].SymbolName[5] = "MΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[5] = 1000000;
                //kv
                UnitConfig[ugrp, UT_RESIST].SymbolName[4] = "kΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[4] = 1000;
                //v
                UnitConfig[ugrp, UT_RESIST].SymbolName[3] = "Ω";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[3] = 1;
                //mv
                UnitConfig[ugrp, UT_RESIST].SymbolName[2] = "mΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[2] = 0.001;
                //uv
                UnitConfig[ugrp, UT_RESIST].SymbolName[1] = "uΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[1] = 0.000001;
                //nv
                UnitConfig[ugrp, UT_RESIST].SymbolName[0] = "nΩ";
                UnitConfig[ugrp, UT_RESIST].SymbolValue[0] = 0.000000001;
                //indexのX10切り替え
                for (int i = 0; i < 7; i++)
                {
                    //index
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_RESIST].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Frequency
                UnitConfig[ugrp, UT_FREQ].UnitName = "周波数";
                // Base symbol 0 is Hz and the symbols only go up, to GHz at 3, so
                // DecUnitSymbolValue has no symbol below Hz to step into.
                UnitConfig[ugrp, UT_FREQ].BaseSymbol = 0;

                //Gv
                UnitConfig[ugrp, UT_FREQ].SymbolName[3] = "GHz";
                UnitConfig[ugrp, UT_FREQ].SymbolValue[3] = 1000000000;
                //Mv
                UnitConfig[ugrp, UT_FREQ].SymbolName[2] = "MHz";
                UnitConfig[ugrp, UT_FREQ].SymbolValue[2] = 1000000;
                //kv
                UnitConfig[ugrp, UT_FREQ].SymbolName[1] = "KHz";
                UnitConfig[ugrp, UT_FREQ].SymbolValue[1] = 1000;
                //v
                UnitConfig[ugrp, UT_FREQ].SymbolName[0] = "Hz";
                UnitConfig[ugrp, UT_FREQ].SymbolValue[0] = 1;
                //indexのX10切り替え
                for (int i = 0; i < 4; i++)
                {
                    //index
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_FREQ].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Time
                UnitConfig[ugrp, UT_TIME].UnitName = "時間";
                // Time factors are not powers of ten throughout: min is 60 and hour 3600 times
                // sec, while msec, usec and nsec use 1e-3, 1e-6 and 1e-9.
                UnitConfig[ugrp, UT_TIME].BaseSymbol = 3;


                //Gv
                UnitConfig[ugrp, UT_TIME].SymbolName[5] = "hour";
                UnitConfig[ugrp, UT_TIME].SymbolValue[5] = 3600;
                //Mv
                UnitConfig[ugrp, UT_TIME].SymbolName[4] = "min";
                UnitConfig[ugrp, UT_TIME].SymbolValue[4] = 60;
                //kv
                UnitConfig[ugrp, UT_TIME].SymbolName[3] = "sec";
                UnitConfig[ugrp, UT_TIME].SymbolValue[3] = 1;
                //v
                UnitConfig[ugrp, UT_TIME].SymbolName[2] = "msec";
                UnitConfig[ugrp, UT_TIME].SymbolValue[2] = 0.001;
                //mv
                UnitConfig[ugrp, UT_TIME].SymbolName[1] = "usec";
                UnitConfig[ugrp, UT_TIME].SymbolValue[1] = 1e-6;
                //uv
                UnitConfig[ugrp, UT_TIME].SymbolName[0] = "nsec";
                UnitConfig[ugrp, UT_TIME].SymbolValue[0] = 1e-9;
 
                //index
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 5] = 24;
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 4] = 12;
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 3] = 6;
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 2] = 3;
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 1] = 2;
                UnitConfig[ugrp, UT_TIME].IndexValue[5, 0] = 1;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 5] = 30;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 4] = 15;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 3] = 10;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 2] = 5;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 1] = 2;
                UnitConfig[ugrp, UT_TIME].IndexValue[4, 0] = 1;
                // From 30 sec, IncUnitSymbolValue gets orgdiv 30. No sec step exceeds it, so the
                // next pick is 1 min (60 s).
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 5] = 30;
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 4] = 15;
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 3] = 10;
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 2] = 5;
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 1] = 2;
                UnitConfig[ugrp, UT_TIME].IndexValue[3, 0] = 1;
                // nsec, usec and msec share the 1 to 500 ladder; msec tops out at 0.5 s, below the
                // first sec step.
                for (int i = 0; i < 3; i++)
                {
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_TIME].IndexValue[i, 0] = 1;
                }


                //////////////////////
                //AD
                UnitConfig[ugrp, UT_AD].UnitName = "単位無A/D";
                // Unitless slots have a single symbol "-" with factor 1, and only symbol 0 has
                // steps, here ten from 5 to 5000. Both scale scans therefore stay inside this one
                // ladder.
                UnitConfig[ugrp, UT_AD].BaseSymbol = 0;
                UnitConfig[ugrp, UT_AD].SymbolName[0] = "-";
                UnitConfig[ugrp, UT_AD].SymbolValue[0] = 1;
                //indexのX10切り替え
                UnitConfig[ugrp, UT_AD].IndexValue[0, 9] = 5000;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 8] = 2000;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 7] = 1000;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 6] = 500;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 5] = 200;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 2] = 20;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 1] = 10;
                UnitConfig[ugrp, UT_AD].IndexValue[0, 0] = 5;

                //////////////////////
                //INT
                UnitConfig[ugrp, UT_INT].UnitName = "単位無Int";
                // This ladder is 1, 5, 10, 50 up to 50000, with no 2 steps.
                UnitConfig[ugrp, UT_INT].BaseSymbol = 0;
                UnitConfig[ugrp, UT_INT].SymbolName[0] = "-";
                UnitConfig[ugrp, UT_INT].SymbolValue[0] = 1;
                //indexのX10切り替え
                UnitConfig[ugrp, UT_INT].IndexValue[0, 9] = 50000;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 7] = 5000;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 6] = 1000;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 5] = 500;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 2] = 10;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 1] = 5;
                UnitConfig[ugrp, UT_INT].IndexValue[0, 0] = 1;

                //////////////////////
                //Double
                UnitConfig[ugrp, UT_DBL].UnitName = "単位無Dbl";
                // Steps are decades from 0.0001 to 100000, ten entries, with 1 at step 4, so
                // fractional scales exist below it.
                UnitConfig[ugrp, UT_DBL].BaseSymbol = 0;
                UnitConfig[ugrp, UT_DBL].SymbolName[0] = "-";
                UnitConfig[ugrp, UT_DBL].SymbolValue[0] = 1;
                //indexのX10切り替え
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 9] = 100000;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 7] = 1000;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 6] = 100;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 5] = 10;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 4] = 1;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 3] = 0.1;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 2] = 0.01;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 1] = 0.001;
                UnitConfig[ugrp, UT_DBL].IndexValue[0, 0] = 0.0001;

                //////////////////////
                //Dist
                UnitConfig[ugrp, UT_DIST].UnitName = "距離長さ(m)";
                // Symbols are um, mm, cm, m and km, with base m at 3. cm is only 10 times mm, so
                // the ladders overlap: mm steps reach 500 × 0.001 = 0.5 m while cm steps start at
                // 0.01 m. The scans therefore choose by product, not by symbol order.
                UnitConfig[ugrp, UT_DIST].BaseSymbol = 3;

                //ulevel
                UnitConfig[ugrp, UT_DIST].SymbolName[4] = "km";
                UnitConfig[ugrp, UT_DIST].SymbolValue[4] = 1000;
                //uu
                UnitConfig[ugrp, UT_DIST].SymbolName[3] = "m";
                UnitConfig[ugrp, UT_DIST].SymbolValue[3] = 1;
                //u
                UnitConfig[ugrp, UT_DIST].SymbolName[2] = "cm";
                UnitConfig[ugrp, UT_DIST].SymbolValue[2] = 0.01;
                //v
                UnitConfig[ugrp, UT_DIST].SymbolName[1] = "mm";
                UnitConfig[ugrp, UT_DIST].SymbolValue[1] = 0.001;
                //n
                UnitConfig[ugrp, UT_DIST].SymbolName[0] = "um";
                UnitConfig[ugrp, UT_DIST].SymbolValue[0] = 0.000001;

                //indexのX10切り替え
                for (int i = 0; i < 5; i++)
                {
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_DIST].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Pressure(Pa)
                UnitConfig[ugrp, UT_PRESS_PA].UnitName = "圧力Pa";
                // Base symbol is 2 (Pa) here, with uPa and mPa below and kPa and MPa above, in
                // factors of 1000.
                UnitConfig[ugrp, UT_PRESS_PA].BaseSymbol = 2;

                UnitConfig[ugrp, UT_PRESS_PA].SymbolName[4] = "MPa";
                UnitConfig[ugrp, UT_PRESS_PA].SymbolValue[4] = 1000000;
                UnitConfig[ugrp, UT_PRESS_PA].SymbolName[3] = "kPa";
                UnitConfig[ugrp, UT_PRESS_PA].SymbolValue[3] = 1000;

                UnitConfig[ugrp, UT_PRESS_PA].SymbolName[2] = "Pa";
                UnitConfig[ugrp, UT_PRESS_PA].SymbolValue[2] = 1;

                UnitConfig[ugrp, UT_PRESS_PA].SymbolName[1] = "mPa";
                UnitConfig[ugrp, UT_PRESS_PA].SymbolValue[1] = 0.001;

                UnitConfig[ugrp, UT_PRESS_PA].SymbolName[0] = "uPa";
                UnitConfig[ugrp, UT_PRESS_PA].SymbolValue[0] = 0.000001;
                //indexのX10切り替え
                for (int i = 0; i < 5; i++)
                {
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_PRESS_PA].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Pressure(Psi)
                UnitConfig[ugrp, UT_PRESS_PSI].UnitName = "圧力psi";
                // Single symbol psi; its ten steps from 0.01 to 500 follow a 1-5 pattern and
                // include fractions.
                UnitConfig[ugrp, UT_PRESS_PSI].BaseSymbol = 0;

                UnitConfig[ugrp, UT_PRESS_PSI].SymbolName[0] = "psi";
                UnitConfig[ugrp, UT_PRESS_PSI].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 9] =  500;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 8] =  100;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 7] =  50;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 6] =  10;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 5] =  5;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 4] =  1;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 3] =  0.5;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 2] =  0.1;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 1] =  0.05;
                UnitConfig[ugrp, UT_PRESS_PSI].IndexValue[0, 0] =  0.01;

                //////////////////////
                //force(lbf)
                UnitConfig[ugrp, UT_FORCE_LBF].UnitName = "力lbf";
                // Base symbol 0 is lbf, with klbf (1000) and Mlbf (1000000) above it.
                UnitConfig[ugrp, UT_FORCE_LBF].BaseSymbol = 0;

                UnitConfig[ugrp, UT_FORCE_LBF].SymbolName[2] = "Mlbf";
                UnitConfig[ugrp, UT_FORCE_LBF].SymbolValue[2] = 1000000;
                UnitConfig[ugrp,  UT_FORCE_LBF].SymbolName[1] = "klbf";
                UnitConfig[ugrp,  UT_FORCE_LBF].SymbolValue[1] = 1000;

                UnitConfig[ugrp,UT_FORCE_LBF].SymbolName[0] = "lbf";
                UnitConfig[ugrp, UT_FORCE_LBF].SymbolValue[0] = 1;
                //indexのX10切り替え
                for (int i = 0; i < 3; i++)
                {
                    // Symbols 1 and 2 get the nine steps 1 to 500. Symbol 0 gets ten steps from
                    // 0.1 to 500 in the branch below, so only lbf reaches below 1; its top of 500
                    // stays under the first klbf step of 1000 lbf.
                    if (i != 0)
                    {
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 8] = 500;
                        UnitConfig[ugrp,UT_FORCE_LBF].IndexValue[i, 7] = 200;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 6] = 100;
                        UnitConfig[ugrp,  UT_FORCE_LBF].IndexValue[i, 5] = 50;
                        UnitConfig[ugrp,  UT_FORCE_LBF].IndexValue[i, 4] = 20;
                        UnitConfig[ugrp,  UT_FORCE_LBF].IndexValue[i, 3] = 10;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 2] = 5;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 1] = 2;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 0] = 1;
                    }
                    if (i == 0)
                    {
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 9] = 500;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 8] = 200;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 7] = 100;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 6] = 50;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 5] = 20;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 4] = 10;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 3] = 5;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 2] = 1;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 1] = 0.5;
                        UnitConfig[ugrp, UT_FORCE_LBF].IndexValue[i, 0] = 0.1;
                    }
                }

                //////////////////////
                //force(gf)
                UnitConfig[ugrp, UT_FORCE_GF].UnitName = "圧力gf";
                // Same layout as lbf with gf, kgf and tf, where tf has factor 1000000 gf.
                UnitConfig[ugrp, UT_FORCE_GF].BaseSymbol = 0;

                UnitConfig[ugrp, UT_FORCE_GF].SymbolName[2] = "tf";
                UnitConfig[ugrp, UT_FORCE_GF].SymbolValue[2] = 1000000;
                UnitConfig[ugrp, UT_FORCE_GF].SymbolName[1] = "kgf";
                UnitConfig[ugrp, UT_FORCE_GF].SymbolValue[1] = 1000;

                UnitConfig[ugrp, UT_FORCE_GF].SymbolName[0] = "gf";
                UnitConfig[ugrp, UT_FORCE_GF].SymbolValue[0] = 1;
                //indexのX10切り替え
                for (int i = 0; i < 3; i++)
                {
                    if (i != 0)
                    {
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 8] = 500;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 7] = 200;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 6] = 100;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 5] = 50;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 4] = 20;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 3] = 10;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 2] = 5;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 1] = 2;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 0] = 1;
                    }
                    if (i == 0)
                    {
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 9] = 500;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 8] = 200;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 7] = 100;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 6] = 50;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 5] = 20;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 4] = 10;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 3] = 5;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 2] = 1;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 1] = 0.5;
                        UnitConfig[ugrp, UT_FORCE_GF].IndexValue[i, 0] = 0.1;
                    }
                }

                //////////////////////
                //Magnetism(G)
                UnitConfig[ugrp, UT_MAG_G].UnitName = "磁気G";
                // Base symbol 1 (G) with mG below and kG above, each on the 1 to 500 ladder.
                UnitConfig[ugrp, UT_MAG_G].BaseSymbol = 1;

                UnitConfig[ugrp, UT_MAG_G].SymbolName[2] = "kG";
                UnitConfig[ugrp, UT_MAG_G].SymbolValue[2] = 1000;

                UnitConfig[ugrp, UT_MAG_G].SymbolName[1] = "G";
                UnitConfig[ugrp, UT_MAG_G].SymbolValue[1] = 1;

                UnitConfig[ugrp, UT_MAG_G].SymbolName[0] = "mG";
                UnitConfig[ugrp, UT_MAG_G].SymbolValue[0] = 0.001;
                //indexのX10切り替え
                for (int i = 0; i < 3; i++)
                {
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_MAG_G].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Illuminance(lux)
                UnitConfig[ugrp, UT_LUX].UnitName = "照度";
                // Same layout as the gauss slot, with mlux, lux and klux and base symbol 1.
                UnitConfig[ugrp, UT_LUX].BaseSymbol = 1;

                UnitConfig[ugrp, UT_LUX].SymbolName[2] = "klux";
                UnitConfig[ugrp, UT_LUX].SymbolValue[2] = 1000;
                UnitConfig[ugrp, UT_LUX].SymbolName[1] = "lux";
                UnitConfig[ugrp, UT_LUX].SymbolValue[1] = 1;

                UnitConfig[ugrp, UT_LUX].SymbolName[0] = "mlux";
                UnitConfig[ugrp, UT_LUX].SymbolValue[0] = 0.001;
                //indexのX10切り替え
                for (int i = 0; i < 3; i++)
                {
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp,  UT_LUX].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp,  UT_LUX].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp,  UT_LUX].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_LUX].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //sound_level(dB)
                UnitConfig[ugrp,  UT_SDLEVEL].UnitName = "音圧レベル";
                // Nine steps from 1 to 500; step 9 stays 0.
                UnitConfig[ugrp,  UT_SDLEVEL].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_SDLEVEL].SymbolName[0] = "dB";
                UnitConfig[ugrp,  UT_SDLEVEL].SymbolValue[0] = 1;
 
                //indexのX10切り替え
                UnitConfig[ugrp,  UT_SDLEVEL].IndexValue[0, 8] =  500;
                UnitConfig[ugrp, UT_SDLEVEL].IndexValue[0, 7] =  200;
                UnitConfig[ugrp, UT_SDLEVEL].IndexValue[0, 6] =  100;
                UnitConfig[ugrp,  UT_SDLEVEL].IndexValue[0, 5] =  50;
                UnitConfig[ugrp,  UT_SDLEVEL].IndexValue[0, 4] =  20;
                UnitConfig[ugrp,  UT_SDLEVEL].IndexValue[0, 3] =  10;
                UnitConfig[ugrp, UT_SDLEVEL].IndexValue[0, 2] =  5;
                UnitConfig[ugrp, UT_SDLEVEL].IndexValue[0, 1] =  2;
                UnitConfig[ugrp, UT_SDLEVEL].IndexValue[0, 0] =  1;

                //////////////////////
                //Temperature(ﾟC)
                UnitConfig[ugrp,  UT_TEMP].UnitName = "温度";
                // Ten steps from 0.05 to 1000. The symbol "℃" is not "-", so GetSymbolName returns
                // it unchanged.
                UnitConfig[ugrp,  UT_TEMP].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_TEMP].SymbolName[0] = "℃";
                UnitConfig[ugrp,  UT_TEMP].SymbolValue[0] = 1;
     
                //indexのX10切り替え
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 9] =  1000;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 8] =  500;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 7] =  100;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 6] =  50;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 5] =  10;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 4] =  5;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 3] =  1;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 2] =  0.5;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 1] =  0.1;
                UnitConfig[ugrp,  UT_TEMP].IndexValue[0, 0] =  0.05;

                //////////////////////
                //Hummidity(%)
                UnitConfig[ugrp,  UT_HUMM].UnitName = "湿度";
                // Single symbol "%" with ten steps from 0.1 to 100.
                UnitConfig[ugrp,  UT_HUMM].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_HUMM].SymbolName[0] = "%";
                UnitConfig[ugrp,  UT_HUMM].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 9] =  100;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 8] =  50;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 7] =  20;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 6] =  10;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 5] =  5;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 4] =  2;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 3] =  1;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 2] =  0.5;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 1] =  0.2;
                UnitConfig[ugrp,  UT_HUMM].IndexValue[0, 0] =  0.1;

                //////////////////////
                //pH
                UnitConfig[ugrp,  UT_PH].UnitName = "pH";
                // The symbol is "-", so GetSymbolName and GetDefaultSymbolName return an empty
                // string for this slot, while GetUnitAndSymbolName gives "pH(-)".
                UnitConfig[ugrp,  UT_PH].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_PH].SymbolName[0] = "-";
                UnitConfig[ugrp,  UT_PH].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 9] =  20;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 8] =  10;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 7] =  5;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 6] =  2;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 5] =  1;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 4] =  0.5;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 3] =  0.2;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 2] =  0.1;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 1] =  0.05;
                UnitConfig[ugrp,  UT_PH].IndexValue[0, 0] =  0.02;

                //////////////////////
                //ORP
                UnitConfig[ugrp,  UT_ORP].UnitName = "ORP";
                // The symbol text is mV but its factor is 1 in a slot of its own; no step method
                // crosses from here into the voltage symbols, which live in another slot.
                UnitConfig[ugrp,  UT_ORP].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_ORP].SymbolName[0] = "mV";
                UnitConfig[ugrp,  UT_ORP].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 9] =  500;
                UnitConfig[ugrp, UT_ORP].IndexValue[0, 8] =  200;
                UnitConfig[ugrp, UT_ORP].IndexValue[0, 7] =  100;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 6] =  50;
                UnitConfig[ugrp, UT_ORP].IndexValue[0, 5] =  20;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 4] =  10;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 3] =  5;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 2] =  2;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 1] =  1;
                UnitConfig[ugrp,  UT_ORP].IndexValue[0, 0] =  0.5;

                //////////////////////
                //Phase
                UnitConfig[ugrp,  UT_PHASE].UnitName = "位相";
                // Ten steps from 0.5 to 500.
                UnitConfig[ugrp,  UT_PHASE].BaseSymbol = 0;

                UnitConfig[ugrp,  UT_PHASE].SymbolName[0] = "deg";
                UnitConfig[ugrp,  UT_PHASE].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 9] =  500;
                UnitConfig[ugrp, UT_PHASE].IndexValue[0, 8] =  200;
                UnitConfig[ugrp, UT_PHASE].IndexValue[0, 7] =  100;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 6] =  50;
                UnitConfig[ugrp, UT_PHASE].IndexValue[0, 5] =  20;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 4] =  10;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 3] =  5;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 2] =  2;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 1] =  1;
                UnitConfig[ugrp,  UT_PHASE].IndexValue[0, 0] =  0.5;

                //////////////////////
                //Angle
                UnitConfig[ugrp,  UT_DEG].UnitName = "角度";
                UnitConfig[ugrp,  UT_DEG].BaseSymbol = 0;

                // Same symbol text "deg" as the phase slot, but a different ladder from 0.01 to
                // 500.
                UnitConfig[ugrp,  UT_DEG].SymbolName[0] = "deg";
                UnitConfig[ugrp,  UT_DEG].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 9] =  500;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 8] =  100;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 7] =  50;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 6] =  10;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 5] =  5;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 4] =  1;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 3] =  0.5;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 2] =  0.1;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 1] =  0.05;
                UnitConfig[ugrp,  UT_DEG].IndexValue[0, 0] =  0.01;

                //////////////////////
                //Distance(inch)
                UnitConfig[ugrp, UT_INCH].UnitName = "距離長さ(inch)";
                // Single symbol inch with the same ten-step ladder as the angle slot.
                UnitConfig[ugrp, UT_INCH].BaseSymbol = 0;

                //u
                UnitConfig[ugrp, UT_INCH].SymbolName[0] = "inch";
                UnitConfig[ugrp, UT_INCH].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 9] = 500;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 8] = 100;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 7] = 50;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 4] = 1;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 3] = 0.5;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 2] = 0.1;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 1] = 0.05;
                UnitConfig[ugrp, UT_INCH].IndexValue[0, 0] = 0.01;

                //////////////////////
                //Distance(cm)
                UnitConfig[ugrp, UT_DIST_CM].UnitName = "距離長さ(cm)";
                // Base symbol 2 (cm) has factor 1, so m is 100 and km 100000 here, unlike UT_DIST
                // where m is 1. mm and cm overlap in the same way as in UT_DIST.
                UnitConfig[ugrp, UT_DIST_CM].BaseSymbol = 2;

                UnitConfig[ugrp, UT_DIST_CM].SymbolName[4] = "km";
                UnitConfig[ugrp, UT_DIST_CM].SymbolValue[4] = 100000;
                UnitConfig[ugrp, UT_DIST_CM].SymbolName[3] = "m";
                UnitConfig[ugrp, UT_DIST_CM].SymbolValue[3] = 100;
                UnitConfig[ugrp, UT_DIST_CM].SymbolName[2] = "cm";
                UnitConfig[ugrp, UT_DIST_CM].SymbolValue[2] = 1;
                UnitConfig[ugrp, UT_DIST_CM].SymbolName[1] = "mm";
                UnitConfig[ugrp, UT_DIST_CM].SymbolValue[1] = 0.1;
                UnitConfig[ugrp, UT_DIST_CM].SymbolName[0] = "um";
                UnitConfig[ugrp, UT_DIST_CM].SymbolValue[0] = 0.0001;

                //indexのX10切り替え
                for (int i = 0; i < 5; i++)
                {
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 8] = 500;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 7] = 200;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 6] = 100;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 5] = 50;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 4] = 20;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 3] = 10;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 2] = 5;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 1] = 2;
                    UnitConfig[ugrp, UT_DIST_CM].IndexValue[i, 0] = 1;
                }

                //////////////////////
                //Acceleration
                UnitConfig[ugrp, UT_ACCEL].UnitName = "加速度";
                // Single symbol with ten steps from 0.01 to 500; the velocity slot below uses the
                // same ladder.
                UnitConfig[ugrp, UT_ACCEL].BaseSymbol = 0;

                UnitConfig[ugrp, UT_ACCEL].SymbolName[0] = "m/s2";
                UnitConfig[ugrp, UT_ACCEL].SymbolValue[0] = 1;

                //indexのX10切り替え
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 9] =  500;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 8] =  100;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 7] =  50;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 6] =  10;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 5] =  5;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 4] =  1;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 3] =  0.5;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 2] =  0.1;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 1] =  0.05;
                UnitConfig[ugrp, UT_ACCEL].IndexValue[0, 0] =  0.01;

                //////////////////////
                //Velocity
                UnitConfig[ugrp, UT_VELOCITY].UnitName = "速度";
                UnitConfig[ugrp, UT_VELOCITY].BaseSymbol = 0;

                UnitConfig[ugrp, UT_VELOCITY].SymbolName[0] = "cm/s";
                UnitConfig[ugrp, UT_VELOCITY].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 9] = 500;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 8] = 100;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 7] = 50;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 4] = 1;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 3] = 0.5;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 2] = 0.1;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 1] = 0.05;
                UnitConfig[ugrp, UT_VELOCITY].IndexValue[0, 0] = 0.01;

                //////////////////////
                //Displacement
                UnitConfig[ugrp, UT_DISPLACE].UnitName = "変位";
                // Single symbol with ten steps from 1 to 100000.
                UnitConfig[ugrp, UT_DISPLACE].BaseSymbol = 0;

                UnitConfig[ugrp, UT_DISPLACE].SymbolName[0] = "μm";
                UnitConfig[ugrp, UT_DISPLACE].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 9] = 100000;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 7] = 5000;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 6] = 1000;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 5] = 500;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 2] = 10;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 1] = 5;
                UnitConfig[ugrp, UT_DISPLACE].IndexValue[0, 0] = 1;

                //////////////////////
                //nT
                UnitConfig[ugrp, UT_NT].UnitName = "nT";
                // Single symbol with ten steps from 0.1 to 5000; the mV/m slot below uses the same
                // ladder.
                UnitConfig[ugrp, UT_NT].BaseSymbol = 0;

                UnitConfig[ugrp, UT_NT].SymbolName[0] = "nT";
                UnitConfig[ugrp, UT_NT].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_NT].IndexValue[0, 9] = 5000;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 8] = 1000;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 7] = 500;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 6] = 100;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 5] = 50;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 4] = 10;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 3] = 5;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 2] = 1;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 1] = 0.5;
                UnitConfig[ugrp, UT_NT].IndexValue[0, 0] = 0.1;

                //////////////////////
                //mV/m
                UnitConfig[ugrp, UT_MVPM].UnitName = "mV/m";
                UnitConfig[ugrp, UT_MVPM].BaseSymbol = 0;

                UnitConfig[ugrp, UT_MVPM].SymbolName[0] = "mV/m";
                UnitConfig[ugrp, UT_MVPM].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 9] = 5000;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 8] = 1000;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 7] = 500;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 6] = 100;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 5] = 50;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 4] = 10;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 3] = 5;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 2] = 1;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 1] = 0.5;
                UnitConfig[ugrp, UT_MVPM].IndexValue[0, 0] = 0.1;

                //////////////////////
                //TEMPE
                UnitConfig[ugrp, UT_TEMPE].UnitName = "degC";
                // Name and symbol are both "degC", with ten steps from 0.1 to 100.
                UnitConfig[ugrp, UT_TEMPE].BaseSymbol = 0;

                UnitConfig[ugrp, UT_TEMPE].SymbolName[0] = "degC";
                UnitConfig[ugrp, UT_TEMPE].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 9] = 100;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 8] = 50;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 7] = 20;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 4] = 2;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 3] = 1;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 2] = 0.5;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 1] = 0.2;
                UnitConfig[ugrp, UT_TEMPE].IndexValue[0, 0] = 0.1;

                //////////////////////
                //%RH
                UnitConfig[ugrp, UT_RHUM].UnitName = "%RH";
                // Ten steps from 0.1 to 100, the same as the degC slot.
                UnitConfig[ugrp, UT_RHUM].BaseSymbol = 0;

                UnitConfig[ugrp, UT_RHUM].SymbolName[0] = "%RH";
                UnitConfig[ugrp, UT_RHUM].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 9] = 100;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 8] = 50;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 7] = 20;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 4] = 2;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 3] = 1;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 2] = 0.5;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 1] = 0.2;
                UnitConfig[ugrp, UT_RHUM].IndexValue[0, 0] = 0.1;

                //////////////////////
                //lx
                UnitConfig[ugrp, UT_ALIGHT].UnitName = "lx";
                // Ten steps from 1 to 50000; the ppb and ppm slots below use the same ladder.
                UnitConfig[ugrp, UT_ALIGHT].BaseSymbol = 0;

                UnitConfig[ugrp, UT_ALIGHT].SymbolName[0] = "lx";
                UnitConfig[ugrp, UT_ALIGHT].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 9] = 50000;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 7] = 5000;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 6] = 1000;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 5] = 500;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 2] = 10;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 1] = 5;
                UnitConfig[ugrp, UT_ALIGHT].IndexValue[0, 0] = 1;


                //////////////////////
                //気圧hPa
                UnitConfig[ugrp, UT_BPRESS].UnitName = "hPa";
                // Ten steps from 1 to 1000.
                UnitConfig[ugrp, UT_BPRESS].BaseSymbol = 0;

                UnitConfig[ugrp, UT_BPRESS].SymbolName[0] = "hPa";
                UnitConfig[ugrp, UT_BPRESS].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 9] = 1000;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 8] = 500;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 7] = 200;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 6] = 100;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 5] = 50;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 4] = 20;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 3] = 10;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 2] = 5;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 1] = 2;
                UnitConfig[ugrp, UT_BPRESS].IndexValue[0, 0] = 1;

                //////////////////////
                //音圧dB
                UnitConfig[ugrp, UT_SNOISE].UnitName = "dB";
                // Ten steps from 0.1 to 100, unlike the 1 to 500 ladder of the UT_SDLEVEL slot,
                // which is also "dB".
                UnitConfig[ugrp, UT_SNOISE].BaseSymbol = 0;

                UnitConfig[ugrp, UT_SNOISE].SymbolName[0] = "dB";
                UnitConfig[ugrp, UT_SNOISE].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 9] = 100;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 8] = 50;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 7] = 20;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 4] = 2;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 3] = 1;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 2] = 0.5;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 1] = 0.2;
                UnitConfig[ugrp, UT_SNOISE].IndexValue[0, 0] = 0.1;

                //////////////////////
                //ETVOC
                UnitConfig[ugrp, UT_ETVOC].UnitName = "ppb";
                UnitConfig[ugrp, UT_ETVOC].BaseSymbol = 0;

                UnitConfig[ugrp, UT_ETVOC].SymbolName[0] = "ppb";
                UnitConfig[ugrp, UT_ETVOC].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 9] = 50000;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 7] = 5000;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 6] = 1000;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 5] = 500;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 2] = 10;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 1] = 5;
                UnitConfig[ugrp, UT_ETVOC].IndexValue[0, 0] = 1;

                //////////////////////
                //ECO2
                UnitConfig[ugrp, UT_ECO2].UnitName = "ppm";
                UnitConfig[ugrp, UT_ECO2].BaseSymbol = 0;

                UnitConfig[ugrp, UT_ECO2].SymbolName[0] = "ppm";
                UnitConfig[ugrp, UT_ECO2].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 9] = 50000;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 8] = 10000;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 7] = 5000;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 6] = 1000;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 5] = 500;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 4] = 100;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 3] = 50;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 2] = 10;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 1] = 5;
                UnitConfig[ugrp, UT_ECO2].IndexValue[0, 0] = 1;

                //////////////////////
                //同軸計
                UnitConfig[ugrp, UT_DISCOM].UnitName = "";
                // The empty name keeps this slot out of every list even though its symbol and
                // steps are set; its symbol text is empty too.
                UnitConfig[ugrp, UT_DISCOM].BaseSymbol = 0;

                UnitConfig[ugrp, UT_DISCOM].SymbolName[0] = "";
                UnitConfig[ugrp, UT_DISCOM].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 9] = 100;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 8] = 50;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 7] = 20;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 4] = 2;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 3] = 1;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 2] = 0.5;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 1] = 0.2;
                UnitConfig[ugrp, UT_DISCOM].IndexValue[0, 0] = 0.1;

                //////////////////////
                //補助ストローク付ハンドラ
                UnitConfig[ugrp, UT_HSTROKE].UnitName = "degC";
                // This slot has the same name, symbol and 0.1 to 100 ladder as UT_TEMPE, so
                // GetUnitList shows "29:degC" and "37:degC" and only the number tells them apart.
                UnitConfig[ugrp, UT_HSTROKE].BaseSymbol = 0;

                UnitConfig[ugrp, UT_HSTROKE].SymbolName[0] = "degC";
                UnitConfig[ugrp, UT_HSTROKE].SymbolValue[0] = 1;

                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 9] = 100;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 8] = 50;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 7] = 20;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 6] = 10;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 5] = 5;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 4] = 2;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 3] = 1;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 2] = 0.5;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 1] = 0.2;
                UnitConfig[ugrp, UT_HSTROKE].IndexValue[0, 0] = 0.1;

                //unitupd

                //以下テンポラリ単位：特生追加可能領域
                for (unit = UNIT_CHST; unit < UNIT_MAX; unit++)
                {
                    // Free slots start without a name and stay out of the lists until a load or a
                    // caller names them; symbol 0 is a blank symbol with factor 1.
                    UnitConfig[ugrp, unit].UnitName = "";
                    UnitConfig[ugrp, unit].BaseSymbol = 0;

                    UnitConfig[ugrp, unit].SymbolName[0] = "";
                    UnitConfig[ugrp, unit].SymbolValue[0] = 1;

                    // The UT_ constants here serve only as step positions 11 to 29. With the
                    // literal positions 0 to 10 below, they fill all 30 steps in a 1-2-5 pattern
                    // from 0.0001 up to 500000. For example, position UT_TEMPE (29) holds 500000
                    // and UT_FORCE_LBF (11) holds 0.5.
                    UnitConfig[ugrp, unit].IndexValue[0, UT_TEMPE] = 500000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_MVPM] = 200000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_NT] = 100000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_DISPLACE] = 50000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_VELOCITY] = 20000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_ACCEL] = 10000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_DIST_CM] = 5000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_INCH] = 2000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_DEG] = 1000;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_PHASE] = 500;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_ORP] = 200;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_PH] = 100;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_HUMM] = 50;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_TEMP] = 20;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_SDLEVEL] = 10;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_LUX] = 5;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_MAG_G] = 2;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_FORCE_GF] = 1;
                    UnitConfig[ugrp, unit].IndexValue[0, UT_FORCE_LBF] = 0.5;
                    UnitConfig[ugrp, unit].IndexValue[0, 10] = 0.2;
                    UnitConfig[ugrp, unit].IndexValue[0, 9] = 0.1;
                    UnitConfig[ugrp, unit].IndexValue[0, 8] = 0.05;
                    UnitConfig[ugrp, unit].IndexValue[0, 7] = 0.02;
                    UnitConfig[ugrp, unit].IndexValue[0, 6] = 0.01;
                    UnitConfig[ugrp, unit].IndexValue[0, 5] = 0.005;
                    UnitConfig[ugrp, unit].IndexValue[0, 4] = 0.002;
                    UnitConfig[ugrp, unit].IndexValue[0, 3] = 0.001;
                    UnitConfig[ugrp, unit].IndexValue[0, 2] = 0.0005;
                    UnitConfig[ugrp, unit].IndexValue[0, 1] = 0.0002;
                    UnitConfig[ugrp, unit].IndexValue[0, 0] = 0.0001;
                }
            }
        }

        //バイナリCopy
        public static int ConfigToBytebuff()
        {
            // Appends the whole table to MyCsBase's save buffer, slot by slot, whether a slot is
            // used or not. Each slot writes its name and base symbol, then for each symbol its
            // name, its factor and 30 steps, which is 2 + 10 × 32 = 322 fields. That makes 32 ×
            // 200 × 322 = 2,060,800 fields in all.
            int unit;
            int symbol;
            int index;
            // The result is how far MyCsBase.SaveByteCount advanced, so it measures only this
            // table's share of the buffer.
            int oldptr = MyCsBase.SaveByteCount;

            // ConfigFromBytebuff runs the same loops in the same order; the two must stay
            // identical, or every field after the first difference is read into the wrong place.
            for (int ugrp = 0; ugrp < UT_BPRESS; ugrp++)
            {
                for (unit = 0; unit < UNIT_MAX; unit++)
                {
                    //単位名　double基本シンボル
                    MyCsBase.StringToBinary(UnitConfig[ugrp, unit].UnitName);
                    MyCsBase.IntToBinary(UnitConfig[ugrp, unit].BaseSymbol);

                    for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
                    {
                        //シンボル名　シンボル値 
                        MyCsBase.StringToBinary(UnitConfig[ugrp, unit].SymbolName[symbol]);
                        MyCsBase.DoubleToBinary(UnitConfig[ugrp, unit].SymbolValue[symbol]);

                        //インデックス値
                        for (index = 0; index < INDEXVALUE_MAX; index++)
                        {
                            MyCsBase.DoubleToBinary(UnitConfig[ugrp, unit].IndexValue[symbol, index]);
                        }

                    }
                }
            }

            return (MyCsBase.SaveByteCount - oldptr);
        }
        /// <summary>
        /// Reads the table back from MyCsBase's load position in ConfigToBytebuff's exact order and
        /// returns how far MyCsBase.LoadByteCount advanced. Names and base symbols are replaced
        /// outright. Symbol names, factors and steps are stored into the arrays Initial created, so
        /// Initial must run first or the first SymbolName store throws NullReferenceException.
        /// </summary>
        public static int ConfigFromBytebuff()
        {
            int unit;
            int symbol;
            int index;
            int oldptr = MyCsBase.LoadByteCount;

            for (int ugrp = 0; ugrp < UT_BPRESS; ugrp++)
            {
                for (unit = 0; unit < UNIT_MAX; unit++)
                {
                    //単位名　double基本シンボル
                    UnitConfig[ugrp, unit].UnitName = MyCsBase.StringFromBinary();
                    // BaseSymbol is stored as read, with no range check; a value outside 0 to 9
                    // makes GetDefaultSymbolName, GetUnitListWithDefSymbol and negative-symbol
                    // lookups throw IndexOutOfRangeException later.
                    UnitConfig[ugrp, unit].BaseSymbol = MyCsBase.IntFromBinary();

                    for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
                    {
                        //シンボル名　シンボル値 
                        UnitConfig[ugrp, unit].SymbolName[symbol] = MyCsBase.StringFromBinary();
                        // Zeros read back for factors and steps mark them unused again, so the
                        // stream carries the end markers the scans rely on.
                        UnitConfig[ugrp, unit].SymbolValue[symbol] = MyCsBase.DoubleFromBinary();

                        //インデックス値
                        for (index = 0; index < INDEXVALUE_MAX; index++)
                        {
                            UnitConfig[ugrp, unit].IndexValue[symbol, index] = MyCsBase.DoubleFromBinary();
                        }
                    }
                }
            }

            return (MyCsBase.LoadByteCount - oldptr);
        }

        //単位名取得
        public static string GetUnitName(int ugrp,int unit)
        {
            // Returns an empty string for any unused slot, for example slots 38 to 99 after
            // Initial.
            return (UnitConfig[ugrp, unit].UnitName);
        }
        //基本シンボル名取得
        public static string GetSymbolName(int ugrp, int unit,int symbol)
        {
            string str;
            // A negative symbol such as -1 selects the slot's BaseSymbol, so symbol -1 for UT_VOLT
            // gives "V".
            if (symbol < 0)
                symbol = UnitConfig[ugrp, unit].BaseSymbol;
            
            str = UnitConfig[ugrp, unit].SymbolName[symbol];
            // The "-" of unitless slots becomes "", so the AD, Int, Dbl and pH slots show no
            // symbol text.
            if (str == "-")
                str = "";
            return (str);
        }
        //単位、基本シンボル名取得
        public static string GetUnitAndSymbolName(int ugrp, int unit, int symbol)
        {
            if (symbol < 0)
                symbol = UnitConfig[ugrp, unit].BaseSymbol;

            // Unlike GetSymbolName, this keeps "-": the AD slot gives "単位無A/D(-)" and voltage with
            // -1 gives "電圧(V)".
            return (UnitConfig[ugrp, unit].UnitName + "(" + UnitConfig[ugrp, unit].SymbolName[symbol] + ")");
        }

        //基本シンボル取得
        public static int GetDefaultSymbolNo(int ugrp, int unit)
        {
            // Returns the same index GetSymbolName uses when given a negative symbol.
            return (UnitConfig[ugrp, unit].BaseSymbol);
        }

        //基本シンボル名取得
        public static string GetDefaultSymbolName(int ugrp, int unit)
        {
            string str;
            // Gives the same result as GetSymbolName with a negative symbol, including the "-" to
            // "" substitution.
            str = UnitConfig[ugrp, unit].SymbolName[UnitConfig[ugrp, unit].BaseSymbol];
            if (str == "-")
                str = "";
            return (str);
        }

        //単位リスト作成
        public static void GetUnitList(int ugrp,ComboBox lst)
        {
            // Clears lst and refills it with every named slot from 0 to 199 in slot order. Named
            // free slots are included and show three-digit numbers such as "100:".
            lst.Items.Clear();

            for (int unit = 0; unit < UNIT_MAX; unit++)
            {
                if (UnitConfig[ugrp, unit].UnitName != "")
                {
                    // The text starts with a slot number of at least two digits and a colon.
                    // SetUnitListIndex and GetUnitListIndex read the selection back from the text
                    // before the colon.
                    string temp = unit.ToString("00") + ":" + UnitConfig[ugrp,unit].UnitName;
                    lst.Items.Add(temp);
                }
            }
        }
        //単位リスト２作成
        public static void GetUnitList2(int ugrp, ComboBox lst)
        {
            // Lists only free slots, from UNIT_CHST up to 100 + 100 - 4 = 196 exclusive, so slots
            // 196 to 199 never appear. Labels count from the start of the free area, so slot 105
            // shows as "05:name".
            lst.Items.Clear();

            for (int unit = UNIT_CHST; unit < (UNIT_CHST + (UNIT_MAX / 2 ) -4); unit++)
            {
                if (UnitConfig[ugrp, unit].UnitName != "")
                {
                    string temp = (unit - UNIT_CHST).ToString("00") + ":" + UnitConfig[ugrp, unit].UnitName;
                    lst.Items.Add(temp);
                }
            }
        }

        //単位リスト作成（デフォルトシンボル付）
        public static void GetUnitListWithDefSymbol(int ugrp, ComboBox lst)
        {
            // Uses the same filter and numbering as GetUnitList, with the base symbol's raw text
            // appended, for example "00:電圧(V)". "-" is not replaced, so the AD slot shows
            // "05:単位無A/D(-)".
            lst.Items.Clear();

            for (int unit = 0; unit < UNIT_MAX; unit++)
            {
                if (UnitConfig[ugrp, unit].UnitName != "")
                {
                    string temp = unit.ToString("00") + ":" + UnitConfig[ugrp, unit].UnitName + "(" + UnitConfig[ugrp, unit].SymbolName[UnitConfig[ugrp, unit].BaseSymbol] + ")";
                    lst.Items.Add(temp);
                }
            }
        }

        //単位リストインデックスセット
        public static void SetUnitListIndex(ComboBox lst,int setindex)
        {
            // Selects the first item whose leading number equals setindex. With no match it falls
            // back to item 0, and setting SelectedIndex to 0 on an empty ComboBox throws
            // ArgumentOutOfRangeException, so lst must be filled first.
            for (int i = 0; i < lst.Items.Count; i++)
            {
                int unit;
                string tuint;
                tuint = lst.Items[i].ToString();

                // If the text before the colon does not parse, unit becomes 0 and that item matches a
                // setindex of 0.
                int.TryParse(tuint.Split(':')[0], out unit);
                if (unit == setindex)
                {
                    lst.SelectedIndex = i;
                    return;
                }
            }
            lst.SelectedIndex = 0;
        }
        //単位リスト２インデックスセット
        public static void SetUnitListIndex2(ComboBox lst,int ugrp, int setindex)
        {
            // Matches by name, not by number: it drops the three-character "NN:" prefix that
            // GetUnitList2 writes and compares the rest with the name in slot setindex. setindex
            // is an absolute slot such as UNIT_CHST + 5. If two listed free slots share a name,
            // the first one wins; with no match, item 0 is selected.
            for (int i = 0; i < lst.Items.Count; i++)
            {
                string tuanme = lst.Items[i].ToString();
                // Substring throws on items shorter than three characters; GetUnitList2 items
                // always hold two digits, a colon and a non-empty name.
                tuanme = tuanme.Substring(3, tuanme.Length - 3);
                if (tuanme == UnitConfig[ugrp,setindex].UnitName)
                {
                    lst.SelectedIndex = i;
                    return;
                }
            }
            lst.SelectedIndex = 0;
        }
        //単位インデックス取得
        public static int GetUnitListIndex(ComboBox lst)
        {
            // Reads the slot number back from the selected item's text, so it fits lists from
            // GetUnitList and GetUnitListWithDefSymbol. On a GetUnitList2 list it returns the
            // label offset, for example 5 rather than 105. With nothing selected, SelectedIndex is
            // -1 and Items[-1] throws ArgumentOutOfRangeException.
            int unit;
            string tunit;
            tunit = lst.Items[lst.SelectedIndex].ToString();
            int.TryParse(tunit.Split(':')[0], out unit);

            return (unit);
        }
        //単位インデックス2取得
        public static int GetUnitListIndex2(ComboBox lst)
        {
            int unit;
            // Adds the list position, not the label, to UNIT_CHST. The result is the slot only
            // while the free slots are named without gaps from UNIT_CHST, because GetUnitList2
            // skips nameless ones: with names in slots 100 and 102, the second item yields 101.
            // With nothing selected, the result is 99.
            unit = UNIT_CHST + lst.SelectedIndex;
            
            return (unit);
        }

        //シンボルリスト取得
        public static void GetSymbolList(int ugrp, int unit, ComboBox lst)
        {
            // Adds symbol names in order up to the first zero SymbolValue, so item i is symbol i
            // and a list index can be passed back as the symbol argument. "-" is added as is, and
            // a free slot lists one blank entry.
            int symbol;
            lst.Items.Clear();

            for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
            {
                if (UnitConfig[ugrp, unit].SymbolValue[symbol] == 0)
                    break;
                else
                    lst.Items.Add(UnitConfig[ugrp, unit].SymbolName[symbol]);
            }
        }
        //シンボルの表示値からデフォルト値を算出
        public static double GetSymbolValueFromDef(int ugrp, int unit, int symbol, double value)
        {
            // Divides a base-unit value by the symbol's factor to give the number shown in that
            // symbol: 0.5 V with symbol 2 (mV, 0.001) gives 500. An unused symbol has factor 0, so
            // double division gives infinity or NaN instead of throwing.
            double symrate = UnitConfig[ugrp, unit].SymbolValue[symbol];

            value = value / symrate;

            return (value);
        }

        //デフォルト値からシンボルの表示値を算出
        public static double GetDefValueFromSymbol(int ugrp, int unit, int symbol, double value)
        {
            // Inverse of GetSymbolValueFromDef: multiplies by the factor, so 500 in mV (0.001)
            // gives 0.5 V. An unused symbol gives 0.
            double symrate = UnitConfig[ugrp, unit].SymbolValue[symbol];

            value = value * symrate;

            return (value);
        }


        //<上位単位に変化>シンボル選択とインデックス値取得
        public static bool IncUnitSymbolValue(int ugrp, int unit,ref int symbol,ref double divvalue)
        {
            // Finds the next larger scale. orgdiv is the current scale in base units, symbol
            // factor × step. Symbols are scanned upward, and each ladder upward, until the first
            // product strictly above orgdiv. Example: voltage symbol 3 (V) with divvalue 2 gives
            // orgdiv 2, and V step 5 is the first product above it, so the result is symbol 3,
            // divvalue 5.
            int index;
            int sym=0;
            int idx=0;
            // The incoming symbol must be a valid index. It is read here, before the loop reuses
            // the ref parameter as its counter and so overwrites the caller's variable during the
            // scan.
            double orgdiv = UnitConfig[ugrp, unit].SymbolValue[symbol] * divvalue;
            double samplediv;

            //下の値から見つける
            sym = -1;
            idx = -1;
            bool bFound = false;
            // Needs factors and steps filled without gaps from 0, because the first zero factor or
            // step ends that part of the scan.
            for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
            {
                //symbol無ければ終了
                if (UnitConfig[ugrp, unit].SymbolValue[symbol] == 0)
                    break;

                //見つかった時点で更新
                sym = symbol;
                for (index = 0; index < INDEXVALUE_MAX; index++)
                {
                    //indexの値が０になったら終了
                    if (UnitConfig[ugrp, unit].IndexValue[symbol, index] == 0)
                        break;

                    //見つかった時点で更新
                    idx = index;

                    //比較対象値を算出
                    samplediv = UnitConfig[ugrp, unit].SymbolValue[symbol] * UnitConfig[ugrp, unit].IndexValue[symbol, index];

                    if (samplediv > orgdiv)
                    {
                        sym = symbol;
                        idx = index;
                        bFound = true;
                        break;
                    }

                }
                if (bFound == true)
                    break;
            }
            // If no product exceeds orgdiv, sym and idx still hold the last symbol and step
            // scanned, so the method returns true with the top scale; for example, 500 GV stays
            // 500 GV. It returns false when symbol 0 has factor 0, and the caller's symbol is then
            // left at 0.
            if ((sym == -1) && (idx == -1))
                return false;

            symbol = sym;
            divvalue = UnitConfig[ugrp, unit].IndexValue[sym, idx];

            return true;
        }
        //<下位単位に変化>シンボル選択とインデックス値取得
        public static bool DecUnitSymbolValue(int ugrp, int unit, ref int symbol, ref double divvalue)
        {
            // Mirror of IncUnitSymbolValue for the next smaller scale. Symbols and steps are
            // scanned from the top down, skipping zeros instead of stopping at them, until the
            // first product strictly below orgdiv. From V with divvalue 1 (orgdiv 1), no V step is
            // below 1, so the first hit is mV step 500, which is 0.5 V.
            int index;
            int sym = 0;
            int idx = 0;
            double orgdiv = UnitConfig[ugrp, unit].SymbolValue[symbol] * divvalue;
            // Kept so that a failed search can hand the caller's symbol back unchanged.
            int orgsym = symbol;
            double samplediv;

            //上の値から見つける
            sym = -1;
            idx = -1;
            bool bFound = false;
            for (symbol = (SYMBOL_MAX - 1); symbol >= 0; symbol--)
            {
                if (UnitConfig[ugrp, unit].SymbolValue[symbol] == 0)
                    continue;

                for (index = (INDEXVALUE_MAX - 1); index >= 0; index--)
                {
                    if (UnitConfig[ugrp, unit].IndexValue[symbol, index] == 0)
                        continue;

                    samplediv = UnitConfig[ugrp, unit].SymbolValue[symbol] * UnitConfig[ugrp, unit].IndexValue[symbol, index];

                    if (samplediv < orgdiv)
                    {
                        sym = symbol;
                        idx = index;
                        bFound = true;
                        break;
                    }
                }
                if (bFound == true)
                    break;
            }

            // No product lies below orgdiv, for example nV with divvalue 1 in voltage. symbol is
            // restored and divvalue left as it was, so false means the scale is already the
            // smallest.
            if ((sym == -1) && (idx == -1))
            {
                symbol = orgsym;
                return false;
            }

            symbol = sym;
            divvalue = UnitConfig[ugrp, unit].IndexValue[sym, idx];

            return true;
        }


        //最小値を超えるシンボル取得
        public static bool GetUnitSymbolOverMin(int ugrp, int unit, double value, ref int symbol, ref double divvalue)
        {
            // Picks the smallest scale that still covers value, which is given in base units: the
            // first product at or above value, scanning symbols and steps upward. For voltage and
            // a value of 0.03, the nV and uV ladders top out below it and mV step 50 (0.05 V) is
            // the first to reach it, giving symbol 2, divvalue 50. Above the largest product it
            // returns the top entry with true.
            int index;
            int sym = 0;
            int idx = 0;
            double orgdiv = value;
            double samplediv;

            //下の値から見つける
            sym = -1;
            idx = -1;
            bool bFound = false;
            for (symbol = 0; symbol < SYMBOL_MAX; symbol++)
            {
                //symbol無ければ終了
                if (UnitConfig[ugrp, unit].SymbolValue[symbol] == 0)
                    break;

                //見つかった時点で更新
                sym = symbol;
                for (index = 0; index < INDEXVALUE_MAX; index++)
                {
                    //indexの値が０になったら終了
                    if (UnitConfig[ugrp, unit].IndexValue[symbol, index] == 0)
                        break;

                    //見つかった時点で更新
                    idx = index;

                    //比較対象値を算出
                    samplediv = UnitConfig[ugrp, unit].SymbolValue[symbol] * UnitConfig[ugrp, unit].IndexValue[symbol, index];

                    // >= lets an exact match keep its own scale, whereas the > in
                    // IncUnitSymbolValue moves past an equal product.
                    if (samplediv >= orgdiv)
                    {
                        sym = symbol;
                        idx = index;
                        bFound = true;
                        break;
                    }

                }
                if (bFound == true)
                    break;
            }

            // Uses || where IncUnitSymbolValue uses &&, so false comes back whenever no step was
            // scanned at all, not only when there are no symbols. The ref symbol is not restored
            // and holds wherever the scan stopped.
            if ((sym == -1) || (idx == -1))
                return false;

            symbol = sym;
            divvalue = UnitConfig[ugrp, unit].IndexValue[sym, idx];

            return true;
        }


    }

    // 単位グループ (MsrUnit.UNIT_DGRP と同じ値)
    static class MsrUnitGroup
    {
        /// <summary>
        /// Usable as the ugrp argument. Initial gives all 32 group rows the same tables, so group 0
        /// matches every other group until a load or a caller changes one.
        /// </summary>
        public const int Time = MsrUnit.UNIT_DGRP;
    }
}
