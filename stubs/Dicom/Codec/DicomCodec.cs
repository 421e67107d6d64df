// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Codec), written from the callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Dicom.Data;

namespace Dicom.Codec
{
    /// <summary>Registry of the transfer syntaxes that can be read. The uncompressed ones are always there.</summary>
    public static class DicomCodec
    {
        private static readonly List<Assembly> external = new List<Assembly>();

        public static List<DicomTransferSyntax> RegisteredTransferSyntaxes { get; } = new List<DicomTransferSyntax>();

        public static void RegisterCodecs()
        {
            foreach (var ts in new[] { DicomTransferSyntax.ImplicitVRLittleEndian, DicomTransferSyntax.ExplicitVRLittleEndian, DicomTransferSyntax.ExplicitVRBigEndian })
                if (!RegisteredTransferSyntaxes.Contains(ts)) RegisteredTransferSyntaxes.Add(ts);
        }

        /// <summary>Loads codec assemblies; a file that is absent or cannot load on this system is skipped.</summary>
        public static void RegisterExternalCodecs(params string[] paths)
        {
            RegisterCodecs();
            foreach (var path in paths)
            {
                try { if (File.Exists(path)) external.Add(Assembly.LoadFrom(path)); }
                catch (Exception) { }
            }
        }
    }
}
