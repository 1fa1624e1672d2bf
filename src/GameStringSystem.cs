/*
 * Formats values for display. BigNumberString shortens a number to three leading digits plus a
 * unit suffix: K, M, B and T up to 15 digits, then generated letter codes. TimeString turns
 * seconds into h/m/s text with two-digit minutes and seconds.
 */
using BigNumber;
using UnityEngine;

public class GameStringSystem  {

    public static string BigNumberString(StdBigNumber stdBigNumber)
    {        
        string str = stdBigNumber.ToString();

        string headStr = string.Empty;

        string tailStr = string.Empty;

        // Each extra group of three digits adds one unit: 4–6 digits give 1 (K), and 7–9 digits
        // give 2 (M).
        int unitIndex = (stdBigNumber.DigitCount - 1)/3;

        if (stdBigNumber.DigitCount <= 3)
        {
            return str;
        }
        else
        {
            // The head keeps three leading digits, with the point after the leading group: 1234
            // gives "1.23", 12345 gives "12.3" and 123456 gives "123". Later digits are dropped,
            // not rounded.
            if (stdBigNumber.DigitCount%3 == 0)
            {
                headStr = str.Substring(0, 3);
            }
            else if (stdBigNumber.DigitCount % 3 == 1)
            {
                headStr = str[0] + "." + str[1].ToString() + str[2].ToString();
            }
            else if (stdBigNumber.DigitCount % 3 == 2)
            {
                headStr = str.Substring(0, 2) + "." + str[2].ToString();
            }

            if (unitIndex <= 4)
            {
                switch (unitIndex)
                {
                    case 1:
                        tailStr = "K";
                        break;
                    case 2:
                        tailStr = "M";
                        break;
                    case 3:
                        tailStr = "B";
                        break;
                    case 4:
                        tailStr = "T";
                        break;
                }
            }
            else
            {
                // For example, 16 digits give unit 5, which becomes 0 here and yields "aa", so
                // 1234567890123456 shows as "1.23aa".
                unitIndex = unitIndex - 5;

                // Codes come in tiers whose length is outerIndex, starting at two letters, and
                // each tier holds outerIndex·26 codes. Within a tier, one letter repeats and turns
                // uppercase one position at a time: 0–25 give aa…zz, 26–51 give Aa…Za, 52–77 give
                // AA…ZZ, and 78 starts aaa.
                int outerIndex = 3, skip = 0, threshold = outerIndex * 26 - 1;
                while (unitIndex > threshold)
                {
                    skip += outerIndex * 26;
                    outerIndex++;
                    threshold += outerIndex * 26;
                }

                int upperCount = (unitIndex - skip) / 26;
                int lowerCount = outerIndex - 1 - upperCount;
                int letterIndex = unitIndex % 26;

                for (int i = 0; i < upperCount; i++)
                {
                    tailStr += (char)(65 + letterIndex);
                }

                for (int i = 0; i < lowerCount; i++)
                {
                    tailStr += (char)(97 + letterIndex);
                }

            }
            return headStr+ tailStr;
        }
    }

    public static string TimeString(int totalSecond)
    {
        // For example, 3725 gives "1h 02m 05s", 65 gives "01m 05s" and 9 gives "09s"; hours are
        // not padded.
        int hour = totalSecond / 3600 ;
        int minute = ( totalSecond - hour * 60 * 60 ) / 60;
        int second = totalSecond - hour * 60 * 60 - minute * 60;
        string minuteString = (minute < 10) ? "0" + minute.ToString() : minute.ToString();
        string secondString = (second < 10) ? "0" + second.ToString() : second.ToString();

        if (hour > 0)
        {
            return string.Format("{0}h {1}m {2}s", hour.ToString(), minuteString, secondString);
        }
        else if (hour <= 0 && minute > 0)
        {
            return string.Format("{0}m {1}s", minuteString, secondString);
        }
        else
        {
            return string.Format("{0}s", secondString);
        }
    }
}
