/*
 * Pins down the inputs that Validator's two checks accept and refuse, giving each check valid
 * cases and several invalid ones.
 */
using DrateTec.Models;
using Xunit;

namespace DrateTec.Tests
{
    // The rules that the log-in and forgot-password pages check a mobile number with.
    public class ValidatorTests
    {
        readonly Validator validator = new Validator();

        [Fact]
        public void A_mobile_number_is_ten_digits_starting_with_7_8_or_9()
        {
            // Valid means ten digits with a first digit of 7, 8 or 9. A leading 6, nine or eleven
            // digits, letters and a dot each fail.
            Assert.True(validator.valiate_mobile_number("9876543210"));
            Assert.True(validator.valiate_mobile_number("8123456789"));
            Assert.True(validator.valiate_mobile_number("7000000000"));
            Assert.False(validator.valiate_mobile_number("6123456789"));
            Assert.False(validator.valiate_mobile_number("987654321"));
            Assert.False(validator.valiate_mobile_number("98765432101"));
            Assert.False(validator.valiate_mobile_number("98765abcde"));
            Assert.False(validator.valiate_mobile_number("9876.54321"));
        }

        [Fact]
        public void An_integer_refuses_decimals_negatives_and_text()
        {
            // Zero is accepted. A decimal point, a minus sign, text, the empty string and null all
            // return false, so null gives false rather than an exception.
            Assert.True(validator.validate_integer("42"));
            Assert.True(validator.validate_integer("0"));
            Assert.False(validator.validate_integer("5.0"));
            Assert.False(validator.validate_integer("-5"));
            Assert.False(validator.validate_integer("abc"));
            Assert.False(validator.validate_integer(""));
            Assert.False(validator.validate_integer(null));
        }
    }
}
