using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Holds no state or members, so it carries no behaviour of its own.
/// </summary>
internal class CutObjectConverter
{
}
