/*
 * Base class for files that start with a four-byte marker and a two-byte version. Load reads that
 * header and hands the rest of the stream to the Loader registered for that version. Streams
 * without the marker are rewound and given to slot 0, the default loader. SaveVersioned writes the
 * same header before calling the subclass's Save, and subclasses fill Loaders for versions
 * 1..Version.
 */
using System;
using System.IO;

namespace GrabBag
{
	public abstract class VersionedFile
	{
		public delegate bool Loader(Stream stream, byte[] buffer);

		public VersionedFile(int v, int bufferSize)
		{
			Version = v;
			// The buffer is at least four bytes so the marker always fits into it.
			BufferSize = (bufferSize >= sizeof(UInt32)) ? bufferSize : sizeof(UInt32);
			// Slots run from 0 to v; slot 0 is reserved for DefaultLoader.
			Loaders = new Loader[v + 1];
			Loading = false;
		}

		public bool Loading { get; private set; }
		public int Version { get; private set; }
		public int BufferSize { get; private set; }
		protected Loader[] Loaders { get; private set; }
		protected Loader DefaultLoader { get {return Loaders[0];} set {Loaders[0] = value;} }

		public bool Load(Stream stream)
		{
			Loading = true;

			bool success = true;
			byte[] buffer = new byte[BufferSize];

			stream.Read(buffer, 0, sizeof(UInt32));

			// BitConverter uses machine byte order, matching how SaveVersioned writes the marker.
			UInt32 check = System.BitConverter.ToUInt32(buffer, 0);
			try
			{
				if (check != (uint)0x0053544B)
				{
					// Rewinding lets the default loader see the whole stream, so that path needs a
					// seekable stream.
					stream.Seek(0, SeekOrigin.Begin);
					if (DefaultLoader != null)
					{
						success = DefaultLoader(stream, buffer);
					}
				}
				else
				{
					stream.Read(buffer, 0, sizeof(UInt16));

					UInt16 v = System.BitConverter.ToUInt16(buffer, 0);

					// A version above Version, or one with no registered loader, skips loading and
					// Load returns true.
					if ((v <= Version) && (Loaders[v] != null))
					{
						success = Loaders[v](stream, buffer);
					}
				}
			}
			catch
			{
				// An exception thrown by a loader is swallowed and reported as false.
				success = false;
			}

			// Loading is true only while a loader runs, so Load code can tell it apart from other
			// calls.
			Loading = false;

			return success;
		}

		protected abstract bool Save(Stream stream);

		public bool SaveVersioned(Stream stream)
		{
			// GetBytes on the int literal yields exactly four bytes, the same marker Load checks
			// for.
			stream.Write(System.BitConverter.GetBytes(0x0053544B), 0, sizeof(UInt32));
			stream.Write(System.BitConverter.GetBytes((UInt16)Version), 0, sizeof(UInt16));
			return Save(stream);
		}
	}
}
