// Stand-in for the maker's shared framework binary streams: big-endian shorts and short-length-prefixed UTF-8, one format for reading and writing.
using System.IO;
using System.Text;

public class JALTAROBinaryReader
{
	private Stream mStream;

	public JALTAROBinaryReader(Stream stream)
	{
		mStream = stream;
	}

	public short ReadShort()
	{
		int high = mStream.ReadByte();
		int low = mStream.ReadByte();
		if (low < 0)
		{
			throw new EndOfStreamException();
		}
		return (short)((high << 8) | low);
	}

	/// <summary>The flag is kept for the callers; this format has one form of string.</summary>
	public string ReadUTF(bool a_flag = false)
	{
		byte[] bytes = new byte[(ushort)ReadShort()];
		mStream.ReadExactly(bytes);
		return Encoding.UTF8.GetString(bytes);
	}
}

public class JALTAROBinaryWriter
{
	private Stream mStream;

	public JALTAROBinaryWriter(Stream stream)
	{
		mStream = stream;
	}

	public void WriteShort(short value)
	{
		mStream.WriteByte((byte)(value >> 8));
		mStream.WriteByte((byte)value);
	}

	/// <summary>The flag is kept for the callers; this format has one form of string.</summary>
	public void WriteUTF(string value, bool a_flag)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		WriteShort((short)bytes.Length);
		mStream.Write(bytes, 0, bytes.Length);
	}
}
