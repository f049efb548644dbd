// STAND-IN for the USBXpress driver binding (SLUSBXpressDLL) and the USB base station behind it.
// The real driver and base can't be had here. This class answers the driver calls that the code
// makes from a simulated base station whose state lives in a folder (SIMBASE_DIR, default
// <temp>/simbase), so separate runs see earlier writes and a run can set up bases and a sensor:
//   bases.txt           one product string per device (missing: one base "base_sim0"; empty: none)
//   sensor.txt          "SID FW TYPE" (SID and FW in hex, TYPE decimal) of the sensor in range, if any
//   current             raw index of the device last opened (read by the USBUpdate stand-in)
//   dev<i>/flash.bin    the 3 x 32-byte flash segments     dev<i>/status.bin  status1, status2
//   dev<i>/<chip>.bin   what each chip last received: usb, master, beacon, dac
//   sensor.bin          what the sensor last received
// The frames it answers are those of shared/base-protocol.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Base
{
	/// <summary>Return codes as the tester library names them.</summary>
	public enum SI_RETURN { SUCCESS = 0 }
}

public class SLUSBXpressDLL
{
	public enum SI_RETURN { SI_SUCCESS = 0, SI_RETURN_SERIAL_NUMBER = 0 }
	public enum SI_STATUS { SI_SUCCESS = 0, SI_DEVICE_NOT_FOUND = 0xFF, SI_INVALID_HANDLE = 0x01, SI_READ_TIMED_OUT = 0x0D }
	public const int SI_SUCCESS = 0;
	public const int SI_READ_TIMED_OUT = 0x0D;

	public static int Status;
	public static UInt32 hUSBDevice;

	static uint sReadTimeout = 1000;
	static readonly Dictionary<uint, SimulatedBase> sOpen = new Dictionary<uint, SimulatedBase>();

