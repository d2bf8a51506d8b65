/*
 * Turns the raw card data on an RfidCardDto into the decimal value stored in its Number field,
 * choosing the rule from the integer ConversionMode. TryApply is the only public entry point. It
 * dispatches to private helpers that parse the input, render it as hex, rearrange or trim the
 * digits, and parse the result back to a decimal string with the invariant culture. On success the
 * passed DTO is changed in place and the method returns true with a null message. Otherwise it
 * returns false with a user-facing message, and parsing failures inside the try blocks are turned
 * into such messages.
 */
using System;
using System.Globalization;
using track.application.Enums;
using track.domain.Entities;

namespace track.application.Services
{
    /// <summary>
    /// Applies server-side raw → decimal conversion based on <see cref="RfidCardDto.ConversionMode"/>.
    /// </summary>
    public static class RfidCardNumberConverter
    {
        /// <summary>
        /// This is the only message kept as a public constant, so code outside this class can
        /// compare errorMessage against it. The other messages are inline literals.
        /// </summary>
        public const string ErrorFacilityCodeRequired = "Facility code is required for this conversion mode.";

        public static bool TryApply(RfidCardDto card, out string? errorMessage)
        {
            errorMessage = null;
            // The int is cast without a range check, so a value that matches no enum member passes
            // every equality test below. It reaches the switch's default, or first gets the
            // decimal-parse error if raw is not a decimal integer.
            var mode = (RfidCardConversionMode)card.ConversionMode;

            // None, the two integration modes and Desfire are handled before the OriginalNumber
            // check because they read other fields (Number, NumberIntegration, DesfireInput). The
            // empty-raw rejection below must not apply to them.
            if (mode == RfidCardConversionMode.None)
            {
                ApplyNone(card);
                return true;
            }

            if (mode == RfidCardConversionMode.FromIntegrationLast6Hex ||
                mode == RfidCardConversionMode.FromIntegrationLast6HexInvertPairs)
            {
                return TryApplyFromIntegration(card, mode, out errorMessage);
            }

            if (mode == RfidCardConversionMode.Desfire)
            {
                return TryApplyDesfire(card, out errorMessage);
            }

            // Every mode from here on needs the trimmed OriginalNumber, so surrounding whitespace
            // never affects the result.
            var raw = (card.OriginalNumber ?? string.Empty).Trim();
            if (raw.Length == 0)
            {
                errorMessage = "Card raw number is required.";
                return false;
            }

            if (mode == RfidCardConversionMode.CredentialFacilityCodePlusId)
            {
                var facility = (card.FacilityCode ?? string.Empty).Trim();
                if (facility.Length == 0)
                {
                    errorMessage = ErrorFacilityCodeRequired;
                    return false;
                }

                // NumberStyles.Integer allows a leading sign and surrounding whitespace in the
                // facility code.
                if (!int.TryParse(facility, NumberStyles.Integer, CultureInfo.InvariantCulture, out var fc))
                {
                    errorMessage = "Facility code must be a valid integer.";
                    return false;
                }

                // Parsing as long and then range-checking gives the same message for non-numeric
                // input and for values beyond the int range, e.g. 3000000000.
                if (!long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out var idLong) ||
                    idLong is > int.MaxValue or < int.MinValue)
                {
                    errorMessage = "Card number must be a valid integer for credential conversion.";
                    return false;
                }

                var cardId = (int)idLong;
                card.Number = BuildCredentialDecimal(fc, cardId);
                return true;
            }

