/*
 * Option enums for loading JSON into LINQ objects and for merging them, covering comments, line
 * info, arrays and nulls.
 */
using System;

namespace Newtonsoft.Json.Linq
{
	public enum CommentHandling
	{
		Ignore = 0,
		Load = 1,
	}

	public enum LineInfoHandling
	{
		Ignore = 0,
		Load = 1,
	}

	public enum MergeArrayHandling
	{
		Concat = 0,
		Union = 1,
		Replace = 2,
		Merge = 3,
	}

	[Flags]
	public enum MergeNullValueHandling
	{
		Ignore = 0,
		Merge = 1,
	}
}
