/*
 * Names the one-byte codes for association messages and their items, and holds presentation
 * context data in two structs. PstItem keeps each sub-item's type, length and string, while
 * PresentationInfo keeps the settled ID, syntax strings, byte order and VR mode.
 */
using global::System;
using global::System.IO;
using global::System.Text;
using global::Newtonsoft.Json;

namespace NewScp.OldEngine;

public enum PDUTypes
{
    AssociateRQ = 0x01,
    AssociateAC = 0x02,
    AssociateRJ = 0x03,
    DataTransfer = 0x04,
    AssociateReleaseRQ = 0x05,
    AssociateReleaseRP = 0x06,
    AssociateAbort = 0x07,
    ApplicationContext = 0x10,
    PresentationContext = 0x20,
    UserInformation = 0x50
}

internal struct PresentationInfo
{
    public byte Pid;

    public string AbsStr;
    public string TsfStr;

    public WrappedStream.byteOrder ByteOrder;
    public bool ExplicitVR;
}

internal struct PstItem
{
    public byte pstType;
    public ushort pstLength;
    public byte pstID;
    public bool used;
    public byte absType;
    public ushort absLength;
    public string absStr;
    public byte tsfType;
    public ushort tsfLength;
    public string tsfStr;
}

/// <summary>
/// Marks whether a value carries a command, a dataset, or both.
/// </summary>
internal enum pdvType
{
    command,
    data,
    commandAndData
}
