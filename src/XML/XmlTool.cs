/*
 * Converts a Profile to and from an encrypted device file, clones pages, and loads device default
 * profiles. Saving runs Serialize, then XmlSerialize, which writes indented UTF-8 XML and splices
 * four optional raw byte arrays into their tags, then SerializeToFile. That writes a four-byte
 * device tag, a header length, an MD5 digest of the XML, and the padded XML in 8-byte blocks
 * encrypted with RC5Tool. Loading runs Deserialize, then DeserializeFromFile, which reverses this
 * and checks the digest, then XmlDeserialize, which parses the XML. The key, the tag table and the
 * reader and writer settings are shared by both directions.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using GalveDex.XML.Structure.Enums;
using GalveDex.XML.Structure;
using System.Xml.XPath;
using GalveDex.XML.Structure.Others;
using GalveDex.XML.Structure.Objects;
using GalveDex.Language;
using System.Drawing.Imaging;
using GalveDex.XML.Structure.Pages;
using GalveDex.XML.Structure.Base;
using GalveDex.Symbols.Base;
using GalveDex.GUI.Forms;
using System.Xml.Schema;
using GalveDex.XML.Structure.Modes;
using System.Drawing.Drawing2D;
using GalveDex.GUI.Controls;
using System.Windows.Forms;
using GalveDex.GUI.Controls.TextBoxes;
using GalveDex.Devices;
using GalveDex.Core;
using GalveDex.Core.Crypto;
using GalveDex.Core.Enums;

namespace GalveDex.XML
{
	public class XmlTool
	{
		/// <remarks>Trick used to ensure correct UTF-8 encoding</remarks>
		private static Encoding XmlEncoding = new UTF8Encoding(false);

		/// <summary>
		/// Readers drop whitespace and comment nodes, so the parsed document holds no indentation
		/// text between elements; ConformanceLevel.Document requires a single root element.
		/// </summary>
		public static XmlReaderSettings ReaderSettings = new XmlReaderSettings
		{
			IgnoreWhitespace = true,
			IgnoreComments = true,
			ConformanceLevel = ConformanceLevel.Document,
		};

		/// <summary>
		/// XmlEncoding is UTF-8 built with false, so no byte order mark is written and output
		/// starts at the XML declaration; CloseOutput makes disposing a writer also close its
		/// stream.
		/// </summary>
		public static XmlWriterSettings WriterSettings = new XmlWriterSettings
		{
			Indent = true,
			IndentChars = "    ",
			Encoding = XmlEncoding,
			ConformanceLevel = ConformanceLevel.Document,
			OmitXmlDeclaration = false,
			CloseOutput = true,
		};

		/// <summary>
		/// Shared by SerializeToFile and DeserializeFromFile; a file decrypts correctly only when
		/// both set up RC5Tool with the same bytes.
		/// </summary>
		private static byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		#region XML Serialization

		/// <summary>
		/// Four-byte device tags written at the start of a file; each must stay distinct and in
		/// step with both GetMagicHeader and GetDevice, or files of that device type cannot be
		/// reopened.
		/// </summary>
		private static byte[] MagicLX8000 = { 0x4C, 0x58, 0x50, 0x38 };
		private static byte[] MagicLX8080 = { 0x4C, 0x58, 0x50, 0x39 };
		private static byte[] MagicLX9000P = { 0x4C, 0x58, 0x39, 0x50 };
		private static byte[] MagicLX9000L = { 0x4C, 0x58, 0x39, 0x4C };

		private static byte[] MagicEC7 = { 0x55, 0x4C, 0x37, 0x30 };
		private static byte[] MagicEC10 = { 0x55, 0x4C, 0x31, 0x30 };

		private static byte[] MagicLX9070P = { 0x4C, 0x39, 0x37, 0x50 };
		private static byte[] MagicLX9070L = { 0x4C, 0x39, 0x37, 0x4C };

		private static byte[] MagicLX9050P = { 0x4C, 0x39, 0x35, 0x50 };
		private static byte[] MagicLX9050L = { 0x4C, 0x39, 0x35, 0x4C };

		private static byte[] MagicLX9080P = { 0x4C, 0x39, 0x38, 0x50 };
		private static byte[] MagicLX9080L = { 0x4C, 0x39, 0x38, 0x4C };

		/// <summary>
		/// Maps a device type to its tag; a type without a case throws NotSupportedException from
		/// inside SerializeToFile.
		/// </summary>
		private static byte[] GetMagicHeader(LXDeviceType deviceType)
		{
			switch (deviceType)
			{
					case LXDeviceType.LX8000: return MagicLX8000;
					case LXDeviceType.LX8080: return MagicLX8080;
					case LXDeviceType.LX9000Portrait: return MagicLX9000P;
					case LXDeviceType.LX9000Landscape: return MagicLX9000L;
					case LXDeviceType.eCopilot7: return MagicEC7;
					case LXDeviceType.eCopilot10: return MagicEC10;
					case LXDeviceType.LX9070Portrait: return MagicLX9070P;
					case LXDeviceType.LX9070Landscape: return MagicLX9070L;
					case LXDeviceType.LX9050Portrait: return MagicLX9050P;
					case LXDeviceType.LX9050Landscape: return MagicLX9050L;
					case LXDeviceType.LX9080Portrait: return MagicLX9080P;
					case LXDeviceType.LX9080Landscape: return MagicLX9080L;
					default: throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Reverse of GetMagicHeader: compares the first 4 bytes against each tag and builds the
		/// matching device, passing false and true for the portrait and landscape variants. Opening
		/// an EC7, EC10 or LX9080 file also sets a LxMain.Show flag as a side effect; an unknown
		/// tag throws NotSupportedException.
		/// </summary>
		private static LXDevice GetDevice(byte[] magicHeader)
		{
			if (Tools.CompareByteArrays(magicHeader, MagicLX8000, 4)) return new LX8000();
			if (Tools.CompareByteArrays(magicHeader, MagicLX8080, 4)) return new LX8080();
			if (Tools.CompareByteArrays(magicHeader, MagicLX9000P, 4)) return new LX9000(false);
			if (Tools.CompareByteArrays(magicHeader, MagicLX9000L, 4)) return new LX9000(true);
			if (Tools.CompareByteArrays(magicHeader, MagicEC7, 4)) { LxMain.ShowEC7 = true; return new EC7(); }
			if (Tools.CompareByteArrays(magicHeader, MagicEC10, 4)) { LxMain.ShowEC10 = true; return new EC10(); }
			if (Tools.CompareByteArrays(magicHeader, MagicLX9070P, 4)) return new LX9070(false);
			if (Tools.CompareByteArrays(magicHeader, MagicLX9070L, 4)) return new LX9070(true);
			if (Tools.CompareByteArrays(magicHeader, MagicLX9050P, 4)) return new LX9050(false);
			if (Tools.CompareByteArrays(magicHeader, MagicLX9050L, 4)) return new LX9050(true);
			if (Tools.CompareByteArrays(magicHeader, MagicLX9080P, 4)) { LxMain.ShowLX9080 = true; return new LX9080(false); }
			if (Tools.CompareByteArrays(magicHeader, MagicLX9080L, 4)) { LxMain.ShowLX9080 = true; return new LX9080(true); }
			throw new NotSupportedException();
		}

		/// <summary>
		/// File layout: 4-byte tag, 4-byte header length (4 + 4 + 16 = 24, in BitConverter byte
		/// order), 16-byte MD5 digest, then encrypted 8-byte blocks. The digest is taken before
		/// padding, matching DeserializeFromFile, which strips padding before recomputing it.
		/// Padding is appended to xmlStream itself, so the caller's stream grows.
		/// </summary>
		public static void SerializeToFile(Stream xmlStream, LXDeviceType deviceType, string filename)
		{
			// Despite its name, magicHeader here holds each 8-byte plaintext block read from
			// xmlStream.
			byte[] magicHeader = new byte[8];		// Unencrypted buffer
			byte[] encodedBuffer = new byte[8];		// Encrypted buffer
			FileStream fileStream = new FileStream(filename, FileMode.Create);

			// Write magic header
			byte[] devMagic = GetMagicHeader(deviceType);
			fileStream.Write(devMagic, 0, devMagic.Length);

			// Write offset as 4-byte integer (header length including offset field)
			fileStream.Write(BitConverter.GetBytes((uint)(devMagic.Length + 4 + 16)), 0, 4);

			// Write md5 digest for file checks
			fileStream.Write(MD5Tool.CalculateDigest(xmlStream), 0, 16);

			// Write padding
			int needsPadding = (int)(8 - (xmlStream.Length % 8));
			// Always adds 1 to 8 bytes of 0xFF so the length becomes a multiple of 8: 21 bytes get
			// 3 (to 24), while 24 bytes get a full extra block of 8 (to 32). 0xFF never occurs in
			// UTF-8 text, so the reader can strip it unambiguously.
			for (int i = 0; i < needsPadding; i++)
				xmlStream.WriteByte(0xFF);

			// Write XML
			RC5Tool rc5 = new RC5Tool();
			rc5.RC5_SETUP(key);

			// Rewinds after padding; the loop then encrypts every block, since the padded length
			// is an exact multiple of 8.
			xmlStream.Seek(0, SeekOrigin.Begin);
			while (xmlStream.Position <= xmlStream.Length - 8) 
			{
				xmlStream.Read(magicHeader, 0, 8);

				// The arrays are pinned so RC5Tool can treat each 8-byte block as two uint words.
				unsafe
				{
					fixed (byte* encodedBufferPtr = encodedBuffer)
					{
						fixed (byte* magicHeaderPtr = magicHeader)
							rc5.RC5_ENCRYPT((uint*)magicHeaderPtr, (uint*)encodedBufferPtr);
					}
				}

				fileStream.Write(encodedBuffer, 0, 8);
			}

			fileStream.Close();
		}

		/// <summary>
		/// Builds the XML in memory first. If XmlSerialize fails, it reports the error itself and
		/// returns false, and no file is created. The device type on data.Device picks the tag.
		/// </summary>
		public static void Serialize(Profile data, string filename)
		{
			MemoryStream profileStream = new MemoryStream();

			if (XmlSerialize(profileStream, data))
				SerializeToFile(profileStream, data.Device.DeviceType, filename);

		}

		/// <summary>
		/// Reads the tag, header length and stored digest, then decrypts 8-byte blocks until fewer
		/// than 8 bytes remain, writing them from the start of xmlStream. Throws
		/// NotSupportedException for an unknown tag and a localized exception when the digest does
		/// not match. On success xmlStream is rewound to 0.
		/// </summary>
		public static void DeserializeFromFile(string filename, ref Stream xmlStream, ref LXDevice device)
		{
			// Holds the stored digest; encodedBuffer is reused for the tag, the length field and
			// each cipher block.
			byte[] magicHeader = new byte[16];		// Stored digest
			byte[] encodedBuffer = new byte[16];	// Encrypted buffer	
			byte[] unencodedBuffer = new byte[8];	// Decrypted buffer

			// Determine used device version by magic header
			FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
			fileStream.Read(encodedBuffer, 0, 4);
			// Only the first 4 bytes are compared, so the rest of the 16-byte buffer does not
			// matter here.
			device = GetDevice(encodedBuffer);

			// Read the length of the header including its length (LE uint32)
			fileStream.Read(encodedBuffer, 0, 4);
			uint offsetAsRead = BitConverter.ToUInt32(encodedBuffer, 0);

			// Read md5 digest for integrity checks
			fileStream.Read(magicHeader, 0, 16);

			// Read XML
			RC5Tool rc5 = new RC5Tool();
			rc5.RC5_SETUP(key);

			xmlStream.Seek(0, SeekOrigin.Begin);
			while (fileStream.Position <= fileStream.Length - 8)
			{
				fileStream.Read(encodedBuffer, 0, 8);

				unsafe
				{
					fixed (byte* unencodedBufferPtr = unencodedBuffer)
					{
						fixed (byte* encodedBufferPtr = encodedBuffer)
							rc5.RC5_DECRYPT((uint*)encodedBufferPtr, (uint*)unencodedBufferPtr);
					}
				}

				xmlStream.Write(unencodedBuffer, 0, 8);
			}

			// Strips 0xFF padding from the end of the last decrypted block: a block ending in
			// three 0xFF bytes loses 3, and an all-0xFF block loses all 8. The scan stops at the
			// first non-0xFF byte, so at most one block is trimmed.
			int removalLength = 0;
			for (int i = 7; i >= 0; i--)
			{
				if (unencodedBuffer[i] != 0xFF)
					break;

				removalLength++;
			}

			xmlStream.SetLength(xmlStream.Length - removalLength);
			fileStream.Close();

			// Check digest and file integrity
			byte[] currentDigest = MD5Tool.CalculateDigest(xmlStream);
			// Compares against the digest of the unpadded XML written by SerializeToFile; any byte
			// difference aborts the load with a localized exception.
			for (int i = 0; i < 16; i++)
				if (currentDigest[i] != magicHeader[i])
					throw new Exception(Lang.GetString("Exception_FileIsCorrupted"));

			xmlStream.Seek(0, SeekOrigin.Begin);
		}

		/// <summary>
		/// Errors from DeserializeFromFile (unknown tag, bad digest, I/O) propagate to the caller.
		/// XmlDeserialize instead reports XML errors in a message box and returns, so a partly
		/// filled profile can still come back. The memory stream is disposed either way.
		/// </summary>
		public static Profile Deserialize(string filename)
		{
			Profile profile = new Profile();
			Stream ms = new MemoryStream();

			try
			{
				// Deserialize device magic and data
				LXDevice device = null;
				DeserializeFromFile(filename, ref ms, ref device);
				profile.Device = device;

				// Deserialize XML data
				XmlDeserialize(ms, profile);
			}
			finally
			{
				if (ms != null)
					ms.Dispose();
			}

			return profile;
		}
		#endregion

		#region Xml Serialization
		/// <summary>
		/// Writes plain, unencrypted XML straight to a file.
		/// </summary>
		public static bool XmlSerialize(string filename, Profile data)
		{
			using (FileStream fs = new FileStream(filename, FileMode.Create))
				return XmlSerialize(fs, data);
		}

		/// <summary>
		/// Copies from the current position of input to its end in 16 KB chunks.
		/// </summary>
		private static void CopyStream(Stream input, Stream output)
		{
			byte[] buffer = new byte[16 * 1024]; // Fairly arbitrary size
			int bytesRead;

			while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				output.Write(buffer, 0, bytesRead);
			}
		}

		/// <summary>
		/// Writes the profile as XML, then, when any of the four raw byte arrays is set, rewrites
		/// the stream line by line to splice those bytes between their tags. Any exception is shown
		/// in a localized message box and yields false.
		/// </summary>
		private static bool XmlSerialize(Stream stream, Profile data)
		{
			try
			{
				XmlWriter w = XmlWriter.Create(stream, WriterSettings);
				w.WriteStartDocument();
				data.WriteXml(w);
				w.WriteEndDocument();
				w.Flush();

				if (data.AptFiles != null || data.AsFiles != null || data.WpFiles != null || data.MapFiles != null)
				{
					string line;

					// The text is copied to stream1 first because stream is overwritten from
					// position 0 while it is being read.
					stream.Position = 0;

					MemoryStream stream1 = new MemoryStream();
					CopyStream(stream, stream1);
					stream1.Position = 0;
					stream.Position = 0;

					TextReader xml = new StreamReader(stream1);
					BinaryWriter bw = new BinaryWriter(stream);

					// Lines are rejoined with a single '\n' byte, since ReadLine drops the
					// original line ending.
					while ((line = xml.ReadLine()) != null)
					{
						if (data.AptFiles != null)
						{
							// The +10 is the length of "<aptfiles>". When the tag is missing,
							// IndexOf returns -1 and begin becomes 9, failing the begin >= 10
							// test. For "    <aptfiles></aptfiles>", begin = 14 and end = 14, so
							// the empty element passes begin <= end and the raw bytes go between
							// the tags.
							int begin = line.IndexOf("<aptfiles>") + 10;
							int end = line.IndexOf("</aptfiles>");

							if (begin >= 10 && begin <= end)
							{
								byte[] charBuffer = Encoding.UTF8.GetBytes(line.Substring(0, begin));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write(data.AptFiles);

								charBuffer = Encoding.UTF8.GetBytes(line.Substring(end));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write('\n');

								// Only one splice per line: continue skips the remaining tag
								// checks and the plain copy below.
								continue;
							}
						}

						// The same splice for the other three tags; the offsets 9 and 10 are the
						// lengths of each opening tag.
						if (data.AsFiles != null)
						{
							int begin = line.IndexOf("<asfiles>") + 9;
							int end = line.IndexOf("</asfiles>");

							if (begin >= 9 && begin <= end)
							{
								byte[] charBuffer = Encoding.UTF8.GetBytes(line.Substring(0, begin));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write(data.AsFiles);

								charBuffer = Encoding.UTF8.GetBytes(line.Substring(end));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write('\n');

								continue;
							}
						}

						if (data.WpFiles != null)
						{
							int begin = line.IndexOf("<wpfiles>") + 9;
							int end = line.IndexOf("</wpfiles>");

							if (begin >= 9 && begin <= end)
							{
								byte[] charBuffer = Encoding.UTF8.GetBytes(line.Substring(0, begin));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write(data.WpFiles);

								charBuffer = Encoding.UTF8.GetBytes(line.Substring(end));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write('\n');

								continue;
							}
						}

						if (data.MapFiles != null)
						{
							int begin = line.IndexOf("<mapfiles>") + 10;
							int end = line.IndexOf("</mapfiles>");

							if (begin >= 10 && begin <= end)
							{
								byte[] charBuffer = Encoding.UTF8.GetBytes(line.Substring(0, begin));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write(data.MapFiles);

								charBuffer = Encoding.UTF8.GetBytes(line.Substring(end));
								bw.Write(charBuffer, 0, charBuffer.Length);
								bw.Write('\n');

								continue;
							}
						}

						// Lines without a spliced tag are re-encoded as UTF-8 unchanged.
						byte[] buffer = Encoding.UTF8.GetBytes(line);
						bw.Write(buffer, 0, buffer.Length);
						bw.Write('\n');
					}

					// Truncates to what was written, dropping any leftover tail of the original
					// content if the rewritten text is shorter.
					stream.SetLength(stream.Position);
					bw.Flush();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Lang.GetString("Exception_ErrorWritingXMLFile"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
			}

			return true;

		}

		/// <summary>
		/// Keeps only the low 8 bits of each char. Paired with the Latin-1 (code page 28591) reader
		/// below, where every byte maps to the char of the same value, this turns the text back
		/// into the exact original bytes.
		/// </summary>
		private static byte[] CharsToBytes(char[] array)
		{
			byte[] result = new byte[array.Length];

			for (int i = 0; i < array.Length; i++)
				result[i] = (byte)array[i];

			return result;
		}

		/// <summary>
		/// Parses the stream into a document and passes a root navigator to profile.ReadXml. Errors
		/// are shown in localized message boxes and not rethrown.
		/// </summary>
		public static void XmlDeserialize(Stream stream, Profile profile)
		{
			try
			{
				using (XmlReader xmlReader = XmlReader.Create(stream, ReaderSettings))
				{
					XmlDocument doc = new XmlDocument();
					try
					{
						doc.Load(xmlReader);

						// On a clean first parse the four arrays are cleared, so values from an
						// earlier load are not carried over.
						profile.AptFiles = null;
						profile.AsFiles = null;
						profile.WpFiles = null;
						profile.MapFiles = null;
					}
					catch (XmlException)
					{
						// load fails, maybe it exceed maximum length of the array (integer)?						
						stream.Position = 0;

						// Fallback when the raw byte sections make the text unparsable. The whole
						// stream is read as Latin-1, each section is cut out into its array and
						// removed, and the remaining text is parsed again.
						Stream stream2 = new MemoryStream();
						TextReader xml = new StreamReader(stream, Encoding.GetEncoding(28591));
						BinaryWriter bw = new BinaryWriter(stream2);

						string line;

						if ((line = xml.ReadToEnd()) != null)
						{
							// A cheap check for any of the tags before searching for each one.
							if (line.Contains("files>"))
							{
								// Unlike the writer, begin < end is required here, so an empty
								// element leaves its array untouched. Arrays whose sections are
								// absent or empty keep the value the profile already had.
								int begin = line.IndexOf("<aptfiles>") + 10;
								int end = line.IndexOf("</aptfiles>");

								if (begin >= 10 && begin < end)
								{
									profile.AptFiles = CharsToBytes(line.Substring(begin, end - begin).ToCharArray());
									line = line.Remove(begin, end - begin);
								}

								// Example: for "<asfiles>XYZ</asfiles>" at index 0, begin = 9 and
								// end = 12, so "XYZ" becomes AsFiles and the element is left
								// empty.
								begin = line.IndexOf("<asfiles>") + 9;
								end = line.IndexOf("</asfiles>");
								if (begin >= 9 && begin < end)
								{
									profile.AsFiles = CharsToBytes(line.Substring(begin, end - begin).ToCharArray());
									line = line.Remove(begin, end - begin);
								}

								begin = line.IndexOf("<wpfiles>") + 9;
								end = line.IndexOf("</wpfiles>");
								if (begin >= 9 && begin < end)
								{
									profile.WpFiles = CharsToBytes(line.Substring(begin, end - begin).ToCharArray());
									line = line.Remove(begin, end - begin);
								}

								begin = line.IndexOf("<mapfiles>") + 10;
								end = line.IndexOf("</mapfiles>");
								if (begin >= 10 && begin < end)
								{
									profile.MapFiles = CharsToBytes(line.Substring(begin, end - begin).ToCharArray());
									line = line.Remove(begin, end - begin);
								}
							}

							// Converted back through CharsToBytes, so the remaining text keeps its
							// original bytes for the second parse.
							byte[] buffer = CharsToBytes(line.ToCharArray());
							bw.Write(buffer);
							bw.Write('\n');
						}

						bw.Flush();

						stream2.Position = 0;
						// An XmlException here is caught by the outer handler and reported as
						// badly formatted XML.
						using (XmlReader xmlReader2 = XmlReader.Create(stream2, ReaderSettings))
						{
							doc.Load(xmlReader2);
						}
					}

					XPathNavigator nav = doc.CreateNavigator();
					profile.ReadXml(nav);
				}
			}
			catch (XmlException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ImproperlyFormatedXML"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
			catch (ArgumentNullException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ArgumentIsMissingOrNull"), ex.ParamName), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
			catch (IOException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ErrorReadingXMLFile"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
			catch (Exception ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ErrorReadingXMLFile"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
		}
		#endregion

		#region Cloning
		/// <summary>
		/// Copies a page by writing it to XML and reading it into a new instance of type with the
		/// given parent. Returns null on failure, including a failed serialization, since its empty
		/// string then fails LoadXml.
		/// </summary>
		public static PageBase XmlClone(PageBase data, Type type, IMode parent)
		{
			String sData = SerializePage(data);
			return DeserializePage(sData, type, parent);
		}

		/// <summary>
		/// Writes the page with WriteXml(w, 0) into memory and decodes it as UTF-8; because
		/// XmlEncoding emits no byte order mark, the string starts at the declaration. Any
		/// exception yields an empty string.
		/// </summary>
		private static string SerializePage(PageBase data)
		{
			try
			{
				using (MemoryStream fs = new MemoryStream())
				{
					XmlWriter w = XmlWriter.Create(fs, WriterSettings);
					w.WriteStartDocument();
					data.WriteXml(w, 0);
					w.WriteEndDocument();
					w.Flush();

					return XmlEncoding.GetString(fs.ToArray());
				}
			}
			catch { }

			return "";
		}

		/// <summary>
		/// Failures before reading are swallowed silently and return null: bad XML text, or a type
		/// that cannot be created or is not a PageBase. Errors during ReadXml are shown in a
		/// message box and also return null.
		/// </summary>
		private static PageBase DeserializePage(string data, Type type, IMode parent)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(data);

				PageBase o = (PageBase)Activator.CreateInstance(type);
				// Parent is set before ReadXml, so it is already in place while the page reads
				// itself.
				o.Parent = parent;

				try
				{
					XPathNavigator nav = doc.CreateNavigator();
					// Moves from the document root to its first child, the page element written by
					// SerializePage.
					nav.MoveToRoot();
					nav.MoveToFirstChild();

					o.ReadXml(nav);

					return o;
				}
				catch (XmlException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ImproperlyFormatedXML"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
				catch (ArgumentNullException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ArgumentIsMissingOrNull"), ex.ParamName), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
				catch (IOException ex) { MessageBox.Show(string.Format(Lang.GetString("Exception_ErrorReadingXMLFile"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
				catch (Exception ex) { MessageBox.Show(String.Format(Lang.GetString("Exception_ErrorReadingXMLFile"), ex.Message), Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
			}
			catch { }

			return null;
		}
		#endregion


		/// <summary>
		/// Builds a profile for the selected device from that device's DefaultProfile XML text.
		/// SetProfileDevice must run first, since result.Device supplies that text. Any error is
		/// shown in a message box and null is returned.
		/// </summary>
		public static Profile LoadDefaultProfile(LXDeviceType selectedDevice)
		{
			try
			{
				Profile result = new Profile();
				XmlDocument doc = new XmlDocument();
				LXDevice.SetProfileDevice(result, selectedDevice);
				doc.LoadXml(result.Device.DefaultProfile);
				result.ReadXml(doc.CreateNavigator());
				return result;
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Lang.GetString("Exception_ProblemLoadingDefaultProfile"), ex.Message));
				return null;
			}
		}
	}
}
