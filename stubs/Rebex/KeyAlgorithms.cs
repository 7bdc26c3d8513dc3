// Stands in for the Rebex library's Rebex.Security.Cryptography key-algorithm plug-ins. The
// framework's TLS stack negotiates the keys itself here, so the plug-ins only register.
using System;
using System.Collections.Generic;

namespace Rebex.Security.Cryptography
{
    public static class AsymmetricKeyAlgorithm
    {
        private static readonly List<Func<string, object>> factories = new List<Func<string, object>>();

        public static void Register(Func<string, object> factory)
        {
            factories.Add(factory);
        }
    }

    public static class EllipticCurveAlgorithm
    {
        public static object Create(string algorithmId)
        {
            return null;
        }
    }

    public static class Curve25519
    {
        public static object Create(string algorithmId)
        {
            return null;
        }
    }

    public static class Ed25519
    {
        public static object Create(string algorithmId)
        {
            return null;
        }
    }
}
