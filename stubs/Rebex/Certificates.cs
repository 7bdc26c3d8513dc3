// Stands in for the Rebex library's certificate types (Rebex.Net certificate validation event,
// Rebex.Security.Certificates): built on the framework's X509Certificate2 and X509Chain.
using System;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
    public class SslCertificateValidationEventArgs : EventArgs
    {
        internal SslCertificateValidationEventArgs(string serverName, CertificateChain chain)
        {
            ServerName = serverName;
            CertificateChain = chain;
        }

        public string ServerName { get; private set; }

        public CertificateChain CertificateChain { get; private set; }

        internal bool Accepted { get; private set; }

        public void Accept()
        {
            Accepted = true;
        }

        public void Reject()
        {
            Accepted = false;
        }
    }
}

namespace Rebex.Security.Certificates
{
    [Flags]
    public enum ValidationOptions
    {
        None = 0,
        SkipRevocationCheck = 1
    }

    [Flags]
    public enum ValidationStatus
    {
        Revoked = 4
    }

    public class ValidationResult
    {
        internal ValidationResult(bool valid, ValidationStatus status)
        {
            Valid = valid;
            Status = status;
        }

        public bool Valid { get; private set; }

        /// <summary>The problems found while building the chain (none when the chain built).</summary>
        public ValidationStatus Status { get; private set; }
    }

    public class Certificate
    {
        internal Certificate(X509Certificate2 certificate)
        {
            X509 = certificate;
        }

        internal X509Certificate2 X509 { get; private set; }

        public string Thumbprint { get { return X509.Thumbprint; } }

        public string GetCommonName()
        {
            return X509.GetNameInfo(X509NameType.SimpleName, false);
        }
    }

    public class CertificateChain
    {
        internal CertificateChain(Certificate leaf)
        {
            LeafCertificate = leaf;
        }

        public Certificate LeafCertificate { get; private set; }

        /// <summary>
        /// Builds the chain against the machine's trust store and checks that the certificate's
        /// DNS name covers serverName (a leading "*." covers one label).
        /// </summary>
        public ValidationResult Validate(string serverName, ValidationOptions options)
        {
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = (options & ValidationOptions.SkipRevocationCheck) != 0
                    ? X509RevocationMode.NoCheck : X509RevocationMode.Online;
                if (!chain.Build(LeafCertificate.X509))
                {
                    ValidationStatus status = 0;
                    foreach (X509ChainStatus chainStatus in chain.ChainStatus)
                    {
                        if ((chainStatus.Status & X509ChainStatusFlags.Revoked) != 0)
                        {
                            status |= ValidationStatus.Revoked;
                        }
                    }
                    // Any other chain failure, such as an untrusted root or an expired
                    // certificate, leaves Status at 0 here; Rebex sets a flag for each.
                    return new ValidationResult(false, status);
                }
            }
            string name = LeafCertificate.X509.GetNameInfo(X509NameType.DnsName, false) ?? string.Empty;
            bool matches = string.Equals(name, serverName, StringComparison.OrdinalIgnoreCase)
                || (name.StartsWith("*.") && serverName != null && serverName.IndexOf('.') > 0
                    && string.Equals(name.Substring(1), serverName.Substring(serverName.IndexOf('.')), StringComparison.OrdinalIgnoreCase));
            // A name mismatch sets no Status flag here either, unlike Rebex.
            return new ValidationResult(matches, 0);
        }
    }
}
