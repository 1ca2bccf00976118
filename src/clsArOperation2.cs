/*
 * Evaluates arithmetic channel definitions such as "ch10=2*sin(ch1)+powx(ch2,3)" for one sample
 * and passes the result to MsrChannel.AppendChannelData. CalcOperation resets the static state and
 * calls ParseArOperation. That method splits the definition by parenthesis depth into up to three
 * nested levels of groups, stores each level's text with every child group replaced by a ")"
 * placeholder, and records which math function names each group. The levels are then evaluated
 * deepest first: ParseOperationFormula turns one level's flat text into sum-of-products tables,
 * and CalcOperationFormula evaluates those tables right away, reading placeholder values from the
 * level below. All of this state lives in static fields shared by every call, so one evaluation
 * must finish before another starts.
 */
using System;

namespace Labdaq7
{
	/// <summary>
	/// 연산파형 설정
	/// </summary>
	class clsArOperation2
	{
        /// <summary>
        /// Maximum number of child groups under one parent at each level. The Level arrays are
        /// sized by it, and ParseArOperation fails when a seventh group opens under the same
        /// parent.
        /// </summary>
        const int OPE_MAX = 6;
        /// <summary>
        /// Depth limit for parentheses. ParseArOperation fails as soon as the running depth reaches
        /// this value, so at most three nested levels are accepted.
        /// </summary>
        const int OPE_LEVEL_MAX = 4;
        /// <summary>
        /// A name's position in this list is the function code stored in the HeaderIndex arrays and
        /// switched on in CalcOperationFormula (0 is Abs and 15 is Powx), so the order must not
        /// change. The order also settles suffix overlaps in ParseOperationHeader: "acos" ends with
        /// "cos", but Acos is tested first.
        /// </summary>
        static string[] MathFuncList = { "Abs", "Acos", "Asin", "Atan", "Cos", "Cosh", "Exp", "Log", "Log10",
            "Pow2", "Sin", "Sinh", "Sqrt", "Tan", "Tanh", "Powx"};
        /// <summary>
        /// Must equal the length of MathFuncList, because ParseOperationHeader indexes the list up
        /// to this count.
        /// </summary>
        const int MATH_FUNC_MAX = 16;
        /// <summary>
        /// Capacity of the term tables. ParseOperationFormula reads at most this many +/- terms and
        /// at most PRD_ITEM_MAX factors per term.
        /// </summary>
        const int ADD_ITEM_MAX = 16;
        const int PRD_ITEM_MAX = 16;
        #region 파싱시 내부 변수
        /// <summary>
        /// Output channel number taken from the "chN" text left of "=". CalcOperation writes the
        /// final value to this channel.
        /// </summary>
        static int OutChannelIndex;
        /// <summary>
        /// Count of closed top-level groups. It is also the slot for the next group, because a
        /// group takes its slot from this count when it opens and the count rises only when the
        /// group closes.
        /// </summary>
        static int OperaterLevel1Num;
        /// <summary>
        /// Same counting as OperaterLevel1Num, one count per level-1 parent, and in the next array
        /// one per level-2 parent path.
        /// </summary>
        static int[] OperaterLevel2Num = new int[OPE_MAX];
        static int[,] OperaterLevel3Num = new int[OPE_MAX, OPE_MAX];

        /// <summary>
        /// Top-level formula text with each group replaced by a single ")". For "2*sin(ch1)+3" it
        /// holds "2*sin)+3" until the function name is removed.
        /// </summary>
        static string OperaterLevel0Formura;
        /// <summary>
        /// Text collected since the previous parenthesis at the moment a group opened, e.g.
        /// "2*sin". Only the function name at its end is used.
        /// </summary>
        static string[] OperaterLevel1Header = new string[OPE_MAX];
        static string[,] OperaterLevel2Header = new string[OPE_MAX, OPE_MAX];
        static string[,,] OperaterLevel3Header = new string[OPE_MAX, OPE_MAX, OPE_MAX];

        /// <summary>
        /// MathFuncList index found at the end of each header, or -1 when the group is plain
        /// parentheses.
        /// </summary>
        static int[] OperaterLevel1HeaderIndex = new int[OPE_MAX];
        static int[,] OperaterLevel2HeaderIndex = new int[OPE_MAX, OPE_MAX];
        static int[,,] OperaterLevel3HeaderIndex = new int[OPE_MAX, OPE_MAX, OPE_MAX];

        /// <summary>
        /// Text inside each group, built the same way as the top-level formula, with deeper groups
        /// shown as ")" placeholders.
        /// </summary>
        static string[] OperaterLevel1Formura = new string[OPE_MAX];
        static string[,] OperaterLevel2Formura = new string[OPE_MAX, OPE_MAX];
        static string[,,] OperaterLevel3Formura = new string[OPE_MAX, OPE_MAX, OPE_MAX];

