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

public class JALTAROBinaryWriter : System.IDisposable
{
	private Stream mStream;

	public JALTAROBinaryWriter(Stream stream)
	{
		mStream = stream;
	}

	/// <summary>The file written to, when it is a file.</summary>
	public string Path
	{
		get { return (mStream as FileStream)?.Name; }
	}

	public void WriteRaw(byte[] buffer, int offset, int count)
	{
		mStream.Write(buffer, offset, count);
	}

	public void Flush()
	{
		mStream.Flush();
	}

	public void Dispose()
	{
		mStream.Dispose();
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

/// <summary>A writer to a file; it makes the folder when asked to.</summary>
public class JALTAROFileBinaryWriter : JALTAROBinaryWriter
{
	public JALTAROFileBinaryWriter(string path, Encoding encoding, bool append, bool createDirectory) : base(Open(path, append, createDirectory))
	{
	}

	private static Stream Open(string path, bool append, bool createDirectory)
	{
		if (createDirectory)
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
		}
		return new FileStream(path, append ? FileMode.Append : FileMode.Create);
	}
}