	public static string StateFolder
	{
		get
		{
			string dir = Environment.GetEnvironmentVariable("SIMBASE_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(Path.GetTempPath(), "simbase");
			Directory.CreateDirectory(dir);
			return dir;
		}
	}

	static string[] Devices()
	{
		string file = Path.Combine(StateFolder, "bases.txt");
		if (!File.Exists(file))
			File.WriteAllText(file, "base_sim0\n");
		return Array.FindAll(File.ReadAllLines(file), l => l.Trim().Length > 0);
	}

	public static int SI_GetNumDevices(ref int numDevices)
	{
		numDevices = Devices().Length;
		return numDevices > 0 ? SI_SUCCESS : (int)SI_STATUS.SI_DEVICE_NOT_FOUND;
	}

	public static int SI_GetProductString(int deviceIndex, StringBuilder productString, int options)
	{
		string[] devices = Devices();
		productString.Length = 0;
		if (deviceIndex < 0 || deviceIndex >= devices.Length)
			return (int)SI_STATUS.SI_DEVICE_NOT_FOUND;
		productString.Append(devices[deviceIndex].Trim());
		return SI_SUCCESS;
	}

	public static int SI_Open(int deviceIndex, ref UInt32 handle)
	{
		if (deviceIndex < 0 || deviceIndex >= Devices().Length)
			return (int)SI_STATUS.SI_DEVICE_NOT_FOUND;
		lock (sOpen)
		{
			handle = (uint)deviceIndex + 1;
			sOpen[handle] = new SimulatedBase(deviceIndex);
		}
		File.WriteAllText(Path.Combine(StateFolder, "current"), deviceIndex.ToString());
		return SI_SUCCESS;
	}

	public static int SI_Close(UInt32 handle)
	{
		lock (sOpen)
			return sOpen.Remove(handle) ? SI_SUCCESS : (int)SI_STATUS.SI_INVALID_HANDLE;
	}

	public static int SI_SetTimeouts(uint readTimeout, uint writeTimeout)
	{
		sReadTimeout = readTimeout;
		return SI_SUCCESS;
	}

	public static int SI_FlushBuffers(UInt32 handle, byte flushTransmit, byte flushReceive)
	{
		SimulatedBase b = Find(handle);
		if (b == null)
			return (int)SI_STATUS.SI_INVALID_HANDLE;
		b.Flush();
		return SI_SUCCESS;
	}

	public static unsafe int SI_Write(UInt32 handle, ref byte first, int count, ref int written, int overlapped)
	{
		written = 0;
		SimulatedBase b = Find(handle);
		if (b == null)
			return (int)SI_STATUS.SI_INVALID_HANDLE;
		byte[] data = new byte[count];
		fixed (byte* p = &first)
			for (int i = 0; i < count; i++)
				data[i] = p[i];
		b.Receive(data);
		written = count;
		return SI_SUCCESS;
	}

	public static unsafe int SI_Read(UInt32 handle, ref byte first, int count, ref int got, int overlapped)
	{
		got = 0;
		SimulatedBase b = Find(handle);
		if (b == null)
			return (int)SI_STATUS.SI_INVALID_HANDLE;
		// The simulated base answers as soon as a command arrives, so a read with nothing pending
		// waits only briefly, except with an endless timeout, where it waits for the sensor.
		int waitMs = sReadTimeout == 0xFFFFFFFF ? int.MaxValue : (int)Math.Min(sReadTimeout, 50);
		byte[] chunk;
		for (int waited = 0; (chunk = b.Take(count)) == null; waited += 20)
		{
			if (waited >= waitMs)
				return SI_READ_TIMED_OUT;
			Thread.Sleep(20);
		}
		fixed (byte* p = &first)
			for (int i = 0; i < chunk.Length; i++)
				p[i] = chunk[i];
		got = chunk.Length;
		return SI_SUCCESS;
	}

	static SimulatedBase Find(uint handle)
	{
		lock (sOpen)
		{
			SimulatedBase b;
			return sOpen.TryGetValue(handle, out b) ? b : null;
		}
	}
}

/// <summary>
/// The simulated base station of one device: it takes the host's frames and queues its answers.
/// </summary>
public class SimulatedBase
{
	readonly string mDir;
	readonly Queue<byte[]> mPending = new Queue<byte[]>();
	readonly List<byte[]> mWaitingForSensor = new List<byte[]>();
	int mHeadOffset;
	bool mPairing;
	int mPairNumber;
	string mUpdateChip;
	readonly MemoryStream mReceived = new MemoryStream();

	public SimulatedBase(int deviceIndex)
	{
		mDir = Path.Combine(SLUSBXpressDLL.StateFolder, "dev" + deviceIndex);
		Directory.CreateDirectory(mDir);
	}

	string Root { get { return SLUSBXpressDLL.StateFolder; } }

	byte[] Flash
	{
		get
		{
			string f = Path.Combine(mDir, "flash.bin");
			if (!File.Exists(f))
				return Erased();
			return File.ReadAllBytes(f);
		}
		set { File.WriteAllBytes(Path.Combine(mDir, "flash.bin"), value); }
	}

	static byte[] Erased()
	{
		byte[] f = new byte[96];
		for (int i = 0; i < f.Length; i++)
			f[i] = 0xFF;
		return f;
	}

	byte[] StatusBytes
	{
		get
		{
			string f = Path.Combine(mDir, "status.bin");
			return File.Exists(f) ? File.ReadAllBytes(f) : new byte[2];
		}
		set { File.WriteAllBytes(Path.Combine(mDir, "status.bin"), value); }
	}

	/// <summary>The sensor in range: SID, firmware and type, or null when none is.</summary>
	string[] Sensor
	{
		get
		{
			string f = Path.Combine(Root, "sensor.txt");
			if (!File.Exists(f))
				return null;
			string[] parts = File.ReadAllText(f).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			return parts.Length >= 3 ? parts : null;
		}
	}

	public void Flush()
	{
		lock (mPending)
		{
			mPending.Clear();
			mHeadOffset = 0;
		}
	}

