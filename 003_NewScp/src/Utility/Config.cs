/*
 * Declares option enums for output, printing, colour, layout, printer choice, densities, engine
 * and logging.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Text;
using global::Newtonsoft.Json;
using global::System.Diagnostics;
using global::System.Net;
using global::System.Net.Sockets;

namespace NewScp.Utility;

/// <summary>
/// No member sets a value, so each enum counts up from zero and its first member is the default for
/// an unset field.
/// </summary>
public enum OutputType
{
    Machine,
    File,
    FileAndMachine,
    FileAndMachineStamp
}

public enum PrintType
{
    File,
    Paper
}

public enum StmtColor
{
    Auto,
    Color,
    Gray
}

public enum LayoutType
{
    Center,
    Up,
    Down
}

public enum PrinterPik
{
    Default,
    Aetitle,
    SizeArgs,
    Loop
}

public enum Densitye
{
    Auto,
    Black,
    White
}

public enum Densityb
{
    Auto,
    Black,
    White
}

public enum Engine
{
    Tradition,
    Innovation
}

/// <summary>
/// Members run from Hiest as 0 to Low as 3.
/// </summary>
public enum LogLevel
{
    Hiest,
    Hi,
    Mid,
    Low
}
