/*
 * Defines the option enums and small interfaces that configure Newtonsoft.Json serialization,
 * reading and writing, such as date, null, default-value and reference handling, plus array
 * pooling and line-info reporting.
 */
using System;

namespace Newtonsoft.Json
{
	public enum ConstructorHandling
	{
		Default = 0,
		AllowNonPublicDefaultConstructor = 1,
	}

	public enum DateFormatHandling
	{
		IsoDateFormat = 0,
		MicrosoftDateFormat = 1,
	}

	public enum DateParseHandling
	{
		None = 0,
		DateTime = 1,
		DateTimeOffset = 2,
	}

	public enum DateTimeZoneHandling
	{
		Local = 0,
		Utc = 1,
		Unspecified = 2,
		RoundtripKind = 3,
	}

	/// <summary>
	/// Flag values combine: IgnoreAndPopulate is Ignore (1) together with Populate (2), giving 3.
	/// </summary>
	[Flags]
	public enum DefaultValueHandling
	{
		Include = 0,
		Ignore = 1,
		Populate = 2,
		IgnoreAndPopulate = 3,
	}

	public enum FloatFormatHandling
	{
		String = 0,
		Symbol = 1,
		DefaultValue = 2,
	}

	public enum FloatParseHandling
	{
		Double = 0,
		Decimal = 1,
	}

	public enum Formatting
	{
		None = 0,
		Indented = 1,
	}

	public interface IArrayPool<T>
	{
		T[] Rent(int minimumLength);
		void Return(T[] array);
	}

	public interface IJsonLineInfo
	{
		bool HasLineInfo();
		int LineNumber { get; }
		int LinePosition { get; }
	}

	internal enum JsonContainerType
	{
		None = 0,
		Object = 1,
		Array = 2,
		Constructor = 3,
	}

	public enum MemberSerialization
	{
		OptOut = 0,
		OptIn = 1,
		Fields = 2,
	}

	public enum MetadataPropertyHandling
	{
		Default = 0,
		ReadAhead = 1,
		Ignore = 2,
	}

	public enum MissingMemberHandling
	{
		Ignore = 0,
		Error = 1,
	}

	public enum NullValueHandling
	{
		Include = 0,
		Ignore = 1,
	}

	public enum ObjectCreationHandling
	{
		Auto = 0,
		Reuse = 1,
		Replace = 2,
	}

	/// <summary>
	/// All is Objects (1) combined with Arrays (2).
	/// </summary>
	[Flags]
	public enum PreserveReferencesHandling
	{
		None = 0,
		Objects = 1,
		Arrays = 2,
		All = 3,
	}

	public enum ReferenceLoopHandling
	{
		Error = 0,
		Ignore = 1,
		Serialize = 2,
	}

	public enum Required
	{
		Default = 0,
		AllowNull = 1,
		Always = 2,
		DisallowNull = 3,
	}

	public enum StringEscapeHandling
	{
		Default = 0,
		EscapeNonAscii = 1,
		EscapeHtml = 2,
	}

	/// <summary>
	/// All is Objects | Arrays = 3, while Auto has its own bit, 4, so it does not overlap the
	/// others.
	/// </summary>
	[Flags]
	public enum TypeNameHandling
	{
		None = 0,
		Objects = 1,
		Arrays = 2,
		All = 3,
		Auto = 4,
	}
}
