namespace System.Security.Authentication
{
    /// <summary>
    /// Provides constant fields that convey security protocol standards for System.Net.Security.SslStream.
    /// </summary>
    public static class SslProtocolsExtensions
    {
        /// <summary>
        /// Specifies the TLS 1.2 security protocol. The TLS protocol is defined in IETF RFC 5246. This member is only supported in .NET Framework 4.5 and later versions. See the .NET Framework versions and dependencies in the .NET Framework technical documentation for information about which platforms support this member.
        /// </summary>
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        /// <summary>
        /// Specifies the TLS 1.1 security protocol. The TLS protocol is defined in IETF RFC 4346. Due to security issues with SSL 3.0, SSL 3.0 is not supported in .NET Framework version 4.7 or later and only TLS 1.0 is enabled by default. You can still enable SSL 3.0 using either the System.Net.ServicePointManager.SecurityProtocol property or by editing the configuration files. This member is only supported in .NET Framework 4.5 and later versions. See the .NET Framework versions and dependencies in the .NET Framework technical documentation for information about which platforms support this member.
        /// </summary>
        public const SslProtocols Tls11 = SslProtocols.Tls11;
    }
}