	void Answer(int type, params byte[] payload)
	{
		byte[] frame = new byte[payload.Length + 2];
		frame[0] = (byte)type;
		frame[1] = (byte)payload.Length;
		Array.Copy(payload, 0, frame, 2, payload.Length);
		lock (mPending)
			mPending.Enqueue(frame);
	}

	/// <summary>At most the rest of one pending frame, capped at count; null when nothing is pending.</summary>
	public byte[] Take(int count)
	{
		PollSensor();
		lock (mPending)
		{
			if (mPending.Count == 0 || count <= 0)
				return null;
			byte[] head = mPending.Peek();
			int n = Math.Min(count, head.Length - mHeadOffset);
			byte[] chunk = new byte[n];
			Array.Copy(head, mHeadOffset, chunk, 0, n);
			mHeadOffset += n;
			if (mHeadOffset == head.Length)
			{
				mPending.Dequeue();
				mHeadOffset = 0;
			}
			return chunk;
		}
	}

	/// <summary>A sensor that comes into range answers a pairing request or an update that waits for it.</summary>
	void PollSensor()
	{
		string[] s = Sensor;
		if (s == null)
			return;
		if (mPairing)
		{
			uint sid = Convert.ToUInt32(s[0], 16);
			ushort fw = Convert.ToUInt16(s[1], 16);
			Answer(0xA3, (byte)mPairNumber, (byte)(sid >> 16), (byte)(sid >> 8), (byte)sid, (byte)(fw >> 8), (byte)fw, byte.Parse(s[2]));
			mPairing = false;
		}
		foreach (byte[] status in mWaitingForSensor)
			Answer(status[0], status[1]);
		mWaitingForSensor.Clear();
	}

	public void Receive(byte[] frame)
	{
		if (frame.Length < 2)
			return;
		int cmd = frame[0];
		byte[] payload = new byte[Math.Min(frame[1], frame.Length - 2)];
		Array.Copy(frame, 2, payload, 0, payload.Length);
		switch (cmd)
		{
			case 0x50:
			{
				int seg = (payload[0] << 8) | payload[1];
				byte[] reply = new byte[34];
				reply[0] = payload[0];
				reply[1] = payload[1];
				if (seg < 3)
					Array.Copy(Flash, seg * 32, reply, 2, 32);
				Answer(0x51, reply);
				break;
			}
			case 0x52:
			{
				int seg = (payload[0] << 8) | payload[1];
				byte[] flash = Flash;
				if (seg < 3 && payload.Length == 34)
				{
					Array.Copy(payload, 2, flash, seg * 32, 32);
					Flash = flash;
				}
				Answer(0x53, payload);
				Answer(0x5F, (byte)(seg < 3 && payload.Length == 34 ? 0 : 1));
				break;
			}
			case 0x54:
				Flash = Erased();
				Answer(0x55, 0);
				Answer(0x5F, 0);
				break;
			case 0xCE:
			{
				byte[] status = StatusBytes;
				Answer(0xCF, 0, status[0], status[1], 0, 0, 0, 0, 0, 0, 0);
				break;
			}
			case 0xB8:
				StatusBytes = new byte[] { payload[1], payload[0] };
				Answer(0xB9);
				break;
			case 0xB2:
				File.WriteAllBytes(Path.Combine(mDir, "frequencies.bin"), payload);
				Answer(0xB3, payload);
				break;
			case 0xB4:
				File.WriteAllBytes(Path.Combine(mDir, "dio.bin"), payload);
				Answer(0xB5, payload);
				break;
			case 0xA0:
				mPairing = true;
				mPairNumber = payload.Length > 0 ? payload[0] : 0;
				Answer(0xA1, (byte)mPairNumber);
				break;
			case 0xA4:
				mPairing = false;
				break;
			case 0xF0: case 0xF4: case 0xF6: case 0xEC: case 0xEE:
				File.WriteAllText(Path.Combine(mDir, "running"), cmd.ToString("X2"));
				Answer(cmd + 1);
				break;
			case 0xF2:
				File.Delete(Path.Combine(mDir, "running"));
				Answer(0xF3);
				break;
			case 0xFA:
				mPairing = false;
				mUpdateChip = null;
				File.Delete(Path.Combine(mDir, "running"));
				Answer(0xFB);
				break;
			case 0x70:
				Authorize(frame, payload.Length > 0 ? payload[0] : 0);
				break;
			case 0x72: case 0x76:
				Echo(frame);
				UpdateStatus(HexRecord(payload) ? 0 : 1);
				break;
			case 0x74: case 0x7A:
				Echo(frame);
				UpdateStatus(Tms470Packet(payload) ? 0 : 1);
				break;
			case 0x80:
				Echo(frame);
				if (mUpdateChip != null)
				{
					string file = ChipFile(mUpdateChip);
					File.WriteAllBytes(file, mReceived.ToArray());
					File.WriteAllText(file + ".slot", Slot(mUpdateChip).ToString());
				}
				UpdateStatus(mUpdateChip != null ? 0 : 2);
				mUpdateChip = null;
				break;
			default:
				// Unknown commands get the lost-sync answer.
				Answer(0xFF);
				break;
		}
	}

