using System.Text;

namespace Value
{
    /// <summary>
    /// 화면 표시용 문자열 변환: 큰 수의 단위 표기와 남은 시간 표기.
    /// </summary>
    public static class ValueChange
    {
        /// <summary>
        /// Shortens a whole number written with "F0" (any size, e.g. 1e150) for display. Below
        /// 1000 it is shown as is; from 1000 on, each factor of 1000 is one unit letter (A = 10^3,
        /// B = 10^6, ..., Z = 10^78, then AA, AB, ...), with one decimal that is cut, not rounded,
        /// after the digits past a double's 15 significant ones are rounded away: 999 → "999",
        /// 1000 → "1.0A", 123456 → "123.4A", 1e150 → "1.0AX". A dotted result thus
        /// has 4 to 6 characters for one unit letter, as the icon offset code expects.
        /// </summary>
        public static string ConvertValue(string value)
        {
            string digits = value.Trim();
            bool negative = digits.StartsWith("-");
            if (negative)
            {
                digits = digits.Substring(1);
            }

            // 숫자가 아닌 값 (NaN, ∞)은 그대로 보여 줌
            if (!IsDigits(digits))
            {
                return value;
            }

            digits = digits.TrimStart('0');
            if (digits.Length == 0)
            {
                return "0";
            }
            digits = RoundToPrecision(digits);

            string sign = negative ? "-" : "";
            if (digits.Length <= 3)
            {
                return sign + digits;
            }

            // 1000 단위마다 단위 하나
            int unit = (digits.Length - 1) / 3;
            int headLength = digits.Length - unit * 3;
            return sign + digits.Substring(0, headLength) + "." + digits[headLength] + UnitName(unit);
        }

        /// <summary>
        /// Seconds as "HH:MM:SS" (hours are not capped at 24), e.g. 1800 → "00:30:00". Used for the
        /// boost timers. Negative input shows as zero.
        /// </summary>
        public static string ConvertTimeString(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }

            int hour = seconds / 3600;
            int minute = seconds % 3600 / 60;
            int second = seconds % 60;
            return hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
        }

        /// <summary>
        /// Seconds as "MM:SS" (minutes are not capped at 60), e.g. 900 → "15:00". Used for the key
        /// and ad cooldowns, which stay under 15 minutes. Negative input shows as zero.
        /// </summary>
        public static string ConvertKeyTimeString(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }

            int minute = seconds / 60;
            int second = seconds % 60;
            return minute.ToString("00") + ":" + second.ToString("00");
        }

        static bool IsDigits(string text)
        {
            if (text.Length == 0)
            {
                return false;
            }
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        // double은 유효 숫자 15자리까지만 믿을 수 있으므로 그 뒤는 반올림해서 0으로 채움
        // (1e150.ToString("F0")은 999...로 시작하지만 1.0AX로 보여야 함)
        static string RoundToPrecision(string digits)
        {
            const int Keep = 15;
            if (digits.Length <= Keep)
            {
                return digits;
            }

            char[] head = digits.Substring(0, Keep).ToCharArray();
            int length = digits.Length;
            if (digits[Keep] >= '5')
            {
                int i = Keep - 1;
                while (i >= 0 && head[i] == '9')
                {
                    head[i] = '0';
                    i--;
                }
                if (i >= 0)
                {
                    head[i]++;
                }
                else
                {
                    // 999... → 1000...: 한 자리 늘어남
                    return "1" + new string('0', length);
                }
            }
            return new string(head) + new string('0', length - Keep);
        }

        // 1 → A, 26 → Z, 27 → AA, 28 → AB ... (엑셀 열 이름과 같은 방식)
        static string UnitName(int unit)
        {
            StringBuilder name = new StringBuilder();
            while (unit > 0)
            {
                unit--;
                name.Insert(0, (char)('A' + unit % 26));
                unit /= 26;
            }
            return name.ToString();
        }
    }
}
