// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Data), written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Dicom.Data
{
    public class DcmDictionaryEntry
    {
        public DcmDictionaryEntry(DicomTag tag, string vr, string name) { Tag = tag; VR = vr; Name = name; }
        public DicomTag Tag { get; }
        public string VR { get; }
        public string Name { get; }
    }

    /// <summary>Names and VRs of tags. The built-in entries load on first use unless a dictionary was loaded or imported before.</summary>
    public static class DcmDictionary
    {
        private static readonly Dictionary<uint, DcmDictionaryEntry> entries = new Dictionary<uint, DcmDictionaryEntry>();
        private static bool loaded;

        /// <summary>Adds the built-in entries (the fields of DicomTags).</summary>
        public static void LoadInternalDictionary()
        {
            lock (entries)
            {
                foreach (FieldInfo f in typeof(DicomTags).GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.GetValue(null) is DicomTag t) entries[t.Card] = new DcmDictionaryEntry(t, DicomTags.VRs[t.Card], f.Name);
                loaded = true;
            }
        }

        /// <summary>Adds entries from a text file, one tag a line: "(gggg,eeee) VR Name ..." as in DCMTK's dicom.dic (lines that do not match are skipped).</summary>
        public static void ImportDictionary(string file)
        {
            var re = new Regex(@"^\s*\(?([0-9A-Fa-f]{4}),?([0-9A-Fa-f]{4})\)?\s+(\w\w)\s+(\S+)");
            lock (entries)
            {
                foreach (var line in File.ReadAllLines(file))
                {
                    var m = re.Match(line);
                    if (line.TrimStart().StartsWith("#") || !m.Success) continue;
                    var t = new DicomTag(uint.Parse(m.Groups[1].Value + m.Groups[2].Value, NumberStyles.HexNumber));
                    string vr = m.Groups[3].Value; // lower case: DCMTK's names for VR choices ("US or SS", "OB or OW", ...)
                    if (vr != vr.ToUpperInvariant()) vr = vr == "xs" ? "US" : vr == "up" ? "UL" : vr == "na" ? "UN" : "OW";
                    entries[t.Card] = new DcmDictionaryEntry(t, vr, m.Groups[4].Value);
                }
                loaded = true;
            }
        }

        /// <summary>The entry for a tag; tags not in the dictionary get UL for group lengths, LO for private creators, else UN.</summary>
        public static DcmDictionaryEntry Find(DicomTag tag)
        {
            if (!loaded) LoadInternalDictionary();
            lock (entries)
                if (entries.TryGetValue(tag.Card, out var e)) return e;
            if (tag.Element == 0) return new DcmDictionaryEntry(tag, "UL", "GroupLength");
            if (tag.Group % 2 == 1) return new DcmDictionaryEntry(tag, tag.Element >= 0x10 && tag.Element <= 0xff ? "LO" : "UN", tag.Element >= 0x10 && tag.Element <= 0xff ? "PrivateCreator" : "PrivateTag");
            return new DcmDictionaryEntry(tag, "UN", "Unknown");
        }
    }
}
