/*
 * Validates text input: validate_integer accepts only non-negative whole numbers, and
 * valiate_mobile_number builds on it to accept ten-digit numbers beginning with 7, 8 or 9.
 */
using System;
using System.Globalization;
using System.Linq;

namespace DrateTec.Models
{
    public class Validator
    {
        

        public bool validate_integer(String tv)
        {
            try
            {
                // Null, empty, non-numeric (spaces and group separators included) or out-of-range text throws, which returns false.
                Decimal dec = Decimal.Parse(tv, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                // Decimal keeps its written scale, so "12.0" prints as "12.0" and is rejected by
                // the point check, while "-3" is rejected by the sign check.
                if (dec.ToString(CultureInfo.InvariantCulture).Contains(".") || dec.ToString(CultureInfo.InvariantCulture).Contains("-"))
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool valiate_mobile_number(String tv)
        {
            // With signs and points excluded by validate_integer, ten characters must be ten
            // digits; for example "9876543210" passes.
            if (tv.Length != 10)
                return false;

            if (validate_integer(tv))
            {
                // Only the first digit is checked, so "6876543210" fails here.
                if (tv[0] == '7' || tv[0] == '8' || tv[0] == '9')
                {
                    return true;
                }
            }
            return false;
        }

    }
}