        /// <summary>
        /// Result of the last CalcOperation. The level arrays below hold group results, which
        /// parent levels read in CalcOperationFormula.
        /// </summary>
        public static double OperaterLevel0Value;
        static double[] OperaterLevel1Value = new double[OPE_MAX];
        static double[,] OperaterLevel2Value = new double[OPE_MAX, OPE_MAX];
        static double[,,] OperaterLevel3Value = new double[OPE_MAX, OPE_MAX, OPE_MAX];

        /// <summary>
        /// Term sign codes stored in FormAddSign.
        /// </summary>
        const int PLUS_ATYPE = 0;
        const int MINUS_ATYPE = 1;

        /// <summary>
        /// Operator code stored before each factor. TOP marks the first factor of a term, which
        /// sets the running product instead of combining with it.
        /// </summary>
        const int TOP_PTYPE = 0;
        const int MUL_PTYPE = 1;
        const int DIV_PTYPE = 2;

        /// <summary>
        /// Factor kinds: a constant, a channel sample, or a ")" placeholder that stands for a child
        /// group's result.
        /// </summary>
        const int CON_VTYPE = 0;
        const int CHA_VTYPE = 1;
        const int FUN_VTYPE = 2;

        const int ADD_STAGE = 0;
        const int PRD_STAGE = 1;

        /// <summary>
        /// Sum-of-products tables filled by ParseOperationFormula for one level's text and read by
        /// the next CalcOperationFormula call. Each new parse overwrites them.
        /// </summary>
        static int FormAddNum;
        static int[] FormAddSign = new int[ADD_ITEM_MAX];

