/*
 * Defines internal enumerations for phases, statuses, modes and bit flags; none of them carries
 * logic, so the code that reads a value decides what it means.
 */
using System;

namespace Rebex.Internal
{
	internal enum OperationPhase : int
	{
		Idle = 0,
		Starting = 1,
		Running = 2,
		Stopping = 3,
		Stopped = 4,
	}

	internal enum CompletionStatus : int
	{
		None = 0,
		Success = 1,
		Failure = 2,
		Canceled = 3,
	}

	internal enum ItemKind : byte
	{
		None = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
	}

	internal enum ChannelRole : byte
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	/// <summary>
	/// Combined members are plain ORs: Bit0And5 is 1 | 32 = 33, Bit0And5And6 is 97, and
	/// Bit2And3And4And10 is 4 + 8 + 16 + 1024 = 1052.
	/// </summary>
	[Flags]
	internal enum FeatureFlags : int
	{
		Bit0 = 1,
		Bit1 = 2,
		Bit2 = 4,
		Bit3 = 8,
		Bit4 = 16,
		Bit5 = 32,
		Bit6 = 64,
		Bit7 = 128,
		Bit8 = 256,
		Bit9 = 512,
		Bit10 = 1024,
		Bit15 = 32768,
		Bit0And5 = Bit0 | Bit5,
		Bit0And6 = Bit0 | Bit6,
		Bit0And5And6 = Bit0 | Bit5 | Bit6,
		Bit0And6And7 = Bit0 | Bit6 | Bit7,
		Bit2And3And4And10 = Bit2 | Bit3 | Bit4 | Bit10,
	}

	internal enum SelectionMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum BindingMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	/// <summary>
	/// There is no member for 32768 (bit 15) or 16777216 (bit 24); because of the Flags attribute,
	/// ToString on a value holding such a bit falls back to the plain number.
	/// </summary>
	[Flags]
	internal enum CapabilityFlags : int
	{
		Bit0 = 1,
		Bit1 = 2,
		Bit2 = 4,
		Bit3 = 8,
		Bit4 = 16,
		Bit5 = 32,
		Bit6 = 64,
		Bit7 = 128,
		Bit8 = 256,
		Bit9 = 512,
		Bit10 = 1024,
		Bit11 = 2048,
		Bit12 = 4096,
		Bit13 = 8192,
		Bit14 = 16384,
		Bit16 = 65536,
		Bit17 = 131072,
		Bit18 = 262144,
		Bit19 = 524288,
		Bit20 = 1048576,
		Bit21 = 2097152,
		Bit22 = 4194304,
		Bit23 = 8388608,
		Bit25 = 33554432,
		Bit26 = 67108864,
	}

	[Flags]
	internal enum SupportFlags : int
	{
		Bit0 = 1,
		Bit1 = 2,
		Bit2 = 4,
		Bit5 = 32,
		Bit9 = 512,
		Bit10 = 1024,
		/// <summary>
		/// All is the sum of every member above: 1 + 2 + 4 + 32 + 512 + 1024 = 1575.
		/// </summary>
		All = Bit0 | Bit1 | Bit2 | Bit5 | Bit9 | Bit10,
	}

	/// <summary>
	/// This is the type returned by IPendingIoOperation.State.
	/// </summary>
	internal enum IoOperationState : int
	{
		Created = 0,
		Running = 1,
		Completed = 2,
		Faulted = 3,
	}

	internal enum RetryMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum PresenceState : byte
	{
		Absent = 0,
		Present = 1,
	}

	/// <summary>
	/// Undefined is -1, so it cannot clash with the codes that count up from 0.
	/// </summary>
	internal enum StatusCode : int
	{
		Undefined = -1,
		Code0 = 0,
		Code1 = 1,
		Code2 = 2,
		Code3 = 3,
		Code4 = 4,
		Code5 = 5,
		Code6 = 6,
		Code7 = 7,
		Code8 = 8,
		Code9 = 9,
		Code10 = 10,
		Code11 = 11,
		Code12 = 12,
		Code13 = 13,
		Code14 = 14,
		Code15 = 15,
	}

	internal enum SwitchState : byte
	{
		Off = 0,
		On = 1,
	}

	internal enum ExchangeMode : int
	{
		Default = 0,
		Alternate = 1,
	}

	[Flags]
	internal enum OptionFlags : int
	{
		None = 0,
		Enabled = 1,
	}

	internal enum ValidationMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	/// <summary>
	/// The enum has no Flags attribute, so Partial | Full yields 6, which matches no member.
	/// </summary>
	internal enum DetailLevel : int
	{
		None = 0,
		Partial = 2,
		Full = 4,
	}

	internal enum ProcessingStep : int
	{
		Step0 = 0,
		Step1 = 1,
		Step2 = 2,
		Step3 = 3,
		Step4 = 4,
		Step5 = 5,
		Step6 = 6,
	}

	/// <summary>
	/// No member is 0, yet default(ItemCode) and an unset field are 0, so such a value matches no
	/// name; CommandCode and VersionKind behave the same way.
	/// </summary>
	internal enum ItemCode : int
	{
		Item1 = 1,
		Item2 = 2,
		Item3 = 3,
		Item4 = 4,
		Item5 = 5,
		Item6 = 6,
		Item7 = 7,
		Item8 = 8,
		Item9 = 9,
		Item10 = 10,
		Item11 = 11,
		Item12 = 12,
		Item13 = 13,
		Item14 = 14,
		Item15 = 15,
		Item16 = 16,
		Item17 = 17,
		Item18 = 18,
		Item19 = 19,
		Item20 = 20,
		Item21 = 21,
		Item22 = 22,
		Item23 = 23,
		Item24 = 24,
		Item25 = 25,
		Item26 = 26,
		Item27 = 27,
	}

	internal enum EncodingKind : byte
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	/// <summary>
	/// Unknown takes 255, the top of the byte range, which leaves 3 to 254 unnamed.
	/// </summary>
	internal enum KeyFormatKind : byte
	{
		None = 0,
		First = 1,
		Second = 2,
		Unknown = 255,
	}

	internal enum ResultCode : int
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
	}

	internal enum EventCode : int
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
		Value7 = 7,
		Value8 = 8,
		Value9 = 9,
		Value10 = 10,
		Value11 = 11,
		Value12 = 12,
		Value13 = 13,
		Value14 = 14,
		Value15 = 15,
	}

	internal enum CommandCode : int
	{
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
		Value7 = 7,
		Value8 = 8,
		Value9 = 9,
		Value10 = 10,
		Value11 = 11,
		Value12 = 12,
		Value13 = 13,
		Value14 = 14,
		Value15 = 15,
		Value16 = 16,
		Value17 = 17,
		Value18 = 18,
		Value19 = 19,
		Value20 = 20,
	}

	internal enum ClosingMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum OrderingMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum MatchingMode : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum VersionKind : byte
	{
		First = 1,
		Second = 2,
		Third = 3,
	}

	internal enum OrderMode : int
	{
		Default = 0,
		Alternate = 1,
	}

	internal enum PriorityKind : byte
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}
}
