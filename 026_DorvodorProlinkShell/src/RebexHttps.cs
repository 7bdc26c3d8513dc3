/*
 * Routes Rebex HTTPS requests through a custom certificate check and lets callers set the proxy
 * those requests use. Register must run first, because SetProxy works on the creator that Register
 * builds and throws InvalidOperationException until then. The check accepts a server certificate
 * whose chain validates for the server name, or whose thumbprint is in a static list. For two
 * named common-name patterns, a certificate also passes if it is not revoked and validates with
 * revocation checking skipped; its thumbprint then joins the list, so later checks accept it at
 * once.
 */
namespace Dorvodor.Prolink.Shell
{
	using System;
	using System.Collections.Generic;
	using Rebex.Net;
	using Rebex.Security.Certificates;
	using Rebex.Security.Cryptography;
	using Dorvodor.IQ.Common;

	public static class RebexHttps
	{
		private const string DownloadDorvodorCertThumbprint = "47AF2699B568A780070E33554E5635873C30FE4D";
		private const string RenrizoCertThumbprint = "3EC2C01E8D1A6BC3821B671D9CF922C6D8EFDB88";
		private const string DorvodorCertThumbprint = "F654ED285B907B6B876A4CF84368C49741AF4864";

		/// <summary>
		/// Seeded with the three constants; the validation callback appends to it at runtime, and
		/// the list lives for the whole process.
		/// </summary>
		private static List<string> trustedThumbprints = new List<string> { DorvodorCertThumbprint, DownloadDorvodorCertThumbprint, RenrizoCertThumbprint };
		private static HttpRequestCreator httpRequestCreator;

		public static void Register()
		{
			httpRequestCreator = new HttpRequestCreator();
			// Subscribed before Register so the callback is attached when the creator starts
			// handling requests.
			httpRequestCreator.ValidatingCertificate += OnValidatingCertificate;
			httpRequestCreator.Register();

			// Register additional key algorithms.
			AsymmetricKeyAlgorithm.Register(EllipticCurveAlgorithm.Create);
			AsymmetricKeyAlgorithm.Register(Curve25519.Create);
			AsymmetricKeyAlgorithm.Register(Ed25519.Create);
		}

		public static void SetProxy(IIqProxy proxy)
		{
			if (httpRequestCreator == null)
			{
				throw new InvalidOperationException();
			}

			// With no address the host is null and the port falls back to 80, but the null host
			// selects ProxyType.None below, so that port goes unused.
			string proxyServer = proxy.Address != null? proxy.Address.Host : null;
			int proxyPort = proxy.Address != null? proxy.Address.Port : 80;

			httpRequestCreator.Proxy.Credentials = proxy.Credentials;
			httpRequestCreator.Proxy.Host = proxyServer;
			httpRequestCreator.Proxy.Port = proxyPort;
			httpRequestCreator.Proxy.ProxyType = proxyServer != null? Rebex.Net.ProxyType.HttpConnect : Rebex.Net.ProxyType.None;
		}

		private static void OnValidatingCertificate(object sender, SslCertificateValidationEventArgs e)
		{
			Certificate cert = (Certificate)e.CertificateChain.LeafCertificate;
			string commonName = cert.GetCommonName();
			string thumbprint = cert.Thumbprint;

			// This first pass keeps the default checks, revocation included, and its Status is
			// reused below.
			ValidationResult result = e.CertificateChain.Validate(e.ServerName, ValidationOptions.None);
            if (result.Valid)
            {
                e.Accept();
                return;
            }
            if (trustedThumbprints.Contains(thumbprint))
            {
                e.Accept();
                return;
            }

			// Ignore revocation errors for Dorvodor certificates, because they don't expire anymore...
			if (string.Compare(commonName, "*.dorvodor.example", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(commonName, "download.dorvodor.example", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// A Revoked flag from the first pass rejects outright; otherwise the chain must
				// still validate with only revocation checking skipped.
				if ((result.Status & ValidationStatus.Revoked) == 0 && e.CertificateChain.Validate(e.ServerName, ValidationOptions.SkipRevocationCheck).Valid)
				{
					trustedThumbprints.Add(thumbprint);
					e.Accept();
					return;
				}
			}

			// Also ignore revocation errors for Renrizo certificate, because otherwise they block the whole functionality...
			if (string.Compare(commonName, "*.renrizo.com", StringComparison.OrdinalIgnoreCase) == 0)
			{
				if ((result.Status & ValidationStatus.Revoked) == 0 && e.CertificateChain.Validate(e.ServerName, ValidationOptions.SkipRevocationCheck).Valid)
				{
					trustedThumbprints.Add(thumbprint);
					e.Accept();
					return;
				}
			}

			// Reached when the chain fails and the thumbprint is unlisted, or when a pattern match
			// is revoked or fails again.
			e.Reject();
		}
	}
}