        /// <summary>
        /// For each term: the factor count, and for each factor its operator, kind, constant value,
        /// and channel number or placeholder ordinal.
        /// </summary>
        static int[] FormPrdNum = new int[ADD_ITEM_MAX];
        static int[,] FormPrdType = new int[ADD_ITEM_MAX, ADD_ITEM_MAX];
        static int[,] FormPrdValueType = new int[ADD_ITEM_MAX, ADD_ITEM_MAX];
        static double[,] FormPrdValueConst = new double[ADD_ITEM_MAX, ADD_ITEM_MAX];
        static int[,] FormPrdValueIndex = new int[ADD_ITEM_MAX, ADD_ITEM_MAX];
        #endregion
        /// <summary>
        /// 연산파형관련 내부변수를 초기화한다.
        /// </summary>
        public static void ClearOperater()
        {
            // ParseArOperation appends to the formula strings and raises the counts without
            // resetting them, so this must run before each parse. CalcOperation calls it first.
            OutChannelIndex = 0;
            OperaterLevel1Num = 0;
            OperaterLevel0Formura = "";
            OperaterLevel0Value = 0;

            for (int i = 0; i < OPE_MAX; i++)
            {
                OperaterLevel2Num[i] = 0;
                OperaterLevel1Header[i] = "";
                // -1 means no math function. CalcOperationFormula then passes the child value
                // through unchanged.
                OperaterLevel1HeaderIndex[i] = -1;
                OperaterLevel1Formura[i] = "";
                OperaterLevel1Value[i] = 0;

                for (int j = 0; j < OPE_MAX; j++)
                {
                    OperaterLevel3Num[i, j] = 0;
                    OperaterLevel2Header[i, j] = "";
                    OperaterLevel2HeaderIndex[i, j] = -1;
                    OperaterLevel2Formura[i, j] = "";
                    OperaterLevel2Value[i, j] = 0;

                    for (int k = 0; k < OPE_MAX; k++)
                    {
                        OperaterLevel3Header[i, j, k] = "";
                        OperaterLevel3HeaderIndex[i, j, k] = -1;
                        OperaterLevel3Formura[i, j, k] = "";
                        OperaterLevel3Value[i, j, k] = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 연산파형관련 계산변수를 초기화한다
        /// </summary>
        public static void ClearFormura()
        {
            // Called at the start of each ParseOperationFormula so the tables describe only the
            // formula just parsed.
            FormAddNum = 0;
            for (int i = 0; i < ADD_ITEM_MAX; i++)
            {
                FormAddSign[i] = 0;
                FormPrdNum[i] = 0;
                for (int j = 0; j < ADD_ITEM_MAX; j++)
                {
                    FormPrdType[i, j] = 0;
                    FormPrdValueType[i, j] = 0;
                    FormPrdValueConst[i, j] = 0;
                    FormPrdValueIndex[i, j] = 0;
                }
            }
        }
        /// <summary>
        /// 연산파형 수식을 해석한다.
        /// 수식은 최고 4단계까지 지원한다.
        /// </summary>
        public static bool ParseArOperation(string arString)
        {
            // Any failure returns false, and the static fields may be partly filled at that point.
            if (arString == null)
                return false;

            // Lower-casing makes "CH1" and "Sin" match "ch1" and "sin". Every later comparison
            // works on lower-case text.
            string rString = arString.ToLower();
            int rLen = rString.Length;
            int i, j, k, u;

            //헤더와 수식 구분
            string hString = "";
            string fString = "";
            int eqNum = 0;
            // Spaces are dropped and every "=" is dropped. Characters before the first "=" form
            // the header, and all characters after it form the formula.
            for (i = 0; i < rLen; i++)
            {
                string ch = rString.Substring(i, 1);
                if (ch == " ")
                    continue;

                if (ch == "=")
                {
                    eqNum++;
                }
                else if (eqNum == 0)
                {
                    hString += ch;
                }
                else
                {
                    fString += ch;
                }
            }

            // Both sides must hold text, so "ch1=" and "=ch2" fail.
            if (hString == "" || fString == "")
                return false;

            rLen = fString.Length;
            int refLevel = 0;
            // Depth pre-check: the running depth must stay below OPE_LEVEL_MAX and must end at
            // zero. "((ch1))" peaks at 2 and passes. "((((x))))" reaches 4 at its fourth "(" and
            // fails.
            for (i = 0; i < rLen; i++)
            {
                string ch = fString.Substring(i, 1);
                if (ch == "(")
                {
                    refLevel++;
                    if (refLevel >= OPE_LEVEL_MAX)
                        return false;
                }
                else if (ch == ")")
                {
                    refLevel--;
                }
            }

            if(refLevel != 0)
                return false;

            int myIndex = -1;
            
            // The header must be "ch" followed by an integer below 96, e.g. "ch10" gives output
            // channel 10. Any other header leaves myIndex at -1, which fails below.
            string ch2 = hString.Substring(0, 2);
            if (ch2 == "ch")
            {
                string s;
                s = hString.Substring(2);
                if (!int.TryParse(s, out myIndex))
                    return false;
                if (myIndex < 96 == false)
                    return false;
            }

            if (myIndex == -1)
                return false;

            OutChannelIndex = myIndex;

            //괄호내 ,문자를 ")+("문자로 변경
            int cLevel = 0;
            // Rewrites each comma inside a group as ")+(" and wraps the group's contents in one
            // more pair of parentheses, so each argument becomes its own child group. For example,
            // "powx(ch1,2)" becomes "powx((ch1)+(2))". openPos records where the extra "(" goes,
            // and commaOpen records that a closing ")" is owed when the group ends.
            bool[] commaOpen = new bool[OPE_LEVEL_MAX];
            int[] openPos = new int[OPE_LEVEL_MAX];
            string bString = "";
            for (i = 0; i < rLen; i++)
            {
                string ch = fString.Substring(i, 1);
                if (ch == "(")
                {
                    cLevel++;
                    // Position just after the "(" being appended. The extra "(" is inserted here
                    // when the group meets its first comma.
                    openPos[cLevel] = bString.Length + 1;
                    bString += ch;
                }
                else if (ch == ")")
                {
                    // Closes the wrapper opened at the first comma before the group's own ")" is
                    // added.
                    if (cLevel > 0 && commaOpen[cLevel])
                    {
                        bString += ")";
                        commaOpen[cLevel] = false;
                    }
                    cLevel--;
                    bString += ch;
                }
                else if (ch == ",")
                {
                    // A comma outside every group has no argument list to belong to, so it fails.
                    if (cLevel > 0)
                    {
                        if (!commaOpen[cLevel])
                        {
                            commaOpen[cLevel] = true;
                            // Inserted only once per group. Later commas at the same level just
                            // add ")+(".
                            bString = bString.Insert(openPos[cLevel], "(");
                        }
                        bString += ")+(";
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    bString += ch;
                }
            }

            // The rewrite adds one nesting level to any group that holds a comma, and the
            // pre-check did not count that level. A comma at depth 3 therefore reaches depth 4 in
            // the next pass and fails there.
            rString = bString;

            //괄호분석
            rLen = rString.Length;
            // Splits the rewritten text by depth. fIndex1 to fIndex3 hold the slot path of the
            // group open at each level. sBuffer holds the characters since the last parenthesis
            // and becomes the header when a "(" appears.
            int rLevel = 0;
            int fIndex1 = -1;
            int fIndex2 = -1;
            int fIndex3 = -1;
            string sBuffer = "";

            for (i = 0; i < rLen; i++)
            {
                string strMyChar = rString.Substring(i, 1);
                if (strMyChar == "(")
                {
                    // Opening a group takes the next slot under the current parent (the parent's
                    // count, which rises only on close) and stores the header. The "(" itself goes
                    // into no formula.
                    switch (rLevel)
                    {
                        case 0:
                            fIndex1 = OperaterLevel1Num;
                            if (fIndex1 >= OPE_MAX)
                                return false;
                            OperaterLevel1Header[fIndex1] = sBuffer;
                            break;
                        case 1:
                            fIndex2 = OperaterLevel2Num[fIndex1];
                            if (fIndex2 >= OPE_MAX)
                                return false;
                            OperaterLevel2Header[fIndex1, fIndex2] = sBuffer;
                            break;
                        case 2:
                            fIndex3 = OperaterLevel3Num[fIndex1, fIndex2];
                            if (fIndex3 >= OPE_MAX)
                                return false;
                            OperaterLevel3Header[fIndex1, fIndex2, fIndex3] = sBuffer;
                            break;
                        // A fourth nested level has no storage.
                        case 3:
                            return false;
                    }
                    rLevel++;
                    sBuffer = "";
                }
                else if (strMyChar == ")")
                {
                    // Closing a group counts it in its parent and then writes a ")" into the
                    // parent's formula at the group's position. Tracing "2*sin(ch1)+3" gives level
                    // 0 the text "2*sin)+3", and group 0 the text "ch1" with header "2*sin".
                    switch (rLevel)
                    {
                        case 0:
                            // A ")" with no open group fails.
                            return false;
                        case 1:
                            OperaterLevel1Num++;
                            break;
                        case 2:
                            OperaterLevel2Num[fIndex1]++;
                            break;
                        case 3:
                            OperaterLevel3Num[fIndex1, fIndex2]++;
                            break;
                    }
                    rLevel--;
                    switch (rLevel)
                    {
                        case 0:
                            OperaterLevel0Formura += strMyChar;
                            fIndex1 = -1;
                            break;
                        case 1:
                            OperaterLevel1Formura[fIndex1] += strMyChar;
                            fIndex2 = -1;
                            break;
                        case 2:
                            OperaterLevel2Formura[fIndex1, fIndex2] += strMyChar;
                            fIndex3 = -1;
                            break;
                        case 3:
                            OperaterLevel3Formura[fIndex1, fIndex2, fIndex3] += strMyChar;
                            break;
                    }

                    sBuffer = "";
                }
                else
                {
                    // Any other character belongs to the formula of the innermost open group and
                    // is also added to the header buffer.
                    switch (rLevel)
                    {
                        case 0:
                            OperaterLevel0Formura += strMyChar;
                            break;
                        case 1:
                            OperaterLevel1Formura[fIndex1] += strMyChar;
                            break;
                        case 2:
                            OperaterLevel2Formura[fIndex1, fIndex2] += strMyChar;
                            break;
                        case 3:
                            OperaterLevel3Formura[fIndex1, fIndex2, fIndex3] += strMyChar;
                            break;
                    }
                    sBuffer += strMyChar;
                }
            }

            // Turns each header into a function code. Where a function is found, its name is
            // deleted from the parent formula so that only the placeholder remains.
            for (i = 0; i < OperaterLevel1Num; i++)
            {
                k = ParseOperationHeader(OperaterLevel1Header[i]);
                OperaterLevel1HeaderIndex[i] = k;
                if (k >= 0)
                {
                    rString = RemoveFuncName(OperaterLevel0Formura, MathFuncList[k].ToLower());
                    OperaterLevel0Formura = rString;
                }
                for (j = 0; j < OperaterLevel2Num[i]; j++)
                {
                    k = ParseOperationHeader(OperaterLevel2Header[i, j]);
                    OperaterLevel2HeaderIndex[i, j] = k;
                    if (k >= 0)
                    {
                        rString = RemoveFuncName(OperaterLevel1Formura[i], MathFuncList[k].ToLower());
                        OperaterLevel1Formura[i] = rString;
                    }
                    for (u = 0; u < OperaterLevel3Num[i, j]; u++)
                    {
                        k = ParseOperationHeader(OperaterLevel3Header[i, j, u]);
                        OperaterLevel3HeaderIndex[i, j, u] = k;
                        if (k >= 0)
                        {
                            rString = RemoveFuncName(OperaterLevel2Formura[i, j], MathFuncList[k].ToLower());
                            OperaterLevel2Formura[i, j] = rString;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Removes the function name in front of the first ")" placeholder that it directly precedes.
        /// </summary>
        private static string RemoveFuncName(string formura, string name)
        {
            // Only the name is removed and the ")" stays, e.g. "2*sin)+3" with "sin" gives
            // "2*)+3". If the name is not directly followed by ")", the text is returned
            // unchanged.
            int pos = formura.IndexOf(name + ")", StringComparison.Ordinal);
            if (pos < 0)
                return formura;
            return formura.Remove(pos, name.Length);
        }
        /// <summary>
        /// Returns the index of the first MathFuncList entry the header ends with, or -1. Only the
        /// end of the header counts, so "2*sin" and "+sin" both give 10 (Sin), while a name that
        /// appears elsewhere in the header is ignored.
        /// </summary>
        public static int ParseOperationHeader(string header)
        {
            int i;
            int hLen = header.Length;
            for (i = 0; i < MATH_FUNC_MAX; i++)
            {
                string str;
                string mathFunc = MathFuncList[i].ToLower();
                int mLen = mathFunc.Length;
                // A header shorter than a name cannot end with it, and this check also keeps
                // Substring within range.
                if (hLen - mLen >= 0)
                {
                    str = header.Substring(hLen - mLen, mLen);
                    if (str == mathFunc)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }
        public static bool ParseOperationFormula(string formula)
        {
            // Parses one level's flat text as a sum of products. The text may start with a sign,
            // its terms are joined by "+" or "-", and each term is a chain of factors joined by
            // "*" or "/". A factor is ")", "ch" plus digits, or digits and dots. For example,
            // "2*ch3-)/4" gives term 0 = +[2, *ch3] and term 1 = -[), /4]. An unexpected character
            // returns false, and empty text gives zero terms and returns true.
            int i, j, k, l;

            ClearFormura();

            int fLen = formula.Length;
            string str;
            int ich;
            int chNo;
            double dvalue;
            bool boo;
            i = 0;

            FormAddNum = 0;
            for (j = 0; j < ADD_ITEM_MAX; j++)
            {
                if (i >= fLen)
                    break;

                str = MyCsBase.SubString(formula, i, 1);
                // Only the first term may omit its sign. Each later term starts with i on the "+"
                // or "-" where the factor loop stopped.
                if (j == 0)
                {
                    if (str == "+")
                    {
                        FormAddSign[j] = PLUS_ATYPE;
                        i++;
                    }
                    else if (str == "-")
                    {
                        FormAddSign[j] = MINUS_ATYPE;
                        i++;
                    }
                    else
                    {
                        FormAddSign[j] = PLUS_ATYPE;
                    }
                }
                else
                {
                    if (str == "+")
                    {
                        FormAddSign[j] = PLUS_ATYPE;
                    }
                    else if (str == "-")
                    {
                        FormAddSign[j] = MINUS_ATYPE;
                    }
                    else
                    {
                        return false;
                    }

                    i++;
                }

                // k numbers the placeholders within this term and restarts at 0 for each term.
                k = 0;
                FormPrdNum[j] = 0;
                for (l = 0; l < PRD_ITEM_MAX; l++)
                {
                    if (i >= fLen)
                        break;
                    str = MyCsBase.SubString(formula, i, 1);
                    string ch2 = MyCsBase.SubString(formula, i, 2);
                    // The first factor has no operator, and each later factor must begin with "*"
                    // or "/".
                    if (l == 0)
                    {
                        FormPrdType[j, l] = TOP_PTYPE;
                    }
                    else
                    {
                        if (str == "*")
                        {
                            FormPrdType[j, l] = MUL_PTYPE;
                        }
                        else if (str == "/")
                        {
                            FormPrdType[j, l] = DIV_PTYPE;
                        }
                        else
                        {
                            return false;
                        }

                        i++;
                    }

                    str = MyCsBase.SubString(formula, i, 1);
                    ch2 = MyCsBase.SubString(formula, i, 2);
                    int valueType;
                    // ")" is a child group's result. Which child it refers to is decided during
                    // evaluation, by order of appearance.
                    if (str == ")")
                    {
                        valueType = FUN_VTYPE;
                        i++;

                        FormPrdValueType[j, l] = valueType;
                        FormPrdValueConst[j, l] = 0.0;
                        FormPrdValueIndex[j, l] = k;
                        FormPrdNum[j]++;
                        k++;

                        // A following "+" or "-" ends the term. Any other character is left for
                        // the next factor, which must then begin with an operator. The channel and
                        // constant branches below end the same way.
                        if (i >= fLen)
                            break;
                        str = MyCsBase.SubString(formula, i, 1);
                        if (str == "+" || str == "-")
                        {
                            break;
                        }
                    }
                    else
                    {
                        // "ch" followed by digits is a channel factor, e.g. "ch12" reads channel
                        // 12.
                        if (ch2 == "ch")
                        {
                            valueType = CHA_VTYPE;
                            i++;
                            i++;
                            boo = GetIntFromStr(formula, i, out ich, out chNo);
                            if (!boo)
                                return false;

                            valueType = CHA_VTYPE;
                            i = ich;

                            FormPrdValueType[j, l] = valueType;
                            FormPrdValueConst[j, l] = 0.0;
                            FormPrdValueIndex[j, l] = chNo;
                            FormPrdNum[j]++;

                            if (i >= fLen)
                                break;
                            str = MyCsBase.SubString(formula, i, 1);
                            if (str == "+" || str == "-")
                            {
                                break;
                            }
                        }
                        else
                        {
                            // Anything else must start a number. A sign cannot start a factor, so
                            // "2*-3" fails here because no digits are read.
                            boo = GetDoubleFromStr(formula, i, out ich, out dvalue);
                            if (!boo)
                                return false;
                            
                            valueType = CON_VTYPE;
                            i = ich;

                            FormPrdValueType[j, l] = CON_VTYPE;
                            FormPrdValueConst[j, l] = dvalue;
                            FormPrdValueIndex[j, l] = 0;
                            FormPrdNum[j]++;

                            if (i >= fLen)
                                break;
                            str = MyCsBase.SubString(formula, i, 1);
                            if (str == "+" || str == "-")
                            {
                                break;
                            }
                        }
                    }
                }

                // Counts the term just finished, including one that ended because the text ran
                // out.
                FormAddNum++;
            }

            return true;
        }
        /// <summary>
        /// 연산파형설정 수식에서, 채널번호를 구한다
        /// </summary>
        public static bool GetIntFromStr(string formula, int index, out int nextIndex, out int chIndex)
        {
            // Reads the run of ASCII digits that starts at index. On success, nextIndex is the
            // first position after the digits: "ch12*2" at index 2 gives chIndex 12 and nextIndex
            // 4. No digits, or a run too large for int, returns false with nextIndex left at index
            // and chIndex at 0.
            nextIndex = index;
            chIndex = 0;
            int len = formula.Length;
            int i;
            int ich = 0;
            string strch;
            string str = "";
            
            for (i = index; i < len; i++)
            {
                strch = formula.Substring(i, 1);
                if (strch == "0" || strch == "1" || strch == "2" || strch == "3" || strch == "4"
                    || strch == "5" || strch == "6" || strch == "7" || strch == "8" || strch == "9"
                    )
                {
                    str += strch;
                    index++;
                }
                else
                {
                    break;
                }
            }

            bool boo = int.TryParse(str, out ich);
            if (!boo)
                return false;

            nextIndex = index;
            chIndex = ich;
            return true;
        }
        /// <summary>
        /// 연산파형설정 수식에서, 문자열에서 실수값을 구한다
        /// </summary>
        public static bool GetDoubleFromStr(string formula, int index, out int nextIndex, out double value)
        {
            // Same scan as GetIntFromStr, but dots are accepted too, and double.TryParse decides
            // whether the text is valid. "2.5*ch1" at index 0 gives 2.5 and nextIndex 3. Exponent
            // letters are not scanned, so "1e3" yields 1 and leaves "e3" for the caller.
            nextIndex = index;
            value = 0.0;
            int len = formula.Length;
            int i;
            double dvalue = 0.0;
            string strch;
            string str = "";

            for (i = index; i < len; i++)
            {
                strch = formula.Substring(i, 1);
                if (strch == "0" || strch == "1" || strch == "2" || strch == "3" || strch == "4"
                    || strch == "5" || strch == "6" || strch == "7" || strch == "8" || strch == "9"
                    || strch == "."
                   )
                {
                    str += strch;
                    index++;
                }
                else
                {
                    break;
                }
            }

            bool boo = double.TryParse(str, out dvalue);
            if (!boo)
                return false;

            nextIndex = index;
            value = dvalue;
            return true;
        }
        /// <summary>
        /// 연산수식를 해석해서, 파형을 만들어 낸다.
        /// </summary>
        public static bool CalcOperationFormula(bool debugOn, int cgHandle, int dataNum, int opLevel, 
            int opIndex1, int opIndex2, int opIndex3, out double formValue)
        {
            // Evaluates the tables left by the preceding ParseOperationFormula call. opLevel is
            // the depth of the formula, and opIndex1 and opIndex2 are its slot path; opIndex3 is
            // used only in the debug line. It always returns true and delivers the result in
            // formValue.
            formValue = 0.0;
            int i, j, k, l, m;
            double dFormValue = 0.0;
            double dValue;
           
            // l counts placeholders across all terms of this formula, so the n-th ")" met reads
            // child n under the current slot path.
            l = 0;
            for (i = 0; i < FormAddNum; i++)
            {
                double dAddSign;

                if (FormAddSign[i] == PLUS_ATYPE)
                {
                    dAddSign = 1.0;
                }
                else
                {
                    dAddSign = -1.0;
                }

                double dSubFormValue = 0.0;

                for (j = 0; j < FormPrdNum[i]; j++)
                {
                    double dPrdValue = 0.0;

                    switch (FormPrdValueType[i, j])
                    {
                        case CON_VTYPE:
                            dPrdValue = FormPrdValueConst[i, j];
                            break;
                        // Reads sample dataNum of channel k in channel group cgHandle through
                        // MsrChannel.GetChannelData and uses mData. In debug mode the value is k+1
                        // instead, so "ch3" evaluates to 4 without any data.
                        case CHA_VTYPE:
                            double sData = 0.0;
                            double mData = 0.0;
                            k = FormPrdValueIndex[i, j];
                            if (!debugOn)
                            {
                                MsrChannel.GetChannelData(cgHandle, k, dataNum, ref sData, ref mData);
                            }
                            else
                            {
                                mData = k+1;
                            }

                            dPrdValue = mData;
                            break;
                        case FUN_VTYPE:

                            // m is the child's function code, or -1 for a plain group. At opLevel
                            // 3 there are no children, because a level-3 formula can hold no ")".
                            m = -1;
                            switch (opLevel)
                            {
                                case 0:
                                    m = OperaterLevel1HeaderIndex[l];
                                    break;
                                case 1:
                                    m = OperaterLevel2HeaderIndex[opIndex1, l];
                                    break;
                                case 2:
                                    m = OperaterLevel3HeaderIndex[opIndex1, opIndex2, l];
                                    break;
                                case 3:
                                    break;
                            }

                            //Powx
                            if (m != 15)
                            {
                                dPrdValue = 0.0;
                                dValue = 0.0;

                                switch (opLevel)
                                {
                                    case 0:
                                        dPrdValue = OperaterLevel1Value[l];
                                        break;
                                    case 1:
                                        dPrdValue = OperaterLevel2Value[opIndex1, l];
                                        break;
                                    case 2:
                                        dPrdValue = OperaterLevel3Value[opIndex1, opIndex2, l];
                                        break;
                                    case 3:
                                        break;
                                }
                            }
                            else
                            {
                                // Powx needs two grandchild values. The comma rewrite turns
                                // "powx(ch1,2)" into a child whose own children are "ch1" and "2",
                                // so the base is grandchild 0 and the exponent is grandchild 1.
                                // The child's own value, their sum, is not used. Grandchild values
                                // are read only for opLevel 0 and 1.
                                dPrdValue = 0.0;
                                dValue = 0.0;

                                switch (opLevel)
                                {
                                    case 0:
                                        dPrdValue = OperaterLevel2Value[l, 0];
                                        dValue = OperaterLevel2Value[l, 1];
                                        break;
                                    case 1:
                                        dPrdValue = OperaterLevel3Value[opIndex1, l, 0];
                                        dValue = OperaterLevel3Value[opIndex1, l, 1];
                                        break;
                                    case 2:
                                        break;
                                    case 3:
                                    default:
                                        dPrdValue = 0.0;
                                        break;
                                }
                            }

                            // Moves to the next child even when no function applies.
                            l++;
                            // Cases follow the order of MathFuncList, and -1 matches no case, so
                            // the value stays unchanged.
                            switch (m)
                            {
                                case 0:
                                    dPrdValue = Math.Abs(dPrdValue);
                                    break;
                                case 1:
                                    dPrdValue = Math.Acos(dPrdValue);
                                    break;
                                case 2:
                                    dPrdValue = Math.Asin(dPrdValue);
                                    break;
                                case 3:
                                    dPrdValue = Math.Atan(dPrdValue);
                                    break;
                                case 4:
                                    dPrdValue = Math.Cos(dPrdValue);
                                    break;
                                case 5:
                                    dPrdValue = Math.Cosh(dPrdValue);
                                    break;
                                case 6:
                                    dPrdValue = Math.Exp(dPrdValue);
                                    break;
                                case 7:
                                    dPrdValue = Math.Log(dPrdValue);
                                    break;
                                case 8:
                                    dPrdValue = Math.Log10(dPrdValue);
                                    break;
                                case 9:
                                    dPrdValue = Math.Pow(dPrdValue, 2.0);
                                    break;
                                case 10:
                                    dPrdValue = Math.Sin(dPrdValue);
                                    break;
                                case 11:
                                    dPrdValue = Math.Sinh(dPrdValue);
                                    break;
                                case 12:
                                    dPrdValue = Math.Sqrt(dPrdValue);
                                    break;
                                case 13:
                                    dPrdValue = Math.Tan(dPrdValue);
                                    break;
                                case 14:
                                    dPrdValue = Math.Tanh(dPrdValue);
                                    break;
                                case 15:
                                    dPrdValue = Math.Pow(dPrdValue, dValue);
                                    break;
                            }

                            // An infinite or NaN result of a placeholder factor, such as Log(0) or
                            // Sqrt(-1), becomes 0. Channel and constant factors are not checked.
                            if (dPrdValue == double.PositiveInfinity)
                            {
                                dPrdValue = 0.0;
                            }
                            else if (dPrdValue == double.NegativeInfinity)
                            {
                                dPrdValue = 0.0;
                            }
                            else if (double.IsNaN(dPrdValue))
                            {
                                dPrdValue = 0.0;
                            }

                            break;
                    }


                    // Factors combine left to right within a term, so "6/ch1*2" is (6/ch1)*2.
                    // Division by exactly 0.0 sets the running product to 0 instead, and later
                    // factors still apply to that 0.
                    switch (FormPrdType[i, j])
                    {
                        case TOP_PTYPE:
                            dSubFormValue = dPrdValue;
                            break;
                        case MUL_PTYPE:
                            dSubFormValue *= dPrdValue;
                            break;
                        case DIV_PTYPE:
                            if (dPrdValue == 0.0)
                            {
                                dSubFormValue = 0.0;
                            }
                            else
                            {
                                dSubFormValue /= dPrdValue;
                            }
                            break;
                    }
                }

                // Adds the signed term. With zero terms the result stays 0.
                dFormValue += dAddSign * dSubFormValue;
            }

            formValue = dFormValue;

            // Logs the level, slot path and value when debugOn is set.
            if (debugOn)
            {
                string str = "OPLEVEL=" + opLevel.ToString("00") + " OPINDEX1=" + opIndex1.ToString("00") + " OPINDEX2=" + opIndex2.ToString("00") + " OPINDEX3=" + opIndex3.ToString("00") + " VALUE=" + formValue.ToString("000000.000000");
                clsComBase.SaveDebugFile(str);
            }
            return true;
        }
        /// <summary>
        /// 구성되어 있는 보든 연산수식를 해석해서, 파형을 만들어 낸다.
        /// </summary>
        public static bool CalcOperation(bool debugOn, int cgHandle, int dataNum, string operation)
        {
            // Evaluates one definition for one sample: reset, split into levels, then evaluate the
            // deepest level first so each parent finds its children's results already stored. Each
            // ParseOperationFormula must be followed by its CalcOperationFormula before the next
            // parse, because both use the shared Form tables.
            ClearOperater();
            int i, j, k;

            bool boo = ParseArOperation(operation);
            if (!boo)
                return false;

            // Level-3 formulas hold no placeholders, so they depend only on channels and
            // constants.
            for (i = 0; i < OperaterLevel1Num; i++)
            {
                for (j = 0; j < OperaterLevel2Num[i]; j++)
                {
                    for (k = 0; k < OperaterLevel3Num[i, j]; k++)
                    {
                        string formura = OperaterLevel3Formura[i, j, k];
                        boo = ParseOperationFormula(formura);
                        if (!boo)
                            return false;
                        int opLevel = 3;
                        int opIndex1 = i;
                        int opIndex2 = j;
                        int opIndex3 = k;

                        if (debugOn)
                        {
                            string str = "i=" + i.ToString("00") + " j=" + j.ToString("00") + " k=" + k.ToString("00")  + " " + formura;
                            clsComBase.SaveDebugFile(str);
                        }

                        double tVal;
                        boo = CalcOperationFormula(debugOn, cgHandle, dataNum, opLevel,
                            opIndex1, opIndex2, opIndex3, out tVal);
                        if(!boo)
                            return false;

                        OperaterLevel3Value[i, j, k] = tVal;
                    }
                }
            }

            // Level-2 results can now read the level-3 values stored above, including the
            // grandchildren that Powx needs at level 1.
            for (i = 0; i < OperaterLevel1Num; i++)
            {
                for (j = 0; j < OperaterLevel2Num[i]; j++)
                {
                    string formura = OperaterLevel2Formura[i, j];
                    boo = ParseOperationFormula(formura);
                    if (!boo)
                        return false;
                    int opLevel = 2;
                    int opIndex1 = i;
                    int opIndex2 = j;
                    int opIndex3 = 0;

                    if (debugOn)
                    {
                        string str = "i=" + i.ToString("00") + " j=" + j.ToString("00") + " "  + formura;
                        clsComBase.SaveDebugFile(str);
                    }

                    double tVal;
                    boo = CalcOperationFormula(debugOn, cgHandle, dataNum, opLevel,
                        opIndex1, opIndex2, opIndex3, out tVal);
                    if (!boo)
                        return false;

                    OperaterLevel2Value[i, j] = tVal;
                }
            }

            // Level-1 results read level-2 values, and Powx at level 0 later reads level-2 values
            // directly.
            for (i = 0; i < OperaterLevel1Num; i++)
            {
                string formura = OperaterLevel1Formura[i];
                boo = ParseOperationFormula(formura);
                if (!boo)
                    return false;
                int opLevel = 1;
                int opIndex1 = i;
                int opIndex2 = 0;
                int opIndex3 = 0;

                if (debugOn)
                {
                    string str = "i=" + i.ToString("00") + " " + formura;
                    clsComBase.SaveDebugFile(str);
                }
                double tVal;
                boo = CalcOperationFormula(debugOn, cgHandle, dataNum, opLevel,
                    opIndex1, opIndex2, opIndex3, out tVal);
                if (!boo)
                    return false;

                OperaterLevel1Value[i] = tVal;
            }

            // The top-level formula combines the level-1 results into the final value.
            string formura2 = OperaterLevel0Formura;
            boo = ParseOperationFormula(formura2);
            if (!boo)
                return false;
            int opLevel2 = 0;
            int opIndex12 = 0;
            int opIndex22 = 0;
            int opIndex32 = 0;
            if (debugOn)
            {
                string str = formura2;
                clsComBase.SaveDebugFile(str);
            }
            double tVal2;
            boo = CalcOperationFormula(debugOn, cgHandle, dataNum, opLevel2,
                opIndex12, opIndex22, opIndex32, out tVal2);
            if (!boo)
                return false;

            OperaterLevel0Value = tVal2;
            // Sends the final value to the channel named in the header. Every earlier false return
            // happens before this call, so a failed definition writes nothing.
            MsrChannel.AppendChannelData(cgHandle, OutChannelIndex, OperaterLevel0Value, 0, 0);

            return true;
        }
        /// <summary>
        /// 구성되어 있는 연산수시들을 계산한다.
        /// </summary>
        public static bool CalcAllOperation(int cgHandle, int dataNum)
        {
            int i;
            // Evaluates the definitions for the operation channels, which come after the AD
            // channels. With 8 AD channels and 4 operation channels, entries 8 to 11 of
            // DaqControl.ArOperation are used, and the loop never goes past index 95. Each
            // CalcOperation result is discarded and the method returns true. The destination of
            // each value is set by its definition's own "chN" header, not by i.
            int adChNum = DaqControl.AdGetChannelNum();
            int arChNum = DaqControl.ArOperationChannelNum;

            for (i = 0; i < 96; i++ )
            {
                if (adChNum <= i && i < adChNum + arChNum)
                {
                    string ar = DaqControl.ArOperation[i];
                    CalcOperation(false, cgHandle, dataNum, ar);
                }
            }

            return true;
        }
	}
}
