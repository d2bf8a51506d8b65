namespace track.application.Enums;

/// <summary>
/// Modo de conversão para o campo RFID Card (equivalente AppSetting {equipament}RfidCardConversion no eRH).
/// </summary>
public enum RfidCardConversionMode
{
    /// <summary>Nenhuma conversão</summary>
    None = 0,

    /// <summary>Inverte pares de bytes hex (invertedHex)</summary>
    InvertHexBytePairs = 1,

    /// <summary>Pega os últimos 4 caracteres hex (hex4Last)</summary>
    Last4HexDigits = 2,

    /// <summary>Remove o último caractere e converte de hex (rfid)</summary>
    RemoveLastCharThenParseHex = 3,

    /// <summary>Mantém hex completo como string longa (removeHex)</summary>
    FullHexStringToDecimal = 4,

    /// <summary>Pega os últimos 6 caracteres hex (hexLast6)</summary>
    Last6HexDigits = 5,

    /// <summary>Preenche com 0550 até 10 dígitos, depois pega últimos 5 (fixedHex10)</summary>
    PadHex10With5500Rule = 6,

    /// <summary>Facility (SCReader) + Id (CredentialFacilityCodePlusId)</summary>
    CredentialFacilityCodePlusId = 7,

    /// <summary>Pega os últimos 4 hex, prefixo 1 (hex4Prefix1)</summary>
    Last4HexPrefixOne = 8,

    /// <summary>MCSystem/Integration: últimos 6 hex (ex.: códigos ASCII em lote API, sem PIN no cartão)</summary>
    FromIntegrationLast6Hex = 9,

    /// <summary>MCSystem/Integration: últimos 6 hex com inversão de pares (igual HexIDtoColumnRFID do Windows)</summary>
    FromIntegrationLast6HexInvertPairs = 10,

    /// <summary>UID Desfire em ASCII (cabinado)</summary>
    Desfire = 11,
}
