using System;

namespace NetExtender
{
    /// <summary>
    /// Enumertion of data type
    /// </summary>
    public enum WinTrustDataChoice : uint
    {
        /// <summary>
        /// These enums mirror WINTRUST_DATA fields for WinVerifyTrust, so the values must match the
        /// Windows constants. File is 1, and the implicit members follow as 2 through 5.
        /// </summary>
        File = 1,
        Catalog,
        Blob,
        Signer,
        Certificate
    }

    /// <summary>
    /// Enumeration of provider flags
    /// </summary>
    [Flags]
    public enum WinTrustDataProvFlags : uint
    {
        /// <summary>
        /// These are bit flags that combine with OR. Each member is a single bit and must not be
        /// renumbered.
        /// </summary>
        UseIe4TrustFlag = 0x00000001,
        NoIe4ChainFlag = 0x00000002,
        NoPolicyUsageFlag = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RevocationCheckChainExcludeRoot = 0x00000080,
        SaferFlag = 0x00000100,
        HashOnlyFlag = 0x00000200,
        UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag = 0x00000800,
        CacheOnlyUrlRetrieval = 0x00001000
    }

    /// <summary>
    /// Enumeration of revocation checks
    /// </summary>
    public enum WinTrustDataRevocationChecks : uint
    {
        None = 0,
        /// <summary>
        /// WholeChain is implicitly 1.
        /// </summary>
        WholeChain
    }

    /// <summary>
    /// Enumeration of state actions
    /// </summary>
    public enum WinTrustDataStateAction : uint
    {
        Ignore = 0,
        /// <summary>
        /// Verify is 1 and Close is 2. A Verify call is followed by a Close call to release the
        /// verification state.
        /// </summary>
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }

    /// <summary>
    /// Enumeration of UI choice
    /// </summary>
    public enum WinTrustDataUIChoice : uint
    {
        /// <summary>
        /// The values start at 1, and All is 1.
        /// </summary>
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4
    }

    /// <summary>
    /// Enumeration of UI context
    /// </summary>
    public enum WinTrustDataUIContext : uint
    {
        Execute = 0,
        Install = 1
    }
}
