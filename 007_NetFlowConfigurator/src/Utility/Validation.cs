/*
 * Checks user-entered addresses and ports given as text. ValidIP first runs a hand-written
 * dotted-quad IPv4 scan and, if that fails, falls back to Uri.CheckHostName, so host names and
 * IPv6 text also pass. ValidPort accepts only a parsable, non-zero 16-bit number. ValidIPCharacter
 * tests single characters, and IsValidIPAddress offers a regex check for IPv4 alone.
 */
using System;

namespace NetFlowConfigurator.Utility
{
    // Input validation to ensure IP and Port are valid.
    class Validation
    {
        public static bool ValidIP(string ip)
        {
            // Null or empty input is rejected before either check runs, because the IPv4 scan
            // reads ip.Length.
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }

            if (IsValidIPv4(ip))
            {
                return true;
            }

            // Text the IPv4 scan rejects, such as "example.com" or "::1", is classified here, and
            // only the Unknown result fails.
            UriHostNameType hostType = Uri.CheckHostName(ip);
            if (hostType == UriHostNameType.Unknown)
            {
                return false;
            }

            return true;
        }

        public static bool ValidPort(string port)
        {
            if (string.IsNullOrEmpty(port))
            {
                return false;
            }
            ushort pt;
            // TryParse limits the value to 0..65535, so "70000" or "-1" fail to parse. Zero is
            // then refused, so "80" passes and "0" fails.
            if (ushort.TryParse(port, out pt))
            {
                if ((0 != pt))
                {
                    return true;
                }
            }
            return false;
        }

        // http://stackoverflow.com/questions/850281/quickest-way-to-validate-ipv4-address-format-without-regex
        private static bool IsValidIPv4(string ip)
        {
            // The scan makes a single pass. num accumulates the current octet, and readsNums
            // records whether that octet has any digit, so an empty octet such as the one in
            // "1..2.3" fails at the second dot.
            int dotsCount = 0;

            int num = 0;
            bool readsNums = false;
            for (int i = 0; i < ip.Length; i++)
            {
                if (char.IsDigit(ip[i]))
                {
                    readsNums = true;
                    num = num * 10 + (ip[i] - '0');

                    if (num > 0xff) return false;
                }
                else
                    if (ip[i] == '.')
                    {
                        if (!readsNums) return false;
                        dotsCount++;
                        readsNums = false;
                        num = 0;
                    }
                    else
                        return false;
            }
            if (dotsCount == 3)
            {
                return readsNums;
            }
            return false;
        }

        public static bool ValidIPCharacter(char c)
        {
            char lower = char.ToLower(c);
            // Letters a-z in either case, digits, '.', '_' and '-' are allowed, and any other
            // character, including ':', is refused.
            if ((lower < 'a' || lower > 'z')
                && !char.IsDigit(c) && lower != '.' && lower != '_' && lower != '-')
            {
                return false;
            }
            return true;
        }

        //https://www.oreilly.com/library/view/regular-expressions-cookbook/9780596802837/ch07s16.html
        public static bool IsValidIPAddress(string ipAddress)
        {
            // Each octet alternative caps the value at 255: 25[0-5] covers 250-255 and 2[0-4][0-9]
            // covers 200-249. The anchors require the whole string to be exactly four octets.
            string pattern = @"^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            return IsMatch(ipAddress, pattern);
        }

        private static bool IsMatch(string input, string regexString)
        {
            // A new Regex is built on every call, and IsMatch throws on null input.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(regexString);
            return regex.IsMatch(input);
        }
    }
}
