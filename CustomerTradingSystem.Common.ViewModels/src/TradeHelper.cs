/*
 * Turns an amount, given as a string of digits whose last two digits are jiao and fen, into
 * Chinese uppercase financial wording; for example "100500" becomes 壹仟零伍元整. CmycurD and CmycurD1
 * run the same conversion after different up-front checks. CmycurD refuses text with an E after
 * its first character, while CmycurD1 can instead refuse values above a power of ten. Both use
 * CheckDecimal to refuse more than two fractional digits. The conversion reads integer digits from
 * right to left in four-digit groups, prepends digits and units, then appends jiao and fen. Errors
 * caught inside either method return an empty string.
 */
using System;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class TradeHelper
    {

        /// <summary>
        /// Expects a plain digit string in fen. "100500" reads as 1005.00. Null, unparseable,
        /// signed or otherwise non-digit input gives an empty string, because a '-', '+' or '.'
        /// reaches the digit switches below and matches no case.
        /// </summary>
        public static string CmycurD(string number)
        {
            try
            {
                if (number.IndexOf("E") > 0)
                {
                    return "太长的金额！";
                }
                double dTemp1 = Convert.ToDouble(number);
                // CheckDecimal returns 0 for a whole digit string and -1 when the value cannot
                // become a decimal. Since -1 is not greater than 2, only text whose value has
                // three or more fractional digits is refused at this point.
                if (CheckDecimal(dTemp1) > 2)
                {
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
            try
            {
                string str = "";
                string sTemp1 = null;

                //获取到数字字符串，规整成0.00的格式，如120为1.20，5990为59.90, 12升到120.00
                if (number.Length == 1)
                {//输入为1位数时
                    // A single digit is fen only, so "5" becomes "0.05".
                    sTemp1 = "0.0" + number;
                }
                else if (number.Length == 2)
                {//输入为2位数时
                    // Two digits are jiao and fen, so "12" becomes "0.12".
                    sTemp1 = "0." + number;
                }
                else
                {//2位以上数
                    // Puts the point before the last two digits, so "100500" becomes "1005.00".
                    sTemp1 = number.Substring(0, number.Length - 2) + "." + number.Substring(number.Length - 2);
                }
                //生成数据
                bool isFloat = false;
                // The point position splits sTemp1. sFloatPart keeps the point, which the fraction
                // step strips later.
                int iTemp1 = sTemp1.IndexOf('.');
                if (iTemp1 == -1)
                {
                    iTemp1 = sTemp1.Length;
                }
                else
                {
                    isFloat = true;
                }
                string sIntegerPart = sTemp1.Substring(0, iTemp1).Trim();
                string sFloatPart = sTemp1.Substring(iTemp1);
                //处理整数部分
                int maxIndexOfIntegerPart = 0;
                //取得整数数字部分长度
                maxIndexOfIntegerPart = sIntegerPart.Length;
                //设置单位
                char[] cUnits = { '元', '万', '亿', '万' };//10的0,4,8,12次方对应的单位
                char[] cUIN = { '拾', '佰', '仟' };//10的1,2,3次方对应的单位
                int k = 0;                                       //cUnits和cUIN数组的下标
                // m counts completed four-digit groups and selects the group unit in cUnits, while
                // k-1 selects the place unit in cUIN. A 17th integer digit pushes m to 4, past the
                // end of cUnits. The resulting exception returns an empty string.
                int m = 0;
                // A non-zero starting value keeps the first digit from ever counting as following
                // a zero.
                char cOld = '3';
                char cCh1 = '零';
                char cCh = '0';

                //定义个当前单位下标变量，当前面生成单位变化时，就下标加1
                //3代表是上一个访问的数值
                str = cUnits[0] + str;//在最前面加元单位
                // Records whether the group finished before the current one had any non-zero
                // digit; the trimming after the loop reads it.
                bool isEndedZeroEndI = false;
                // Tells whether the current group has a non-zero digit yet. It decides whether a 零
                // is written and is reset at every group boundary.
                bool isI = false;
                // Stays true only while every integer digit read so far is zero.
                bool isYUAN = true;
                k = 0;
                // Digits are read from the units place upward and each piece is prepended, so str
                // grows leftward from the starting 元.
                for (int i = 0; i < maxIndexOfIntegerPart; i++)
                {
                    // Every fourth digit opens a new group, and the group unit is written before
                    // that group's digits.
                    if (k == 0 && i != 0)
                    {//整数部分开始
                        //先判断有没有万亿等单位要加上
                        if (isI == false)
                        {
                            // For "100000000", the empty first 万 group leaves "万元". At m=2 this
                            // drops that 万, so the result reads 壹亿元 and not 壹亿万元.
                            if (m % 2 == 0)
                            {
                                //判断万亿位是否是0，如果下一个4位字符全是0时，不会加上亿，而是会加上万，所以去掉万最后的零字符，可以统一起来写
                                str = str.Substring(1);
                            }
                        }
                        else
                        {//如果相邻4位不为0时才会加上“零”
                            // A lower group that has digits but a zero top place gets a 零 before
                            // the new unit. "10005" gives 壹万零伍元.
                            if (cOld == '0')
                            {//上一个有数值
                                str = cCh1 + str;
                            }
                        }
                        //一个单位下标加1
                        str = cUnits[m] + str;

                        //isUI为上一个4位数时否出现有实际值
                        isEndedZeroEndI = isI;
                        isI = false;
                    }
                    // i=0 is the units digit and i=3 the thousands digit of the first group.
                    cCh = sIntegerPart.ToCharArray()[maxIndexOfIntegerPart - i - 1];//从后面往前面遍历
                    //由于个位加上了单位，所以从十位开始是i=1，而台位i=3，所以有如下规则：
                    if (cOld == '0' && cCh != cOld)
                    {//过渡字符串规则
                        // A non-zero digit after zeros gets a 零 only when the same group already
                        // has a non-zero digit below. So 1005 gives 壹仟零伍元, while 1000 stays 壹仟元.
                        if (isI == true)
                        {
                            str = cCh1 + str;
                        }

                    }
                    if (cCh != '0')
                    {//判断cCh是否为0
                        // Place units go only after non-zero digits, so zero digits write nothing.
                        if (k != 0)
                        {
                            str = cUIN[k - 1] + str;
                        }
                        //数字转换
                        char cN1 = '0';

                        switch (cCh)
                        {
                            case '1':
                                cN1 = '壹';
                                break;
                            case '2':
                                cN1 = '贰';
                                break;
                            case '3':
                                cN1 = '叁';
                                break;
                            case '4':
                                cN1 = '肆';
                                break;
                            case '5':
                                cN1 = '伍';
                                break;
                            case '6':
                                cN1 = '陆';
                                break;
                            case '7':
                                cN1 = '柒';
                                break;
                            case '8':
                                cN1 = '捌';
                                break;
                            case '9':
                                cN1 = '玖';
                                break;
                        }
                        // cN1 still being '0' means the character matched no digit case.
                        if (cN1 == '0')
                        {
                            return "";
                        }
                        isI = true;
                        isYUAN = false;
                        str = cN1 + str;

                    }
                    cOld = cCh;
                    k++;
                    // After four places, the next digit starts a new group with a higher group
                    // unit.
                    if (k == 4)
                    {
                        m++;
                        k = 0;
                    }
                }
                if (isYUAN)
                {//如果为零时
                    // An all-zero integer part, as with "5" or "00", becomes 零元. The fraction step
                    // may later replace it.
                    str = "零元";
                }
                else
                {
                    // isI false here means the highest group held only leading zeros, so its group
                    // unit is stripped. "0000500" leaves "万零伍元": k=1 removes 万, and the 零 is
                    // removed below, giving 伍元.
                    if (isI == false)
                    {
                        k = 1;
                        // When the group below was also empty, two characters go. "00000000500"
                        // ends the loop as "亿零伍元" and becomes "伍元".
                        if (isEndedZeroEndI == false)
                        {
                            k++;
                        }
                    }
                    else
                    {
                        k = 0;
                    }
                    if (k != 0)
                    {
                        str = str.Substring(k);
                    }

                    // The code compared here is that of 零, the same character as cCh1, so a
                    // leading 零 left by the trimming is dropped.
                    if (str.ToCharArray()[0] == 0x96F6)
                    {//零开头时
                        str = str.Substring(1);
                    }
                }
                //处理小数部分
                if (isFloat)
                {
                    // Leaves only the fraction digits. After the padding above, this is the jiao
                    // digit followed by the fen digit.
                    sFloatPart = sFloatPart.Substring(1).Trim();
                    maxIndexOfIntegerPart = sFloatPart.Length;

                    char[] cFD = new char[2];
                    cFD[0] = sFloatPart.ToCharArray()[0];//0为十位
                    if (maxIndexOfIntegerPart > 1)
                    {
                        cFD[1] = sFloatPart.ToCharArray()[1];
                    }
                    else
                    {
                        // A missing fen digit counts as zero.
                        cFD[1] = '0';
                    }
                    //设置单位
                    char[] cUnits1 = { '角', '分' };
                    //数字转换
                    char cN7 = '0';

                    if (cFD[0] == '0' && cFD[1] == '0')
                    {//小数部分全为零
                        // With both jiao and fen zero, 整 closes the integer wording; "100500"
                        // gives 壹仟零伍元整.
                        return str += '整';
                    }
                    else if (isYUAN)
                    {//整数部分为零
                        // A zero integer part with a non-zero fraction drops 零元, so "5" gives 伍分.
                        str = "";
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        char cN = cFD[i];
                        switch (cN)
                        {
                            case '1':
                                cN7 = '壹';
                                break;
                            case '2':
                                cN7 = '贰';
                                break;
                            case '3':
                                cN7 = '叁';
                                break;
                            case '4':
                                cN7 = '肆';
                                break;
                            case '5':
                                cN7 = '伍';
                                break;
                            case '6':
                                cN7 = '陆';
                                break;
                            case '7':
                                cN7 = '柒';
                                break;
                            case '8':
                                cN7 = '捌';
                                break;
                            case '9':
                                cN7 = '玖';
                                break;
                            case '0':
                                // A zero digit maps to 零 rather than staying '0', so the check
                                // below does not treat it as a non-digit.
                                cN7 = cCh1;
                                break;
                        }
                        if (cN7 == '0')
                        {
                            return "";
                        }
                        if (i == 0)
                        {
                            // A zero jiao writes nothing, so "105" gives 壹元伍分 with no 零 between.
                            if (cN != '0')
                            {
                                str = str + cN7;//加上值
                                str = str + cUnits1[0];//加上角元单位
                            }
                            else if (isYUAN)
                            {
                                str = "";
                            }
                        }

                        // A zero fen writes nothing and adds no 整, so "150" gives 壹元伍角.
                        if (i == 1 && cN != '0')
                        {
                            str = str + cN7;
                            str = str + cUnits1[1];

                        }
                    }
                }
                else
                {
                    str += '整';
                }
                return str;
            }
            catch (Exception)
            {
                // Any exception in the conversion, such as the cUnits overrun from a 17-digit
                // integer part, gives an empty string.
                return "";
            }
        }


        /// <summary>
        /// Runs the same conversion as CmycurD. A MaxIntegerDigits of -1 keeps CmycurD's E check;
        /// any other value sets a numeric ceiling of 10 to that power.
        /// </summary>
        public static string CmycurD1(string number, int MaxIntegerDigits)
        {
            try
            {
                // Parsing comes first here, so null or unparseable text returns an empty string
                // before any length check.
                double dTemp1 = Convert.ToDouble(number);
                if (MaxIntegerDigits == -1)
                {
                    // Only with -1 is an E refused by the text itself. With a ceiling, scientific
                    // text such as "1E+20" is judged by its parsed value.
                    if (number.IndexOf("E") > 0)
                    {
                        return "太长的金额！";
                    }
                }
                else if (dTemp1 > Math.Pow(10, MaxIntegerDigits))
                {
                    // The ceiling applies to the whole digit string, fen included. With
                    // MaxIntegerDigits 8, "123456789" (1234567.89) exceeds 10^8 and is refused,
                    // while "100000000" equals it and passes.
                    return "太长的金额！";
                }
                if (CheckDecimal(dTemp1) > 2)
                {
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
            try
            {
                string str = "";
                string sTemp1 = null;

                //获取到数字字符串，规整成0.00的格式，如120为1.20，5990为59.90, 12升到120.00
                if (number.Length == 1)
                {//输入为1位数时
                    sTemp1 = "0.0" + number;
                }
                else if (number.Length == 2)
                {//输入为2位数时
                    sTemp1 = "0." + number;
                }
                else
                {//2位以上数
                    // "120" becomes "1.20", which converts to 壹元贰角.
                    sTemp1 = number.Substring(0, number.Length - 2) + "." + number.Substring(number.Length - 2);
                }
                //生成数据
                bool isFloat = false;
                int iTemp1 = sTemp1.IndexOf('.');
                if (iTemp1 == -1)
                {
                    iTemp1 = sTemp1.Length;
                }
                else
                {
                    isFloat = true;
                }
                string sIntegerPart = sTemp1.Substring(0, iTemp1).Trim();
                string sFloatPart = sTemp1.Substring(iTemp1);
                //处理整数部分
                int maxIndexOfIntegerPart = 0;
                //取得整数数字部分长度
                maxIndexOfIntegerPart = sIntegerPart.Length;
                //设置单位
                char[] cUnits = { '元', '万', '亿', '万' };//10的0,4,8,12次方对应的单位
                char[] cUIN = { '拾', '佰', '仟' };//10的1,2,3次方对应的单位
                int k = 0;                                       //cUnits和cUIN数组的下标
                int m = 0;
                char cOld = '3';
                char cCh1 = '零';
                char cCh = '0';

                //定义个当前单位下标变量，当前面生成单位变化时，就下标加1
                //3代表是上一个访问的数值
                str = cUnits[0] + str;//在最前面加元单位
                bool isEndedZeroEndI = false;
                bool isI = false;
                bool isYUAN = true;
                k = 0;
                for (int i = 0; i < maxIndexOfIntegerPart; i++)
                {
                    if (k == 0 && i != 0)
                    {//整数部分开始
                        //先判断有没有万亿等单位要加上
                        if (isI == false)
                        {
                            // Same group rule as in CmycurD. For "1000000000" the empty 万 is
                            // dropped at the 亿 boundary, giving 壹拾亿元.
                            if (m % 2 == 0)
                            {
                                //判断万亿位是否是0，如果下一个4位字符全是0时，不会加上亿，而是会加上万，所以去掉万最后的零字符，可以统一起来写
                                str = str.Substring(1);
                            }
                        }
                        else
                        {//如果相邻4位不为0时才会加上“零”
                            if (cOld == '0')
                            {//上一个有数值
                                str = cCh1 + str;
                            }
                        }
                        //一个单位下标加1
                        str = cUnits[m] + str;

                        //isUI为上一个4位数时否出现有实际值
                        isEndedZeroEndI = isI;
                        // Because this resets per group, the 零 rule inside the loop bridges zeros
                        // only within the current group.
                        isI = false;
                    }
                    cCh = sIntegerPart.ToCharArray()[maxIndexOfIntegerPart - i - 1];//从后面往前面遍历
                    //由于个位加上了单位，所以从十位开始是i=1，而台位i=3，所以有如下规则：
                    if (cOld == '0' && cCh != cOld)
                    {//过渡字符串规则
                        if (isI == true)
                        {
                            str = cCh1 + str;
                        }

                    }
                    if (cCh != '0')
                    {//判断cCh是否为0
                        if (k != 0)
                        {
                            // A unit is always written together with its digit, so 10 comes out as
                            // 壹拾元 rather than 拾元.
                            str = cUIN[k - 1] + str;
                        }
                        //数字转换
                        char cN1 = '0';

                        switch (cCh)
                        {
                            case '1':
                                cN1 = '壹';
                                break;
                            case '2':
                                cN1 = '贰';
                                break;
                            case '3':
                                cN1 = '叁';
                                break;
                            case '4':
                                cN1 = '肆';
                                break;
                            case '5':
                                cN1 = '伍';
                                break;
                            case '6':
                                cN1 = '陆';
                                break;
                            case '7':
                                cN1 = '柒';
                                break;
                            case '8':
                                cN1 = '捌';
                                break;
                            case '9':
                                cN1 = '玖';
                                break;
                        }
                        if (cN1 == '0')
                        {
                            return "";
                        }
                        isI = true;
                        isYUAN = false;
                        str = cN1 + str;

                    }
                    cOld = cCh;
                    k++;
                    if (k == 4)
                    {
                        m++;
                        k = 0;
                    }
                }
                if (isYUAN)
                {//如果为零时
                    // "0" and "00" both pad to "0.00" and end as 零元整 through the all-zero fraction
                    // branch.
                    str = "零元";
                }
                else
                {
                    if (isI == false)
                    {
                        k = 1;
                        if (isEndedZeroEndI == false)
                        {
                            k++;
                        }
                    }
                    else
                    {
                        k = 0;
                    }
                    if (k != 0)
                    {
                        str = str.Substring(k);
                    }

                    if (str.ToCharArray()[0] == 0x96F6)
                    {//零开头时
                        str = str.Substring(1);
                    }
                }
                //处理小数部分
                if (isFloat)
                {
                    sFloatPart = sFloatPart.Substring(1).Trim();
                    maxIndexOfIntegerPart = sFloatPart.Length;

                    char[] cFD = new char[2];
                    cFD[0] = sFloatPart.ToCharArray()[0];//0为十位
                    if (maxIndexOfIntegerPart > 1)
                    {
                        cFD[1] = sFloatPart.ToCharArray()[1];
                    }
                    else
                    {
                        cFD[1] = '0';
                    }
                    //设置单位
                    char[] cUnits1 = { '角', '分' };
                    //数字转换
                    char cN7 = '0';

                    if (cFD[0] == '0' && cFD[1] == '0')
                    {//小数部分全为零
                        return str += '整';
                    }
                    else if (isYUAN)
                    {//整数部分为零
                        // For "35", padded to "0.35", the empty integer wording is dropped and the
                        // result is 叁角伍分.
                        str = "";
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        char cN = cFD[i];
                        switch (cN)
                        {
                            case '1':
                                cN7 = '壹';
                                break;
                            case '2':
                                cN7 = '贰';
                                break;
                            case '3':
                                cN7 = '叁';
                                break;
                            case '4':
                                cN7 = '肆';
                                break;
                            case '5':
                                cN7 = '伍';
                                break;
                            case '6':
                                cN7 = '陆';
                                break;
                            case '7':
                                cN7 = '柒';
                                break;
                            case '8':
                                cN7 = '捌';
                                break;
                            case '9':
                                cN7 = '玖';
                                break;
                            case '0':
                                cN7 = cCh1;
                                break;
                        }
                        if (cN7 == '0')
                        {
                            return "";
                        }
                        if (i == 0)
                        {
                            if (cN != '0')
                            {
                                str = str + cN7;//加上值
                                str = str + cUnits1[0];//加上角元单位
                            }
                            else if (isYUAN)
                            {
                                str = "";
                            }
                        }

                        // "301" becomes 叁元壹分; the zero jiao contributes nothing.
                        if (i == 1 && cN != '0')
                        {
                            str = str + cN7;
                            str = str + cUnits1[1];

                        }
                    }
                }
                else
                {
                    str += '整';
                }
                return str;
            }
            catch (Exception)
            {
                // Same catch-all as in CmycurD: every exception in the conversion gives an empty
                // string.
                return "";
            }
        }
        /// <summary>
        /// 返回小数点后位数，如果为整数为0
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static int CheckDecimal(double num)
        {
            decimal dec;
            try
            {
                // Convert.ToDecimal throws OverflowException for NaN, infinities and values
                // outside the decimal range. Those cases return -1.
                dec = Convert.ToDecimal(num);
            }
            catch
            {
                return -1;
            }

            // 2.5 formats as "2.5" and splits into "2" and "5", returning 1. 3.0 formats as "3",
            // giving one part and a result of 0.
            string[] s = dec.ToString().Split('.');
            if (s.Length == 1)
            {
                return 0;
            }
            if (s.Length == 2)
            {
                if (Convert.ToDouble(s[0]) == num) return 0;
                return s[1].Length;
            }
            return -1;
        }

        /// <summary>
        /// 取余
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double Modulus(double a, double b)
        {
            // The remainder takes the sign of a: Modulus(7, 3) is 7 - 3*2 = 1 and Modulus(-7, 3)
            // is -7 - 3*(-2) = -1. A b of 0 gives NaN, because a/b is infinite or NaN and b times
            // that is NaN.
            return a - b * Math.Truncate(a / b);
        }
    }
}
