/*
 * Builds, once per process, a static list of printer-identifier rows, plus a small label map and a
 * timeout. Each row pairs a PrinterId and a TypeId string from Messages with a ModelKind. The
 * static constructor fills everything through CreateEntry, which reuses a single shared scratch
 * struct. BaseInfo.LoadEntriesOfKind later reads Entries to pick out the rows for one kind.
 */
using System.Collections.Generic;
using ResourceKeys;

namespace Firmware.Settings
{
	internal static partial class SettingTable
	{
		/// <summary>
		/// Public and mutable, so rows added or removed elsewhere are seen by every later
		/// LoadEntriesOfKind call.
		/// </summary>
		public static List<SettingTable.SettingEntry> Entries;

		/// <summary>
		/// Shared working value that CreateEntry overwrites on every call; after the static
		/// constructor it holds the values of the last row added.
		/// </summary>
		public static SettingTable.SettingEntry scratch;

		public static SortedDictionary<int, string> Labels;

		/// <summary>
		/// Set to 3000, that is three seconds.
		/// </summary>
		public static uint TimeoutMs;

		static SettingTable()
		{
			SettingTable.Entries = new List<SettingTable.SettingEntry>();
			SettingTable.TimeoutMs = 3000U;
			// Each entry is a PrinterId/TypeId/Kind triple. The same TypeId text is reused under several
			// PrinterIds, so only the pair together with Kind identifies an entry.
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(8), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(16), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(0), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(24), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(30), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(38), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(46), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(0), Messages.GetString(54), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(46), Messages.GetString(8), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(46), Messages.GetString(16), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(46), Messages.GetString(0), SettingTable.ModelKind.SerialOnly));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(46), Messages.GetString(24), SettingTable.ModelKind.SerialOnly));
			// From here each PrinterId's entries carry their own Kinds. Kind, not PrinterId, is what
			// LoadEntriesOfKind filters on.
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(60), Messages.GetString(8), SettingTable.ModelKind.Mpb30Bluetooth));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(60), Messages.GetString(68), SettingTable.ModelKind.Mpb30WirelessLan));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(78), Messages.GetString(8), SettingTable.ModelKind.FullFeature));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(78), Messages.GetString(30), SettingTable.ModelKind.FullFeature));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(86), Messages.GetString(8), SettingTable.ModelKind.Mpb30LiteBluetooth));
			SettingTable.Entries.Add(SettingTable.CreateEntry(Messages.GetString(86), Messages.GetString(68), SettingTable.ModelKind.Mpb30LiteWirelessLan));
			// Keys 0 to 3; a SortedDictionary enumerates them in ascending key order whatever the
			// insertion order.
			SortedDictionary<int, string> labels = new SortedDictionary<int, string>();
			labels.Add(0, Messages.GetString(94));
			labels.Add(1, Messages.GetString(116));
			labels.Add(2, Messages.GetString(126));
			labels.Add(3, Messages.GetString(136));
			SettingTable.Labels = labels;
		}

		/// <summary>
		/// Writes the three fields into scratch and returns it. SettingEntry is a struct, so the
		/// return is a copy, and each row added to Entries keeps its own values even though the
		/// next call overwrites scratch.
		/// </summary>
		private static SettingTable.SettingEntry CreateEntry(string printerId, string typeId, SettingTable.ModelKind kind)
		{
			SettingTable.scratch.PrinterId = printerId;
			SettingTable.scratch.TypeId = typeId;
			SettingTable.scratch.Kind = kind;
			return SettingTable.scratch;
		}

		/// <summary>
		/// The model kinds, in the order CreateInfoForModel builds them.
		/// </summary>
		public enum ModelKind
		{
			/// <summary>
			/// Implicit values 0 to 5 in declared order; SettingEntry.Kind compares by these.
			/// </summary>
			SerialOnly,
			Mpb30Bluetooth,
			Mpb30WirelessLan,
			FullFeature,
			Mpb30LiteBluetooth,
			Mpb30LiteWirelessLan
		}

		/// <summary>
		/// A port's kind, used as its connection kind (1 is LAN).
		/// </summary>
		public enum PortKind
		{
			/// <summary>
			/// The explicit values leave 1 unassigned and put Unknown at 99, apart from the others.
			/// </summary>
			Bluetooth = 0,
			Usb = 2,
			Serial = 3,
			Unknown = 99
		}

		public struct SettingEntry
		{
			public string PrinterId;

			public string TypeId;

			public SettingTable.ModelKind Kind;
		}
	}
}
