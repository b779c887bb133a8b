/*
 * Internal helpers: a factory delegate, collection and dictionary wrappers that expose the object
 * they wrap, a late-bound method-call delegate, and enums for parse results and time zones.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal delegate T Creator<T>();

	internal interface IWrappedCollection : IList, ICollection, IEnumerable
	{
		object UnderlyingCollection { get; }
	}

	internal interface IWrappedDictionary : IDictionary, ICollection, IEnumerable
	{
		object UnderlyingDictionary { get; }
	}

	internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);

	internal enum ParseResult
	{
		None = 0,
		Success = 1,
		Overflow = 2,
		Invalid = 3,
	}

	internal enum ParserTimeZone
	{
		Unspecified = 0,
		Utc = 1,
		LocalWestOfUtc = 2,
		LocalEastOfUtc = 3,
	}
}
