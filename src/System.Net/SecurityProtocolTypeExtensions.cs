namespace System.Net
{
    /// <summary>
    /// Provides constant values for the System.Security.Authentication.SecurityProtocolType enumeration.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        /// <summary>
        /// Specifies the TLS 1.2 security protocol. The TLS protocol is defined in IETF RFC 5246. This member is only supported in .NET Framework 4.5 and later versions. See the .NET Framework versions and dependencies in the .NET Framework technical documentation for information about which platforms support this member.
        /// </summary>
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        /// <summary>
        /// Specifies the TLS 1.1 security protocol. The TLS protocol is defined in IETF RFC 4346. Due to security issues with SSL 3.0, SSL 3.0 is not supported in .NET Framework version 4.7 or later and only TLS 1.0 is enabled by default. You can still enable SSL 3.0 using either the System.Net.ServicePointManager.SecurityProtocol property or by editing the configuration files. This member is only supported in .NET Framework 4.5 and later versions. See the .NET Framework versions and dependencies in the .NET Framework technical documentation for information about which platforms support this member.
        /// </summary>
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        /// <summary>
        /// Lets the operating system choose the protocol versions. Its underlying value is 0, so
        /// combining it with other flags by OR adds nothing. Because it is const, callers get the
        /// value baked in at compile time, so changing it requires rebuilding them.
        /// </summary>
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
