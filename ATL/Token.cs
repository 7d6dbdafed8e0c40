/*
 * A 4-byte native token; copying and releasing both go through Module1 helpers that work on raw
 * pointers to existing token storage.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace ATL
{
  [MiscellaneousBits(64)]
  [NativeCppClass]
  [DebugInfoInPDB]
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  internal struct Token
  {
    [SpecialName]
    public static unsafe void CopyFrom(Token* target, Token* source)
    {
      // The target pointer comes first and the source second.
      Module1.CopyToken(target, source);
    }

    [SpecialName]
    public static unsafe void Release(Token* token)
    {
      Module1.ReleaseToken(token);
    }
  }
}
