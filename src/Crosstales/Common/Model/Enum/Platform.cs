/*
 * Declares platform identifiers as an enum whose values count up from zero in order.
 */
using System;

namespace Crosstales.Common.Model.Enum
{
   /// <summary>Supported platforms.</summary>
   public enum Platform {
      Windows,
      OSX,
      Linux,
      IOS,
      Android,
      WSA,
      Web,
      Unsupported,
      /// <summary>
      /// Placed after Unsupported, so its underlying value is 8.
      /// </summary>
      MaryTTS
   }
}
