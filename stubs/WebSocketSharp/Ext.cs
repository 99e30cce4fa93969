// Stand-in for websocket-sharp's helpers (PayloadData, ByteOrder, Ext) that the project's
// CloseEventArgs uses; compiled into the game's assembly beside it.
using System;

namespace WebSocketSharp
{
  public enum ByteOrder
  {
    Little,
    Big
  }

  internal class PayloadData
  {
    internal PayloadData (byte[] data)
    {
      ApplicationData = data;
    }

    public byte[] ApplicationData { get; private set; }
  }

  public static class Ext
  {
    public static T[] SubArray<T> (this T[] array, int startIndex, int length)
    {
      var sub = new T[length];
      Array.Copy (array, startIndex, sub, 0, length);
      return sub;
    }

    public static ushort ToUInt16 (this byte[] source, ByteOrder sourceOrder)
    {
      return sourceOrder == ByteOrder.Big
             ? (ushort) ((source[0] << 8) | source[1])
             : (ushort) ((source[1] << 8) | source[0]);
    }
  }
}