            if (mode == RfidCardConversionMode.FullHexStringToDecimal)
            {
                if (raw.Length == 0)
                {
                    errorMessage = "Card raw number is required.";
                    return false;
                }

                try
                {
                    // The whole raw string is read as hex, e.g. "1A2B" becomes 6699. Input with
                    // more than 16 significant hex digits overflows long and lands in the catch.
                    var valueLong = long.Parse(raw, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    card.Number = valueLong.ToString(CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception)
                {
                    errorMessage = "Conversion failed; value must be valid hexadecimal.";
                    return false;
                }
            }

            if (mode == RfidCardConversionMode.RemoveLastCharThenParseHex)
            {
                // The last character is dropped before hex parsing, so a single character would
                // leave nothing to parse.
                if (raw.Length < 2)
                {
                    errorMessage = "Card raw number must have at least two characters.";
                    return false;
                }

                try
                {
                    // For example "12AB5" loses its final 5 and "12AB" is returned as 4779.
                    card.Number = RemoveLastCharParseHexToDecimal(raw);
                    return true;
                }
                catch (Exception)
                {
                    errorMessage = "Conversion failed; check the raw card number format.";
                    return false;
                }
            }

            // Each remaining mode treats raw as a decimal integer. This parse acts as the gate,
            // and each helper below parses raw again on its own.
            if (!long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
            {
                errorMessage = "Card raw number must be a valid decimal integer for this conversion mode.";
                return false;
            }

            try
            {
                switch (mode)
                {
                    case RfidCardConversionMode.InvertHexBytePairs:
                        card.Number = InvertHexBytePairsFromDecimalString(raw);
                        return true;

                    case RfidCardConversionMode.Last4HexDigits:
                        card.Number = LastNHexDigitsToDecimalString(raw, 4);
                        return true;

                    case RfidCardConversionMode.Last6HexDigits:
                        card.Number = LastNHexDigitsToDecimalString(raw, 6);
                        return true;

                    case RfidCardConversionMode.PadHex10With5500Rule:
                        card.Number = PadHex10With5500(raw);
                        return true;

                    case RfidCardConversionMode.Last4HexPrefixOne:
                        card.Number = Last4HexPrefixOne(raw);
                        return true;

                    default:
                        errorMessage = "Unsupported conversion mode.";
                        return false;
                }
            }
            catch (Exception)
            {
                // Helpers can still throw after the gate, for instance from their final hex parse,
                // and any such exception maps to this generic message.
                errorMessage = "Conversion failed; check the raw card number format.";
                return false;
            }
        }

        /// <summary>
        /// The trimmed OriginalNumber wins. When it is blank, the existing Number is kept but
        /// trimmed, and if both are null or blank, Number becomes an empty string.
        /// </summary>
        private static void ApplyNone(RfidCardDto card)
        {
            var primary = (card.OriginalNumber ?? string.Empty).Trim();
            card.Number = primary.Length > 0 ? primary : (card.Number ?? string.Empty).Trim();
        }

        /// <summary>
        /// These modes take their input only from NumberIntegration, a decimal string, and refuse
        /// to run while OriginalNumber holds anything, so the two sources are never mixed. Number
        /// becomes the decimal of the integration value's last six hex digits, after optional
        /// byte-pair inversion.
        /// </summary>
        private static bool TryApplyFromIntegration(
            RfidCardDto card,
            RfidCardConversionMode mode,
            out string? errorMessage)
        {
            errorMessage = null;
            if ((card.OriginalNumber ?? string.Empty).Trim().Length > 0)
            {
                errorMessage = "Integration-only conversion requires an empty primary raw number.";
                return false;
            }

            var integration = (card.NumberIntegration ?? string.Empty).Trim();
            if (integration.Length == 0)
            {
                errorMessage = "Integration number is required for this conversion mode.";
                return false;
            }

            try
            {
                var intForInteger = integration;
                if (mode == RfidCardConversionMode.FromIntegrationLast6HexInvertPairs)
                {
                    // For the invert variant the byte order is reversed first, e.g. "4660"
                    // (0x1234) becomes "13330" (0x3412), and Number is then derived from that
                    // value.
                    intForInteger = InvertHexBytePairsFromDecimalString(intForInteger);
                    // Persist the inverted token so `number integration` reflects what was actually derived into `number`.
                    card.NumberIntegration = intForInteger;
                }

                // For example "305419896" is 0x12345678, of which 0x345678 is kept, so Number
                // becomes "3430008".
                card.Number = LastNHexDigitsToDecimalString(intForInteger, 6);
                return true;
            }
            catch (Exception)
            {
                errorMessage = "Integration conversion failed; check the integration number format.";
                return false;
            }
        }

        /// <summary>
        /// DesfireInput is preferred and OriginalNumber is the fallback. Either is read as a
        /// decimal integer whose uppercase hex form must have at least 13 digits.
        /// </summary>
        private static bool TryApplyDesfire(RfidCardDto card, out string? errorMessage)
        {
            errorMessage = null;
            var raw = (card.DesfireInput ?? string.Empty).Trim();
            if (raw.Length == 0)
            {
                raw = (card.OriginalNumber ?? string.Empty).Trim();
            }

            if (raw.Length == 0)
            {
                errorMessage = "Desfire input is required.";
                return false;
            }

            try
            {
                var n = long.Parse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture);
                var hex = n.ToString("X", CultureInfo.InvariantCulture);

                // This length check guarantees that the eight digits taken from index 4 below are
                // always present.
                if (hex.Length <= 12)
                {
                    errorMessage = "Desfire value does not yield enough hexadecimal data.";
                    return false;
                }

                // Digits 4 to 11 are kept and their four byte pairs reversed: for hex
                // 04A1B2C3D4E5F6 the slice is B2C3D4E5, which becomes E5D4C3B2.
                hex = hex.Substring(4, 8);
                var c1 = hex.Substring(0, 2);
                var c2 = hex.Substring(2, 2);
                var c3 = hex.Substring(4, 2);
                var c4 = hex.Substring(6, 2);
                hex = c4 + c3 + c2 + c1;
                // NumberIntegration receives the whole reversed eight-digit value in decimal,
                // while Number gets only its last six hex digits (D4C3B2 in the example above) in
                // decimal.
                card.NumberIntegration = long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                    .ToString(CultureInfo.InvariantCulture);

                hex = hex.Substring(hex.Length - 6);
                card.Number = long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                    .ToString(CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                errorMessage = "Desfire conversion failed; check the input format.";
                return false;
            }
        }

        /// <summary>
        /// Reverses the byte order of a decimal number's hex form by reading pairs from the right,
        /// left-padding a lone leading digit. For example 291 is 0x123: 23 is taken, then 01,
        /// giving 0x2301, returned as "8961".
        /// </summary>
        private static string InvertHexBytePairsFromDecimalString(string decimalStr)
        {
            var number = long.Parse(decimalStr.Trim(), CultureInfo.InvariantCulture);
            var hex = number.ToString("x", CultureInfo.InvariantCulture);
            var result = string.Empty;

            while (hex.Length > 0)
            {
                if (hex.Length == 1)
                {
                    hex = "0" + hex;
                }

                result += hex.Substring(hex.Length - 2, 2);
                hex = hex.Substring(0, hex.Length - 2);
            }

            return long.Parse(result, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a decimal integer, renders it as uppercase hex, keeps the rightmost <paramref name="hexDigitCount" />
        /// hex digits (matching the usual Last4/Last6 card conversions).
        /// </summary>
        private static string LastNHexDigitsToDecimalString(string decimalInput, int hexDigitCount)
        {
            // The kept digits are read back with int.Parse and returned in decimal. Callers here
            // ask for 4 or 6 digits, which always fit in int. For example 1193046 (0x123456) with
            // 4 keeps 3456 and returns "13398", while 255 (FF) has fewer digits and is used whole.
            var n = long.Parse(decimalInput.Trim(), CultureInfo.InvariantCulture);
            var hex = n.ToString("X", CultureInfo.InvariantCulture);
            if (hex.Length > hexDigitCount)
            {
                hex = hex.Substring(hex.Length - hexDigitCount);
            }

            return int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }

        private static string RemoveLastCharParseHexToDecimal(string input)
        {
            var trimmed = input.Trim();
            var withoutLast = trimmed.Remove(trimmed.Length - 1);
            return long.Parse(withoutLast, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Left-pads the hex form to ten digits and, when the first four are zeros, replaces them
        /// with 5500. For example 4660 (0x1234) pads to 0000001234, becomes 5500001234 and returns
        /// "365072224820". A value whose hex already has seven or more digits is returned
        /// unchanged.
        /// </summary>
        private static string PadHex10With5500(string decimalInput)
        {
            var n = long.Parse(decimalInput.Trim(), CultureInfo.InvariantCulture);
            var hex = n.ToString("X", CultureInfo.InvariantCulture);
            while (hex.Length < 10)
            {
                hex = "0" + hex;
            }

            if (hex.StartsWith("0000", StringComparison.Ordinal))
            {
                hex = "5500" + hex.Substring(4);
            }

            return long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A 1 is put before the last four hex digits without first padding them to four. So
        /// 1193046 (0x123456) gives 0x13456 = 78934, but 255 (FF) gives 0x1FF = 511.
        /// </summary>
        private static string Last4HexPrefixOne(string decimalInput)
        {
            var n = long.Parse(decimalInput.Trim(), CultureInfo.InvariantCulture);
            var hex = n.ToString("X", CultureInfo.InvariantCulture);
            if (hex.Length > 4)
            {
                hex = hex.Substring(hex.Length - 4);
            }

            hex = "1" + hex;
            return int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Joins the facility code's binary digits with the card id padded to at least 16 binary
        /// digits and reads the result as an int. For facility 1 and id 5, "1" + "0000000000000101"
        /// gives 65541, i.e. facility × 65536 + id while the id fits in 16 bits.
        /// </summary>
        private static string BuildCredentialDecimal(int facilityCode, int cardId)
        {
            var credentialFc = Convert.ToString(facilityCode, 2);
            var credentialId = Convert.ToString(cardId, 2);
            while (credentialId.Length < 16)
            {
                credentialId = "0" + credentialId;
            }

            return Convert.ToInt32(credentialFc + credentialId, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
