/*
 * Checks shared helpers without a device: enum description lookup, hex HMAC-SHA256 key generation,
 * and Helper password encryption, each compared only by its output.
 */
using System.ComponentModel;
using QUABETO.MOBILE_COMMON;
using Xunit;

namespace Beneficiary.Tests
{
    /// <summary>The common calls of QUABETO.MOBILE_COMMON and the password encryption that the server relies on.</summary>
    public class CommonTests
    {
        /// <summary>
        /// Has no Description attribute, so it exercises the fallback to the member name.
        /// </summary>
        enum Plain
        {
            NoDescription = 1
        }

        [Fact]
        public void Enum_description_is_the_description_text_or_else_the_name()
        {
            // The expected text holds two spaces and is compared exactly.
            Assert.Equal("Under  process", Enumerations.GetEnumDescription(Enumerations.HospVisitDashboard.Under_process));
            Assert.Equal("NoDescription", Enumerations.GetEnumDescription(Plain.NoDescription));
        }

        [Fact]
        public void Encrypted_key_is_the_lowercase_hex_hmac_sha256()
        {
            // RFC 4231, test case 2.
            Assert.Equal("5bdcc146bf60754e6a042426089575c75a003f089d2739839dec58b964ec3843",
                QUABETO.Common.Utils.GetEncryptedKey("Jefe", "what do ya want for nothing?"));
        }

        /// <summary>
        /// The encrypted form must be repeatable and sensitive to one changed character, must not
        /// contain the plain password, and must not be altered by URI escaping.
        /// </summary>
        [Fact]
        public void Password_encryption_repeats_for_the_same_password_and_stays_intact_in_a_url()
        {
            var helper = new QUABETO.Beneficiary.Model.Helper();
            string first = helper.EncryptPassword("Secret@123");

            Assert.Equal(first, helper.EncryptPassword("Secret@123"));
            Assert.NotEqual(first, helper.EncryptPassword("Secret@124"));
            Assert.DoesNotContain("Secret", first);
            Assert.Equal(first, System.Uri.EscapeDataString(first));
        }
    }
}