	void Echo(byte[] frame)
	{
		byte[] payload = new byte[frame.Length - 2];
		Array.Copy(frame, 2, payload, 0, payload.Length);
		Answer(frame[0] + 1, payload);
	}

	/// <summary>Where a chip's received image is kept: the sensor's beside the bases, the others in the base's folder.</summary>
	string ChipFile(string chip)
	{
		return chip == "sensor" ? Path.Combine(Root, "sensor.bin") : Path.Combine(mDir, chip + ".bin");
	}

	/// <summary>The image slot to write: the one the chip did not take last time.</summary>
	int Slot(string chip)
	{
		string file = ChipFile(chip) + ".slot";
		return File.Exists(file) && File.ReadAllText(file).Trim() == "1" ? 2 : 1;
	}

	void UpdateStatus(int error)
	{
		Answer(0x7F, (byte)((mUpdateChip != null ? Slot(mUpdateChip) << 4 : 0) | error));
	}

	void Authorize(byte[] frame, int flag)
	{
		string[] chips = { null, "sensor", "master", "beacon", "usb", "dac" };
		mUpdateChip = flag < chips.Length ? chips[flag] : null;
		mReceived.SetLength(0);
		Echo(frame);
		if (mUpdateChip == "usb")
			return;     // the USB controller's image goes through USBUpdate.dll
		if (mUpdateChip == "sensor" && Sensor == null)
			mWaitingForSensor.Add(new byte[] { 0x7F, (byte)(Slot("sensor") << 4) });
		else
			UpdateStatus(mUpdateChip != null ? 0 : 2);
	}

	/// <summary>An Intel-HEX record (count, address, type, data, checksum) whose bytes sum to 0.</summary>
	bool HexRecord(byte[] p)
	{
		if (mUpdateChip == null || p.Length < 5 || p[0] + 5 > p.Length)
			return false;
		int sum = 0;
		for (int i = 0; i < p[0] + 5; i++)
			sum += p[i];
		if ((sum & 0xFF) != 0)
			return false;
		mReceived.Write(p, 4, p[0]);
		return true;
	}

	/// <summary>A 34-byte TMS470 packet (sub command, 32 bytes, checksum) whose bytes sum to 0.</summary>
	bool Tms470Packet(byte[] p)
	{
		if (mUpdateChip == null || p.Length != 34)
			return false;
		int sum = 0;
		foreach (byte b in p)
			sum += b;
		if ((sum & 0xFF) != 0)
			return false;
		if (p[0] == 0xA0)
			mReceived.Write(p, 1, 32);
		else if (p[0] > 0x80 && p[0] < 0xA0)
			mReceived.Write(p, 1, p[0] - 0x80);
		return true;
	}
}
